/*
 * Records damaged goods against stock. Adding an order writes a header row and one item row per
 * requested line, and lowers the matching stock-item quantity by each line's unit count. Deleting
 * or editing an order first adds the old quantities back. Quantities entered as boxes plus loose
 * units are turned into units through the item's box size. All methods share one context field,
 * and the writing methods run inside a database transaction that is committed only after every
 * save has succeeded.
 */
using Stock.DataAccessLayer.Interfaces;
using Stock.DomainModel.Models;
using Stock.DomainModel.ViewModel;
using static Stock.DomainModel.ViewModel.AddDamageOrder;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace Stock.DataAccessLayer.Classes
{
    public class DemageOrderRespository : IDemageOrderRespository
    {
        /// <summary>
        /// One context serves every call on this instance, so entities tracked by one call stay
        /// tracked for the next, and configuration changed in one method stays changed afterwards.
        /// </summary>
        Stock_Entites db = new Stock_Entites();
        //Add
        public void AddDamageOrder(DamageDataList DamageOrderItemsObJ)
        {
            using (var DBContextTransaction = db.Database.BeginTransaction())
            {
                try
                {
                    DamageOrder DamageOrderAdd = new DamageOrder();
                    DamageOrderAdd.DamageOrderRequestDate = DateTime.Now;
                    DamageOrderAdd.DamageOrderDate = DamageOrderItemsObJ.DamageOrderDate;
                    DamageOrderAdd.DamageOrderName = DamageOrderItemsObJ.DamageOrderName;
                    db.DamageOrder.Add(DamageOrderAdd);
                    // Saved before the items are built, so the order's id can be read and set as
                    // each item's DamageOrderId_FK.
                    db.SaveChanges();
                    long DamageId = DamageOrderAdd.DamageOrderId;
                    foreach (DamageData item in DamageOrderItemsObJ.DamageDatalist)
                    {
                        // Converts the entry to units: with a box size of 12, 3 boxes and 5 loose
                        // give 12*3+5 = 41, 3 boxes and 0 loose give 36, and 0 boxes and 5 loose
                        // give 5 without reading the item.
                        int ItemsQuantity = 0;
                        if (item.DamageOrderQuantityBox == 0)
                        {
                            ItemsQuantity = item.DamageOrderQuantityNumber;
                        }
                        else
                        {
                            // If no item has this id, ItemDetails is null and the next line
                            // throws, which rolls back the whole order.
                            var ItemDetails = db.Items.SingleOrDefault(a => a.ItemsId == item.ItemsId_FK);
                            int ItemBox = ItemDetails.ItemBoxQuantity;
                            if (item.DamageOrderQuantityNumber != 0)
                            {
                                ItemsQuantity = ((ItemBox * item.DamageOrderQuantityBox) + item.DamageOrderQuantityNumber);
                            }
                            else
                            {
                                ItemsQuantity = (ItemBox * item.DamageOrderQuantityBox);
                            }
                        }
                        DamageOrderItems DamageItems = new DamageOrderItems
                        {
                            ItemsId_FK = item.ItemsId_FK,
                            StockId_FK = item.StockId_FK,
                            DamageOrderQuantity = ItemsQuantity,
                            DamageOrderId_FK = DamageId,
                        };
                        db.DamageOrderItems.Add(DamageItems);
                        // Finds the stock row for this item in this stock. If there is none, the
                        // damage item is still recorded but no stock quantity is lowered.
                        var QuantityInStock = db.StockItems.FirstOrDefault(a => a.ItemsId_FK == DamageItems.ItemsId_FK && a.StockId_FK == DamageItems.StockId_FK);
                        if (QuantityInStock != null)
                        {
                            int ItemsQuantityInStock = QuantityInStock.StockItemsQuantity;
                            ItemsQuantityInStock -= DamageItems.DamageOrderQuantity;
                            QuantityInStock.StockItemsQuantity = ItemsQuantityInStock;
                        }
                        // Saved once per item inside the transaction, so a failure on a later item
                        // still undoes the earlier ones at Rollback.
                        db.SaveChanges();
                    }
                    // Reached only when the header and every item saved, so the order and its
                    // stock changes appear together or not at all.
                    DBContextTransaction.Commit();
                }
                catch (Exception)
                {
                    // Nothing is saved, and the exception goes on to the caller.
                    DBContextTransaction.Rollback();
                    throw;
                }
            }
        }
        //GetAll
        public Tuple<IQueryable<object>, int> GetAllDamageOrder(int pageNumber, int pageRowCount)
        {
            // Proxy creation stays off for the rest of this context's life, not just this query.
            db.Configuration.ProxyCreationEnabled = false;
            var AllDamageOrder = db.DamageOrder;
            // In one query, each row carries the count of all orders, so a single round trip gives
            // both the page and the total. Paging is 1-based: page 3 with 10 rows skips 20 and
            // takes rows 21 to 30. The OrderBy is needed because LINQ to Entities will not run
            // Skip on an unordered query.
            var DamageOrderTotal = AllDamageOrder.OrderBy(x => x.DamageOrderId)
                                               .Select(damage => new
                                               {
                                                   Items = new Damagedata
                                                   {
                                                       DamageOrderDate = damage.DamageOrderDate,
                                                       DamageOrderId = damage.DamageOrderId,
                                                       DamageOrderName = damage.DamageOrderName,
                                                       DamageOrderRequestDate = damage.DamageOrderRequestDate
                                                   },
                                                   TotalCount = AllDamageOrder.Count()// Count the total records
                                               })// Select total count in every item
                                               .Skip(pageRowCount * (pageNumber - 1))
                                               .Take(pageRowCount)
                                               .ToArray();
            // The page is already in memory, so this IQueryable runs any further operators over
            // the array, not in the database.
            var result = DamageOrderTotal.Select(I => I.Items).AsQueryable();
            // The total is read from the first row; a page past the end counts the records on its
            // own.
            int totalCount = DamageOrderTotal.FirstOrDefault()?.TotalCount ?? AllDamageOrder.Count();
            return Tuple.Create<IQueryable<object>, int>(result, totalCount);
        }
        //Get Stocks 
        public IQueryable<object> StocksObj()
        {
            db.Configuration.ProxyCreationEnabled = false;
            // Keeps active stocks and leaves out those of type id 1. The query is not run here but
            // when the caller enumerates it, using the shared context.
            var StockObj = db.Stocks.Where(c => c.StockIsActive == true && c.StockTypeId_FK != 1).Select(u => new
            {
                StockNameAr = u.StockNameAr,
                StockNameEn = u.StockNameEn,
                StockId = u.StockId,
            }
        );
            return StockObj;
        }
        //Get the Quantity
        public Tuple<bool, int> AvailableQuantity(int StockFromId, int EnteredQuantity, int ItemId)
        {
            int itemsQuantity = 0;
            bool isAvlaible = true;
            // A missing stock row counts as zero units. SingleOrDefault throws if the same stock
            // and item match more than one row.
            var Quantity = db.StockItems.SingleOrDefault(o => o.StockId_FK == StockFromId && o.ItemsId_FK == ItemId);
            if (Quantity != null)
            {
                itemsQuantity = Quantity.StockItemsQuantity;
            }
            // Example: 4 in stock and 5 entered gives (false, 4). Entering exactly 4 gives (true,
            // 4).
            if (itemsQuantity < EnteredQuantity)
            {
                isAvlaible = false;
            }
            return Tuple.Create(isAvlaible, itemsQuantity);
        }
        //Get Details of the Damage Order
        public IList<DamageDataVM> GetDamageOrderDetailsOREdit(string DamageId)
        {
            // Runs the stored procedure GetDamageData and maps its columns by name onto
            // DamageDataVM properties; the id is passed as the string it arrives as.
            var DamageObj = db.Database.SqlQuery<DamageDataVM>("GetDamageData @DamageId",
         new SqlParameter("DamageId", DamageId)).ToList();
            return DamageObj;
        }
        //Delete Damage order
        public bool DeleteDamageOrder(string DamageId)
        {
            // Only the catch turns this false, so any failure is rolled back and reported as false
            // instead of being thrown. That includes an id that long.Parse rejects or an order
            // that does not exist.
            bool DeleteFlag = true;
            using (var DBContextTransaction = db.Database.BeginTransaction())
            {
                try
                {
                    long DamagId = long.Parse(DamageId);
                    var AllDamageOrderItems = db.DamageOrderItems.Where(i => i.DamageOrderId_FK == DamagId).ToList();
                    foreach (var AllDamageOrderItem in AllDamageOrderItems)
                    {
                        int DamageItemId = AllDamageOrderItem.ItemsId_FK;
                        int Damagefrom = AllDamageOrderItem.StockId_FK;
                        int DamageItemQuantity = AllDamageOrderItem.DamageOrderQuantity;
                        // Adds the damaged quantity back to the stock it was taken from. Both
                        // lookups return the same tracked entity, so the increment lands on one
                        // row.
                        var CountStockLocal = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == DamageItemId && a.StockId_FK == Damagefrom);
                        if (CountStockLocal != null)
                        {
                            int ItemsQuantityLocal = CountStockLocal.StockItemsQuantity;
                            ItemsQuantityLocal += DamageItemQuantity;
                            var StockLF = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == DamageItemId && a.StockId_FK == Damagefrom);
                            StockLF.StockItemsQuantity = ItemsQuantityLocal;
                        }
                        // Each item's removal is saved together with its stock restore, inside the
                        // transaction.
                        db.DamageOrderItems.Remove(AllDamageOrderItem);
                        db.SaveChanges();
                    }
                    // If no order has this id, damageOrder is null and Remove throws, which the
                    // catch turns into a false result.
                    var damageOrder = db.DamageOrder.SingleOrDefault(f => f.DamageOrderId == DamagId);
                    db.DamageOrder.Remove(damageOrder);
                    db.SaveChanges();
                    DBContextTransaction.Commit();
                }
                catch
                {
                    DBContextTransaction.Rollback();
                    DeleteFlag = false;
                }
            }
            return DeleteFlag;
        }
        //Update
        public void UpdateDamageOrder(DamageDataList DamageOrderItemsObJ)
        {
            using (var DBContextTransaction = db.Database.BeginTransaction())
            {
                try
                {
                // If the id does not parse or no order matches it, an exception is thrown before
                // any stock changes and goes to the caller after Rollback.
                long damageid = long.Parse(DamageOrderItemsObJ.DamageId);
                // The old items are read before anything changes, so their quantities can be
                // returned to stock.
                var AlldamageOrderItems = db.DamageOrderItems.Where(h => h.DamageOrderId_FK == damageid).ToList();
                var damageOrder = db.DamageOrder.SingleOrDefault(a => a.DamageOrderId == damageid);
                damageOrder.DamageOrderDate = DamageOrderItemsObJ.DamageOrderDate;
                damageOrder.DamageOrderName = DamageOrderItemsObJ.DamageOrderName;
                db.SaveChanges();

                // Unlike the delete path, the loop does not save; the restored quantities are
                // written by the same save that removes the old rows.
                foreach (var item in AlldamageOrderItems)
                {
                    int DamageItemId = item.ItemsId_FK;
                    int Damagefrom = item.StockId_FK;
                    int DamageItemQuantity = item.DamageOrderQuantity;
                    var CountStockLocal = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == DamageItemId && a.StockId_FK == Damagefrom);
                     if (CountStockLocal != null)
                    {
                        int ItemsQuantityLocal = CountStockLocal.StockItemsQuantity;
                                ItemsQuantityLocal += DamageItemQuantity;
                        var StockLF = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == DamageItemId && a.StockId_FK == Damagefrom);
                        StockLF.StockItemsQuantity = ItemsQuantityLocal;
                    }
                }
                // The old rows are removed, and every item of the order is written again from the
                // request. The removal is saved first, as the request may hold no items.
                db.DamageOrderItems.RemoveRange(AlldamageOrderItems);
                db.SaveChanges();
                // New items go through the same box-to-unit conversion as in AddDamageOrder.
                // Example: an old line of 10 units and a new line of 8 for the same item and
                // stock, with 50 in stock, give 60 after the restore and 52 after the deduction.
                foreach (DamageData item in DamageOrderItemsObJ.DamageDatalist)
                {
                    int ItemsQuantity = 0;
                    if (item.DamageOrderQuantityBox == 0)
                    {
                        ItemsQuantity = item.DamageOrderQuantityNumber;
                    }
                    else
                    {
                        var ItemDetails = db.Items.SingleOrDefault(a => a.ItemsId == item.ItemsId_FK);
                        int ItemBox = ItemDetails.ItemBoxQuantity;
                        if (item.DamageOrderQuantityNumber != 0)
                        {
                            ItemsQuantity = ((ItemBox * item.DamageOrderQuantityBox) + item.DamageOrderQuantityNumber);
                        }
                        else
                        {
                            ItemsQuantity = (ItemBox * item.DamageOrderQuantityBox);
                        }
                    }
                    //add
                    DamageOrderItems DamageItemsNew = new DamageOrderItems
                    {
                        ItemsId_FK = item.ItemsId_FK,
                        StockId_FK = item.StockId_FK,
                        DamageOrderQuantity = ItemsQuantity,
                        DamageOrderId_FK = damageid,
                    };
                    // The restore is saved by now, so this row already holds the quantity with the
                    // old items added back.
                    var QuantityInStock = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == DamageItemsNew.ItemsId_FK && a.StockId_FK == DamageItemsNew.StockId_FK);
                    if (QuantityInStock != null)
                    {
                        int ItemsQuantityInStock = QuantityInStock.StockItemsQuantity;
                        ItemsQuantityInStock -= DamageItemsNew.DamageOrderQuantity;
                        var StockLocal = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == DamageItemsNew.ItemsId_FK && a.StockId_FK == DamageItemsNew.StockId_FK);
                        StockLocal.StockItemsQuantity = ItemsQuantityInStock;
                    }
                    // Added after its stock deduction and saved with it, one item at a time,
                    // inside the transaction.
                    db.DamageOrderItems.Add(DamageItemsNew);
                    db.SaveChanges();
                }
                DBContextTransaction.Commit();
                }
                catch (Exception)
                {
                    // The edit is rolled back, and the exception goes on to the caller.
                    DBContextTransaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Row shape for the paged list only; callers receive it as object and cannot name the
        /// type.
        /// </summary>
        private class Damagedata
        {
            public long DamageOrderId { get; set; }
            public DateTime DamageOrderDate { get; set; }
            public string DamageOrderName { get; set; }
            public DateTime DamageOrderRequestDate { get; set; }
        }
    }
}
