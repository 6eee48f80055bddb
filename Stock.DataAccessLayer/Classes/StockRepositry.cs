/*
 * Reads and writes warehouse records through one Entity Framework context owned by each repository
 * instance, and reads a place, floor and office hierarchy through stored procedures. Returned
 * queries are deferred, so they run only when enumerated and need this instance's context to still
 * be alive. Deleting checks five kinds of dependent records first and removes the warehouse only
 * when none refer to it.
 */
using Stock.DataAccessLayer.Interfaces;
using Stock.DomainModel.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Stock.DomainModel.ViewModel;
using System;
using System.Data;
using System.Data.Entity;

namespace Stock.DataAccessLayer.Classes
{
    public class StockRepositry : IStockRepository
    {
        private Stock_Entites db = new Stock_Entites();

        public IQueryable<Stocks> GetAllStocks()
        {
            // Turning off proxy creation gives plain entity objects instead of lazy-loading
            // proxies; the setting stays on this context, so later queries from the same instance
            // are affected too.
            db.Configuration.ProxyCreationEnabled = false;
            return db.Stocks;
        }
        public Stocks AddStock(Stocks Stock)
        {
            // Only code, both names, type and place are copied from the input, the active flag is
            // always set to true and the input's StockId is not copied.
            var Stok = new Stocks();
            Stok.StockCode = Stock.StockCode;
            Stok.StockIsActive = true;
            Stok.StockNameAr = Stock.StockNameAr;
            Stok.StockNameEn = Stock.StockNameEn;
            Stok.StockTypeId_FK = Stock.StockTypeId_FK;
            Stok.PlaceId_FK = Stock.PlaceId_FK;
            db.Stocks.Add(Stok);
            db.SaveChanges();
            return Stok;
        }

        public IQueryable<PlacesVM> GetAllPlaces()
        {
            // The text is run as a stored procedure name and its columns are mapped to PlacesVM by
            // name; LINQ operators added after AsQueryable run in memory on the procedure's
            // results.
            var Places = db.Database.SqlQuery<PlacesVM>("GetAllPlaces");
            return Places.AsQueryable();
        }

        public IQueryable<PlacesVM> GetFloorInPlace(int PlaceId)
        {
            // The parameter name matches the @PlaceId placeholder in the command text below.
            var P = new SqlParameter("PlaceId", PlaceId);
            var q = db.Database.SqlQuery<PlacesVM>("GetFloorInPlace @PlaceId", P);
            return q.AsQueryable();
        }
        public IQueryable<PlacesVM> GetOfficeInFloor(int FloorId)
        {
            var P = new SqlParameter("FloorId", FloorId);
            var q = db.Database.SqlQuery<PlacesVM>("GetOfficeInFloor @FloorId", P);
            return q.AsQueryable();
        }
        public Stocks GetStockById(int StockId)
        {
            db.Configuration.ProxyCreationEnabled = false;
            return db.Stocks.Find(StockId);
        }
        public Stocks UpdateStock(Stocks Stock)
        {
            // Only the Arabic and English names are updated; code, type, place and active flag
            // keep their stored values.
            var Stok = db.Stocks.Find(Stock.StockId);
            Stok.StockNameAr = Stock.StockNameAr;
            Stok.StockNameEn = Stock.StockNameEn;
            db.SaveChanges();
            return Stok;
        }
        public Tuple<bool,string> DeleteStock(int StockId)
        {
            var message = string.Empty;
           // The checks run in a fixed order: supply order items, maintenance items taken from
           // this warehouse, items received from maintenance, assigned employees, then transform
           // permissions. The first one that matches returns false with its own message. For
           // example, a warehouse with no supply items but one employee stops at the fourth check.
           var SupplyIsFound= db.SupplyOrderItems.Where(n => n.StockId_FK == StockId).ToList();
            if (SupplyIsFound.Count > 0)
            {
                var Findstatus = false;
                message = "لا يمكن مسحه هذا المخزن يوجد فى سند التوريد يجب مسحهم أولا";
                return Tuple.Create(Findstatus, message);
            }
            var MaintenanceFound = db.MaintenanceOrderItems.Where(n => n.StockId_From_FK == StockId).ToList();
            if (MaintenanceFound.Count > 0)
            {
                var Maintenancestatus = false;
                message = "لا يمكن مسحه هذا المخزن يوجد فى مخزن الصيانة يجب مسحهم أولا";
                return Tuple.Create(Maintenancestatus, message);
            }
            var RecievedFound = db.RecievedFromMaintanceItems.Where(n => n.RecievedMaintanceStockId_From_FK == StockId).ToList();
            if (RecievedFound.Count > 0)
            {
                var Recievedstatus = false;
                message = "لا يمكن مسحه هذا المخزن يوجد به مرتجعات يجب مسحهم أولا";
                return Tuple.Create(Recievedstatus, message);
            }
            var StockEmp= db.StockEmployees.Where(n => n.StockId_FK == StockId).ToList();
            if (StockEmp.Count > 0)
            {
                var StockEmpstatus = false;
                message = "لا يمكن مسحه هذا المخزن يوجد به موظفين يجب مسحهم أولا";
                return Tuple.Create(StockEmpstatus, message);
            }
            var TransformFound = db.TransformPermission.Where(n => n.StockId_From_FK == StockId).ToList();
            if (TransformFound.Count > 0)
            {
                var Transformstatus = false;
                message = "لا يمكن مسحه هذا المخزن يوجد به أذن تحويل يجب مسحهم أولا";
                return Tuple.Create(Transformstatus, message);
            }
            // This point is reached only when none of the five checks found a referring row; the
            // stock is then removed and true is returned with a success message.
            var Stoc = db.Stocks.Find(StockId);
            db.Stocks.Remove(Stoc);
            db.SaveChanges();
            var status = true;
            message = "تم المسح بنجاح";
            return Tuple.Create(status, message);
        }
    }
}
