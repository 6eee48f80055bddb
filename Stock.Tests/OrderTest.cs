/*
 * Seeds each order test's fresh database through the context, without going through the business
 * layer, and keeps the generated ids in fields. Quantity and Quantities open a new context for
 * each read, so they see what the business layer saved. RemoveStock deletes one stock row, and
 * Quantity then throws for that pair until a row exists again. Names reads StockNameEn from the
 * rows a stock listing returns.
 */
using Stock.DataAccessLayer;
using Stock.DomainModel.Models;
using System.Linq;

namespace Stock.Tests
{
    /// <summary>
    /// Warehouses and their stock, set up by the host: type 1 is the maintenance type. The store
    /// holds 100 pumps (12 a box) and 50 valves (6 a box), the workshop 30 pumps and 12 valves.
    /// </summary>
    public abstract class OrderTest : DatabaseTest
    {
        protected readonly int Store, Closed, Workshop, Pump, Valve;

        protected OrderTest()
        {
            using (var db = new Stock_Entites())
            {
                var maintenance = db.StockTypes.Add(new StockTypes { StockTypesNameAr = "صيانة", StockTypesNameEn = "Maintenance" });
                // Saved alone first so that, on an empty table, the maintenance type takes
                // identity 1 ahead of Main.
                db.SaveChanges();
                var main = db.StockTypes.Add(new StockTypes { StockTypesNameAr = "رئيسي", StockTypesNameEn = "Main" });
                var store = db.Stocks.Add(new Stocks { StockNameAr = "مخزن", StockNameEn = "Store", StockIsActive = true, StockTypes = main });
                // StockIsActive is left unset, which makes Closed the inactive stock.
                var closed = db.Stocks.Add(new Stocks { StockNameAr = "مغلق", StockNameEn = "Closed", StockTypes = main });
                var workshop = db.Stocks.Add(new Stocks { StockNameAr = "ورشة", StockNameEn = "Workshop", StockIsActive = true, StockTypes = maintenance });
                // This category is not added to a set; it is saved through the items that refer to
                // it, and its code and the item codes are given directly.
                var category = new ItemCategories { CategoryCode = "0001", CategoryNameAr = "قطع", CategoryNameEn = "Parts" };
                var pump = db.Items.Add(new Items { ItemsCode = "00010001", ItemsName = "Pump", ItemBoxQuantity = 12, ItemCategories = category });
                var valve = db.Items.Add(new Items { ItemsCode = "00010002", ItemsName = "Valve", ItemBoxQuantity = 6, ItemCategories = category });
                db.StockItems.Add(new StockItems { Stocks = store, Items = pump, StockItemsQuantity = 100 });
                db.StockItems.Add(new StockItems { Stocks = store, Items = valve, StockItemsQuantity = 50 });
                db.StockItems.Add(new StockItems { Stocks = workshop, Items = pump, StockItemsQuantity = 30 });
                db.StockItems.Add(new StockItems { Stocks = workshop, Items = valve, StockItemsQuantity = 12 });
                db.SaveChanges();
                (Store, Closed, Workshop, Pump, Valve) = (store.StockId, closed.StockId, workshop.StockId, pump.ItemsId, valve.ItemsId);
            }
        }

        protected static string[] Names(IQueryable<object> stocks)
        {
            return stocks.AsEnumerable().Select(s => (string)Get(s, "StockNameEn")).ToArray();
        }

        /// <summary>
        /// Pumps and valves in the workshop, then in the store.
        /// </summary>
        protected (int, int, int, int) Quantities()
        {
            return (Quantity(Workshop, Pump), Quantity(Workshop, Valve), Quantity(Store, Pump), Quantity(Store, Valve));
        }

        protected static void RemoveStock(int stock, int item)
        {
            using (var db = new Stock_Entites())
            {
                // Single throws if the pair has no row.
                db.StockItems.Remove(db.StockItems.Single(s => s.StockId_FK == stock && s.ItemsId_FK == item));
                db.SaveChanges();
            }
        }

        protected static int Quantity(int stock, int item)
        {
            using (var db = new Stock_Entites())
            {
                return db.StockItems.Single(s => s.StockId_FK == stock && s.ItemsId_FK == item).StockItemsQuantity;
            }
        }
    }
}
