/*
 * Records maintenance orders that move item quantities from a sending store to a receiving store,
 * and keeps the per-store stock rows in step with them. Adding saves the order header, then turns
 * each line's boxes and loose units into one unit count, subtracts it from the sending store's row
 * and adds it to the receiving store's, all in one transaction. Updating undoes and deletes every
 * existing line before applying the submitted lines the same way. Deleting undoes and removes the
 * lines and then the header, unless a receipt from maintenance points at the order. The read
 * methods page the orders, list stores and check one store's quantity, and all methods share one
 * context held in a field.
 */
using Stock.DataAccessLayer.Interfaces;
using Stock.DomainModel.Models;
using Stock.DomainModel.ViewModel;
using static Stock.DomainModel.ViewModel.AddMaintanace;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;


namespace Stock.DataAccessLayer.Classes
{
    public class MaintanenceRespository : IMaintanenceRespository
    {
        /// <summary>
        /// One context for the whole repository instance, so the read methods' setting of
        /// ProxyCreationEnabled to false stays in force for every later call on the same instance.
        /// </summary>
        Stock_Entites db = new Stock_Entites();

        /// <summary>
        /// The header is saved before any line so that its generated key can be used as the lines'
        /// foreign key. All of it runs in one transaction, so a failure on any line also drops the
        /// header.
        /// </summary>
        public void AddMaintenaceOrder(MaintenaceDataList MaintenanceOrderItemsObJ)
        {
            using (var dbContextTransaction = db.Database.BeginTransaction())
            {
                try
                {
                    MaintenanceOrder maintenanceOrderObJ = new MaintenanceOrder();
                    // The request date comes from the server clock and the order date from the
                    // input. Casting a null MaintenaceDate throws inside the try, which leads to a
                    // rollback.
                    maintenanceOrderObJ.MaintenanceOrderiRequestDate = DateTime.Now;
                    maintenanceOrderObJ.MaintenanceOrderDate = (DateTime)MaintenanceOrderItemsObJ.MaintenaceDate;
                    maintenanceOrderObJ.MaintenanceOrderName = MaintenanceOrderItemsObJ.MaintenaceName;
                    db.MaintenanceOrder.Add(maintenanceOrderObJ);
                    // This save is what fills MaintenanceOrderId from the database; before it the
                    // key is still zero.
                    db.SaveChanges();

                    long maintenanceId = maintenanceOrderObJ.MaintenanceOrderId;

                    foreach (var item in MaintenanceOrderItemsObJ.value)
                    {
                        int maintenanceOrderQuantity = 0;
                        // Turns boxes and loose units into units. With 0 boxes and 5 units the
                        // result is 5. With a box size of 12, 3 boxes and 5 units give 12*3+5 =
                        // 41, and 3 boxes with 0 units give 36.
                        if (item.maintenanceOrderQuantityBox == 0)
                        {
                            maintenanceOrderQuantity = (int)item.maintenanceOrderQuantityNumber;
                        }
                        else
                        {
                            // The box size is read from the item's own row in Items, not from the
                            // input.
                            int BoxSize = db.Items.SingleOrDefault(a => a.ItemsId == item.ItemsId_FK).ItemBoxQuantity;
                            if (item.maintenanceOrderQuantityNumber != 0)
                            { maintenanceOrderQuantity = BoxSize * (item.maintenanceOrderQuantityBox) + (int)item.maintenanceOrderQuantityNumber; }
                            else { maintenanceOrderQuantity = BoxSize * item.maintenanceOrderQuantityBox; }

                        }

                        MaintenanceOrderItems maintenanceItems = new MaintenanceOrderItems()
                        {
                            ItemsId_FK = item.ItemsId_FK,
                            StockId_From_FK = item.StockId_From_FK,
                            StockId_To_FK = item.StockId_To_FK,
                            MaintenanceOrderQuantity = maintenanceOrderQuantity,
                            MaintenanceOrderId_FK = maintenanceId
                        };

                        // The line is only tracked here. The stock lookups below query the
                        // database, which holds everything saved by earlier lines.
                        db.MaintenanceOrderItems.Add(maintenanceItems);
                        //Remove items From Mainetnace Stock
                        var currentItemInFirstStock = db.StockItems.FirstOrDefault(a => a.ItemsId_FK == maintenanceItems.ItemsId_FK && a.StockId_FK == maintenanceItems.StockId_From_FK);
                        // A sending store with no row for this item is left untouched; a receiving
                        // store with no row gets one below.
                        if (currentItemInFirstStock != null)
                        {
                            int itemsQuantity = currentItemInFirstStock.StockItemsQuantity;
                            // For example, a sending row of 50 and a line of 41 leave 9.
                            itemsQuantity = itemsQuantity - maintenanceItems.MaintenanceOrderQuantity;
                            currentItemInFirstStock.StockItemsQuantity = itemsQuantity;
                        }
                        //Add Items to Stock
                        var currentItemInLastrStock = db.StockItems.FirstOrDefault(a => a.ItemsId_FK == maintenanceItems.ItemsId_FK && a.StockId_FK == maintenanceItems.StockId_To_FK);
                        if (currentItemInLastrStock != null)
                        {
                            int itemsQuantity = currentItemInLastrStock.StockItemsQuantity;
                            // For example, a receiving row of 9 and a line of 41 become 50.
                            itemsQuantity = itemsQuantity + maintenanceItems.MaintenanceOrderQuantity;
                            currentItemInLastrStock.StockItemsQuantity = itemsQuantity;
                        }
                        else
                        {
                            // The new row starts at the line's quantity.
                            db.StockItems.Add(new StockItems { ItemsId_FK = maintenanceItems.ItemsId_FK, StockId_FK = maintenanceItems.StockId_To_FK, StockItemsQuantity = maintenanceItems.MaintenanceOrderQuantity });
                        }

                        // Saving after each line makes the row a line creates visible to later
                        // lines. If two lines send the same item to a store with no row, the first
                        // creates it at its quantity and the second adds to that row instead of
                        // creating a second one.
                        db.SaveChanges();
                    }
                    // Commit only after every line has been saved. If the list of lines is empty,
                    // only the header is committed.
                    dbContextTransaction.Commit();
                }
                catch (Exception)
                {
                    // The save is rolled back and the exception goes on to the caller.
                    dbContextTransaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Orders are sorted by ascending id, so page contents do not move between calls while no
        /// rows are added. The pair returned is the page of rows and the number of orders in the
        /// whole table.
        /// </summary>
        public Tuple<IQueryable<object>, int> GetAllMaintenaceOrder(int pageNumber, int pageRowCount)
        {
            // This is set on the shared context and is not reset afterwards.
            db.Configuration.ProxyCreationEnabled = false;
            var AllMaintenanceOrder = db.MaintenanceOrder;
            // The per-row TotalCount is the size of the whole table, not of the page, so it is
            // read from the first row; an empty page (pageNumber past the end) counts the orders
            // on its own. Page 1 skips 0 rows; page 3 with 10 rows skips 20.
            var alldata = AllMaintenanceOrder.OrderBy(x => x.MaintenanceOrderId).Select(Order => new Maintenancedata
            {
                MaintenanceOrderId=Order.MaintenanceOrderId,
                MaintenanceOrderDate=Order.MaintenanceOrderDate,
                MaintenanceOrderiRequestDate=Order.MaintenanceOrderiRequestDate,
                MaintenanceOrderName=Order.MaintenanceOrderName

            }).Select(X => new { Items = X, TotalCount = AllMaintenanceOrder.Count() }).Skip(pageRowCount * (pageNumber - 1)).Take(pageRowCount).ToArray();
            // ToArray has already run the query, so AsQueryable only wraps the array in memory and
            // further query operators do not go back to the database.
            var records = alldata.Select(x => x.Items).AsQueryable();
            var TotalCount = alldata.FirstOrDefault()?.TotalCount ?? AllMaintenanceOrder.Count();

            return Tuple.Create<IQueryable<object>, int>(records, TotalCount);


        }
        /// <summary>
        /// Projection target for the paging query. Because it is private, callers reach its
        /// properties only through object, for example by serialising it.
        /// </summary>
        private class Maintenancedata
        {
            public long MaintenanceOrderId { get; set; }
            public DateTime MaintenanceOrderDate { get; set; }
            public string MaintenanceOrderName { get; set; }
            public DateTime MaintenanceOrderiRequestDate { get; set; }
        }
        /// <summary>
        /// Returns active stores whose StockTypeId_FK is 1 as anonymous objects holding both names
        /// and the id. The query is deferred and runs when the caller enumerates it.
        /// </summary>
        public IQueryable<object> StocksFromObj()
        {
            db.Configuration.ProxyCreationEnabled = false;
            var stocks = db.Stocks.Where(c => c.StockIsActive == true && c.StockTypeId_FK==1);

            var newData = stocks.Select(u => new
            {
                StockNameAr = u.StockNameAr,
                StockNameEn = u.StockNameEn,
                StockId = u.StockId
            });
            return newData;
        }
        /// <summary>
        /// Builds the list of stores that can receive from the given sending store. Unlike the
        /// sending list, it does not filter on store type.
        /// </summary>
        public IQueryable<object> StocksToObj( int StockFromId)
        {
            db.Configuration.ProxyCreationEnabled = false;
            // Every active store but the sending one.
            var stocks = db.Stocks.Where(c => c.StockIsActive == true && c.StockId != StockFromId);

            var newData = stocks.Select(u => new
            {
                StockNameAr = u.StockNameAr,
                StockNameEn = u.StockNameEn,
                StockId = u.StockId
            });
            return newData;
        }

        /// <summary>
        /// Checks whether a store holds at least the entered quantity of an item and returns the
        /// flag together with the quantity on hand. A store with no row counts as 0. For example,
        /// 10 on hand with 10 entered gives (true, 10), 11 entered gives (false, 10), and no row
        /// with 0 entered gives (true, 0). SingleOrDefault throws if the store has two rows for the
        /// item.
        /// </summary>
        public Tuple<bool, int> AvailableQuantity(int StockFromId, int EnteredQuantity, int ItemId)
        {
            int AvailableQuantity = 0;
            bool AvailableFlag = true;
            var currentStockItem = db.StockItems.SingleOrDefault(o => o.StockId_FK == StockFromId && o.ItemsId_FK == ItemId);
            if (currentStockItem != null)
            {
                AvailableQuantity = currentStockItem.StockItemsQuantity;

            }
            if (AvailableQuantity < EnteredQuantity)
            {
                AvailableFlag = false;
            }
            return Tuple.Create(AvailableFlag, AvailableQuantity);
        }

        public IList<MaintenaceDataVM> GetMaintenaceOrderDetailsOREdit(string MaintenaceId)
        {
           
            // Runs the GetMaintenceData stored procedure with the id passed as a string parameter.
            // Result columns are mapped by name onto MaintenaceDataVM properties.
            var items = db.Database.SqlQuery<MaintenaceDataVM>("GetMaintenceData @MaintenaceId", new SqlParameter("MaintenaceId", MaintenaceId)).ToList();
            return items;
        }
        
        /// <summary>
        /// Returns false without changing anything when a receipt from maintenance exists for the
        /// order, and also when the transaction fails. Otherwise it returns true.
        /// </summary>
        public bool DeleteMaintenaceOrder(string MaintenaceId)
        {
            bool DeleteFlag = true;
            // Parsed before the try, so an id that is not a number throws FormatException to the
            // caller instead of returning false.
            long MaintenId = long.Parse(MaintenaceId);
            
            // A single receiving record is enough to block the delete.
            var check = db.RecievedFromMaintance.FirstOrDefault(i => i.MaintenanceOrderId_FK == MaintenId);
            if (check != null)
            {
                return DeleteFlag = false;
            }
            else
            {
                using (var dbContextTransaction = db.Database.BeginTransaction())
                {
                    try
                    {
                        // ToList loads the lines before the loop, so removing them inside the loop
                        // does not change the sequence being enumerated.
                        foreach (var item in db.MaintenanceOrderItems.Where(i => i.MaintenanceOrderId_FK == MaintenId).ToList())
                        {

                            int MaintenaceItemId = item.ItemsId_FK;
                            int Maintenacefrom = item.StockId_From_FK;
                            int Maintenaceto = item.StockId_To_FK;
                            int itemQty = item.MaintenanceOrderQuantity;

                            // Undoes the line's move. A line of 36 from A to B takes A from 4 to
                            // 40 and B from 36 to 0. Both stock rows must exist; if one is missing
                            // the null dereference lands in the catch and the whole delete is
                            // rolled back.
                            int qtyFrom = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == MaintenaceItemId && a.StockId_FK == Maintenacefrom).StockItemsQuantity;
                            qtyFrom = qtyFrom + itemQty;
                            db.StockItems.SingleOrDefault(a => a.ItemsId_FK == MaintenaceItemId && a.StockId_FK == Maintenacefrom).StockItemsQuantity = qtyFrom;

                            int qtyTo = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == MaintenaceItemId && a.StockId_FK == Maintenaceto).StockItemsQuantity;
                            qtyTo = qtyTo - itemQty;
                            db.StockItems.SingleOrDefault(a => a.ItemsId_FK == MaintenaceItemId && a.StockId_FK == Maintenaceto).StockItemsQuantity = qtyTo;

                            // Each line's removal and stock reversal is saved before the next line
                            // is read.
                            db.MaintenanceOrderItems.Remove(item);
                            db.SaveChanges();
                        }
                        // The header is removed only after all of its lines are gone.
                        var parent = db.MaintenanceOrder.SingleOrDefault(f => f.MaintenanceOrderId == MaintenId);
                        db.MaintenanceOrder.Remove(parent);
                        db.SaveChanges();
                        dbContextTransaction.Commit();

                    }
                    catch
                    {
                        // False means the transaction was rolled back and nothing changed.
                        dbContextTransaction.Rollback();
                        DeleteFlag = false;
                    }

                }
            }
            return DeleteFlag;
        }
        /// <summary>
        /// Replaces an order's lines. The old lines are reversed and deleted, the header's name and
        /// date are overwritten, and each submitted line is applied to stock as in
        /// AddMaintenaceOrder. The header keeps its id and request date.
        /// </summary>
        public void UpdateMaintenaceOrder(MaintenaceDataList MaintenanceOrderItemsObJ)
        {
            using (var dbContextTransaction = db.Database.BeginTransaction())
            {
                try
                {
                    // A non-numeric id throws inside the try, so the transaction is rolled back
                    // before the exception is rethrown.
                    long MaintenaceId = long.Parse(MaintenanceOrderItemsObJ.MaintenaceOrderId);
                    // The old lines are loaded before anything changes, so lines added later in
                    // this call are never reversed.
                    var items = db.MaintenanceOrderItems.Where(h => h.MaintenanceOrderId_FK == MaintenaceId).ToList();
                    var parent = db.MaintenanceOrder.SingleOrDefault(a => a.MaintenanceOrderId == MaintenaceId);
                    parent.MaintenanceOrderDate = (DateTime)MaintenanceOrderItemsObJ.MaintenaceDate;
                    parent.MaintenanceOrderName = MaintenanceOrderItemsObJ.MaintenaceName;
                    db.SaveChanges();

                    foreach (var item in items)
                    {

                        int MaintenaceItemId = item.ItemsId_FK;
                        int Maintenacefrom = item.StockId_From_FK;
                        int Maintenaceto = item.StockId_To_FK;
                        int itemQty = item.MaintenanceOrderQuantity;

                        // The same reversal as in the delete path: the sending store gets the
                        // quantity back and the receiving store loses it. Each stock row must
                        // exist for the dereference to succeed.
                        int qtyFrom = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == MaintenaceItemId && a.StockId_FK == Maintenacefrom).StockItemsQuantity;
                        qtyFrom = qtyFrom + itemQty;
                        db.StockItems.SingleOrDefault(a => a.ItemsId_FK == MaintenaceItemId && a.StockId_FK == Maintenacefrom).StockItemsQuantity = qtyFrom;

                        int qtyTo = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == MaintenaceItemId && a.StockId_FK == Maintenaceto).StockItemsQuantity;
                        qtyTo = qtyTo - itemQty;
                        db.StockItems.SingleOrDefault(a => a.ItemsId_FK == MaintenaceItemId && a.StockId_FK == Maintenaceto).StockItemsQuantity = qtyTo;

                        db.MaintenanceOrderItems.Remove(item);
                    }
                    // The removals and reversals are saved before the new lines, which may be none.
                    db.SaveChanges();
                    foreach (var item in MaintenanceOrderItemsObJ.value)
                    {
                        int maintenanceOrderQuantity = 0;
                        // The same box-and-unit arithmetic as in the add path. For example, 2
                        // boxes of 6 plus 1 unit gives 13.
                        if (item.maintenanceOrderQuantityBox == 0)
                        {
                            maintenanceOrderQuantity = (int)item.maintenanceOrderQuantityNumber;
                        }
                        else
                        {
                            int BoxSize = db.Items.SingleOrDefault(a => a.ItemsId == item.ItemsId_FK).ItemBoxQuantity;
                            if (item.maintenanceOrderQuantityNumber != 0)
                            { maintenanceOrderQuantity = BoxSize * (item.maintenanceOrderQuantityBox) + (int)item.maintenanceOrderQuantityNumber; }
                            else { maintenanceOrderQuantity = BoxSize * item.maintenanceOrderQuantityBox; }

                        }

                        MaintenanceOrderItems maintenanceItemsAddNew = new MaintenanceOrderItems()
                        {
                            ItemsId_FK = item.ItemsId_FK,
                            StockId_From_FK = item.StockId_From_FK,
                            StockId_To_FK = item.StockId_To_FK,
                            MaintenanceOrderQuantity = maintenanceOrderQuantity,
                            MaintenanceOrderId_FK = MaintenaceId
                        };
                        //Remove items From Mainetnace Stock
                        var currentItemInFirstStock = db.StockItems.FirstOrDefault(a => a.ItemsId_FK == maintenanceItemsAddNew.ItemsId_FK && a.StockId_FK == maintenanceItemsAddNew.StockId_From_FK);
                        if (currentItemInFirstStock != null)
                        {
                            int itemsQuantity = currentItemInFirstStock.StockItemsQuantity;
                            itemsQuantity = itemsQuantity - maintenanceItemsAddNew.MaintenanceOrderQuantity;
                            currentItemInFirstStock.StockItemsQuantity = itemsQuantity;
                        }
                        //Add Items to Stock
                        var currentItemInLastrStock = db.StockItems.FirstOrDefault(a => a.ItemsId_FK == maintenanceItemsAddNew.ItemsId_FK && a.StockId_FK == maintenanceItemsAddNew.StockId_To_FK);
                        if (currentItemInLastrStock != null)
                        {
                            int itemsQuantity = currentItemInLastrStock.StockItemsQuantity;
                            itemsQuantity = itemsQuantity + maintenanceItemsAddNew.MaintenanceOrderQuantity;
                            currentItemInLastrStock.StockItemsQuantity = itemsQuantity;
                        }
                        else
                        {
                            db.StockItems.Add(new StockItems { ItemsId_FK = maintenanceItemsAddNew.ItemsId_FK, StockId_FK = maintenanceItemsAddNew.StockId_To_FK, StockItemsQuantity = maintenanceItemsAddNew.MaintenanceOrderQuantity });
                        }

                        // Adding the line after the stock lookups rather than before them makes no
                        // difference, because the save below writes both together.
                        db.MaintenanceOrderItems.Add(maintenanceItemsAddNew); 

                        // Saved per line for the same reason as in the add path: a row created for
                        // the receiving store is found by later lines.
                        db.SaveChanges();
                    }
                    dbContextTransaction.Commit();
                }
                catch
                {
                    // As in the add path, a failure is rolled back and goes on to the caller.
                    dbContextTransaction.Rollback();
                    throw;
                }
            }
        }
    }
}
