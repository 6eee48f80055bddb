/*
 * Records items received back from maintenance and moves their quantities between stores, all
 * through one Entity Framework context held in a field. AddRecievedOrder saves a header, then
 * saves each line, taking its quantity from the From store and adding it to the To store inside
 * one transaction. UpdateRecievedOrder and DeleteRecievedOrder first undo the stock moves of the
 * saved lines, then replace or remove those lines. Other members page through headers, list stores
 * for the From and To choices, check quantity on hand, and load one receipt through a stored
 * procedure.
 */
using Stock.DataAccessLayer.Interfaces;
using Stock.DomainModel.Models;
using Stock.DomainModel.ViewModel;
using static Stock.DomainModel.ViewModel.AddRecievedFromMaintance;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Stock.DataAccessLayer.Classes
{
    public class RecievedFromMaintanceRespository : IRecievedFromMaintanceRespository
    {
        /// <summary>
        /// One context per repository instance, shared by every method, so all of them use the same
        /// change tracker and the transactions run on its connection.
        /// </summary>
        Stock_Entites db = new Stock_Entites();

        /// <summary>
        /// Runs in one transaction, so any failure removes the header and every line saved so far.
        /// </summary>
        public void AddRecievedOrder(RecievedDataList RecievedOrderItemsObJ)
        {
            using (var trans = db.Database.BeginTransaction())
            {
                try
                {
                    RecievedFromMaintance RecievedOrderObj = new RecievedFromMaintance();

                    // The request date is the server clock at save time, while the received date
                    // comes from the caller.
                    RecievedOrderObj.RecievedFromMaintanceRequestDate = DateTime.Now;
                    RecievedOrderObj.RecievedFromMaintanceDate = RecievedOrderItemsObJ.RecievedFromMaintanceDate;
                    RecievedOrderObj.RecievedFromMaintanceName = RecievedOrderItemsObJ.RecievedFromMaintanceName;
                    RecievedOrderObj.MaintenanceOrderId_FK = RecievedOrderItemsObJ.MaintenanceOrderId_FK;
                    db.RecievedFromMaintance.Add(RecievedOrderObj);
                    // Saved before the lines so the database-generated id is filled in and can be
                    // read on the next line as the lines' foreign key.
                    db.SaveChanges();

                    long RecievedId = RecievedOrderObj.RecievedFromMaintanceId;

                    foreach (var item in RecievedOrderItemsObJ.RecievedDatalist)
                    {

                        // Quantities are stored as single units: with no boxes the unit count is
                        // used as given, otherwise boxes are multiplied by the item's box size.
                        int ItemQuantityAfterChange = 0;
                        if (item.RecievedFromMaintanceItemsQuantityBox == 0)
                        {
                            ItemQuantityAfterChange = item.RecievedFromMaintanceItemsQuantityNumber;
                        }
                        else
                        {
                            // If no Items row matches, the null result makes this throw and the
                            // whole receipt rolls back.
                            int BoxSize = db.Items.SingleOrDefault(a => a.ItemsId == item.ItemsId_FK).ItemBoxQuantity;
                            if (item.RecievedFromMaintanceItemsQuantityNumber != 0)
                            {
                                // Example: box size 12, 3 boxes and 5 loose units give 12 * 3 + 5
                                // = 41 units.
                                ItemQuantityAfterChange = BoxSize * item.RecievedFromMaintanceItemsQuantityBox + item.RecievedFromMaintanceItemsQuantityNumber;
                            }
                            else
                            {
                                // Example: box size 12 and 3 boxes with no loose units give 36
                                // units.
                                ItemQuantityAfterChange = BoxSize * item.RecievedFromMaintanceItemsQuantityBox;
                            }
                        }
                        RecievedFromMaintanceItems RecievedItems = new RecievedFromMaintanceItems()
                        {
                            ItemsId_FK = item.ItemsId_FK,
                            RecievedMaintanceStockId_From_FK = item.RecievedMaintanceStockId_From_FK,
                            RecievedMaintanceStockId_To_FK = item.RecievedMaintanceStockId_To_FK,
                            RecievedFromMaintanceItemsQuantity = ItemQuantityAfterChange,
                            RecievedFromMaintanceId_FK = RecievedId
                        };
                        // The line is only queued here and is written by the SaveChanges at the
                        // end of this pass.
                        db.RecievedFromMaintanceItems.Add(RecievedItems);


                        //decount the stock by the quantity
                        StockItems StockItemFrom = db.StockItems.
                                  FirstOrDefault(a => a.ItemsId_FK == RecievedItems.ItemsId_FK
                                  && a.StockId_FK == RecievedItems.RecievedMaintanceStockId_From_FK);
                        // A From store with no row for this item is left as it is; a To store with
                        // no row gets one below.
                        if (StockItemFrom != null)
                        {
                            // Nothing stops the From quantity from going below zero; the
                            // subtraction is applied as is.
                            int Quantityfrom = StockItemFrom.StockItemsQuantity;
                            Quantityfrom -= RecievedItems.RecievedFromMaintanceItemsQuantity;
                            StockItemFrom.StockItemsQuantity = Quantityfrom;
                        }

                        //increment the stock by the quantity
                        StockItems StockItemTo = db.StockItems.
                                  FirstOrDefault(a => a.ItemsId_FK == RecievedItems.ItemsId_FK
                                  && a.StockId_FK == RecievedItems.RecievedMaintanceStockId_To_FK);
                        // A To store that already holds the item has its quantity raised by the
                        // moved amount.
                        if (StockItemTo != null)
                        {
                            int QuantityTo = StockItemTo.StockItemsQuantity;
                            QuantityTo += RecievedItems.RecievedFromMaintanceItemsQuantity;
                            StockItemTo.StockItemsQuantity = QuantityTo;
                        }
                        else
                        {
                            // A To store that does not hold the item yet gets a new row starting
                            // at the moved amount.
                            db.StockItems.Add(new StockItems { ItemsId_FK = RecievedItems.ItemsId_FK, StockId_FK = RecievedItems.RecievedMaintanceStockId_To_FK, StockItemsQuantity = RecievedItems.RecievedFromMaintanceItemsQuantity });
                        }

                        // Saving on each pass matters: the FirstOrDefault queries go to the
                        // database, so a later line with the same item and To store finds the row
                        // created here instead of adding a second one.
                        db.SaveChanges();

                    }
                    // Committed only after every line has been saved and every stock row changed.
                    trans.Commit();
                }
                catch (Exception)
                {
                    // The rollback undoes every save since BeginTransaction, and the exception goes
                    // on to the caller.
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns one page of headers and the total header count; pageNumber starts at 1, so page
        /// 3 with 10 rows per page skips 20 and takes 10.
        /// </summary>
        public Tuple<IQueryable<object>, int> GetAllRecievedOrder(int pageNumber, int pageRowCount)
        {
            // Entities are loaded as plain objects rather than proxies.
            db.Configuration.ProxyCreationEnabled = false;

            var AllRecievedFromMaintance = db.RecievedFromMaintance;

            // Skip in LINQ to Entities needs an ordered query, and ordering by id lists the oldest
            // receipts first.
            var OrdersOldestFirst = AllRecievedFromMaintance.OrderBy(x => x.RecievedFromMaintanceId);

            // Each row carries the header count, so one query returns both the page and the total.
            var RecievedOrders = OrdersOldestFirst.Select
            (Recieve => new
            {
                Items = new Recievedata
                {
                    RecievedFromMaintanceDate = Recieve.RecievedFromMaintanceDate,
                    MaintenanceOrderId_FK = Recieve.MaintenanceOrderId_FK,
                    RecievedFromMaintanceId = Recieve.RecievedFromMaintanceId,
                    RecievedFromMaintanceName = Recieve.RecievedFromMaintanceName,
                    RecievedFromMaintanceRequestDate = Recieve.RecievedFromMaintanceRequestDate
                },
                TotalCount = AllRecievedFromMaintance.Count()

            }).Skip(pageRowCount * (pageNumber - 1)).Take(pageRowCount).ToArray();

            // The page is already in memory as an array, so this query runs over that array and
            // not the database.
            var recievedata = RecievedOrders.Select(I => I.Items).AsQueryable();

            // A page with no rows has no count to read, so the headers are counted on their own.
            int TotalCount = RecievedOrders.FirstOrDefault()?.TotalCount ?? AllRecievedFromMaintance.Count();

            return Tuple.Create((IQueryable<object>)recievedata, TotalCount);
        }

        /// <summary>
        /// Typed shape for a page row, returned to callers as object.
        /// </summary>
        private class Recievedata
        {
            public long MaintenanceOrderId_FK
            {
                get;
                set;
            }
            public long RecievedFromMaintanceId
            {
                get;
                set;
            }
            public DateTime RecievedFromMaintanceDate
            {
                get;
                set;
            }
            public string RecievedFromMaintanceName
            {
                get;
                set;
            }
            public DateTime RecievedFromMaintanceRequestDate
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Lists active stores whose StockTypeId_FK is 1 as the From choices; the query is deferred
        /// and runs when the caller enumerates it.
        /// </summary>
        public IQueryable<object> StocksFromObj()
        {
            db.Configuration.ProxyCreationEnabled = false;
            // Only the name and id columns are selected.
            var Stocks = db.Stocks.Where(c => c.StockIsActive == true && c.StockTypeId_FK == 1).Select(u => new
            {
                u.StockNameAr,
                u.StockNameEn,
                u.StockId
            });

            return Stocks;
        }

        /// <summary>
        /// Lists every active store except the chosen From store, of any type, so a line cannot
        /// move stock into the store it leaves.
        /// </summary>
        public IQueryable<object> StocksToObj(int StockFromId)
        {
            db.Configuration.ProxyCreationEnabled = false;
            var Stocks = db.Stocks.Where(c => c.StockIsActive == true && c.StockId != StockFromId).Select(u => new
            {
                u.StockNameAr,
                u.StockNameEn,
                u.StockId
            });

            return Stocks;
        }

        /// <summary>
        /// Returns whether the From store holds at least EnteredQuantity of the item, together with
        /// the quantity it holds.
        /// </summary>
        public Tuple<bool, int> AvailableQuantity(int StockFromId, int EnteredQuantity, int ItemId)
        {
            // SingleOrDefault throws if more than one row matches the store and item.
            var StockItem = db.StockItems.SingleOrDefault(o => o.StockId_FK == StockFromId && o.ItemsId_FK == ItemId);

            int ItemQuantity = 0;
            bool available = true;

            // A missing row counts as quantity 0, so any positive entry is reported as not
            // available.
            if (StockItem != null)
            {

                ItemQuantity = StockItem.StockItemsQuantity;
            }

            // Example: 5 on hand and 8 entered gives (false, 5); 5 entered gives (true, 5), since
            // equal quantities are allowed.
            if (ItemQuantity < EnteredQuantity)
            {
                available = false;
            }

            return Tuple.Create(available, ItemQuantity);
        }

        public IList<RecievedDataVM> GetRecievedOrderDetailsOREdit(string RecievedId)
        {
            // Runs the GetRecievedData stored procedure with the id as a string parameter, and
            // maps each result row to RecievedDataVM by column name.
            var res = this.db.Database.SqlQuery<RecievedDataVM>("GetRecievedData @RecievedId", new SqlParameter("RecievedId", RecievedId)).ToList();
            return res;
        }

        /// <summary>
        /// Undoes the stock moves of every line, then removes the lines and the header; it returns
        /// false instead of throwing, after a rollback.
        /// </summary>
        public bool DeleteRecievedOrder(string RecievedId)
        {
            bool status = true;
            using (var trans = db.Database.BeginTransaction())
            {
                try
                {
                    // Parsed inside the try, so an id that is not a number also rolls back and
                    // returns false.
                    long RecieveId = long.Parse(RecievedId);

                    var OldRecievedDeleted = db.RecievedFromMaintanceItems.Where(i => i.RecievedFromMaintanceId_FK == RecieveId).ToList();

                    foreach (var item in OldRecievedDeleted)
                    {
                        int RecievedItemId = item.ItemsId_FK;
                        int RecievedFrom = item.RecievedMaintanceStockId_From_FK;
                        int RecievedTo = item.RecievedMaintanceStockId_To_FK;
                        int QuantityFromDB = item.RecievedFromMaintanceItemsQuantity;

                        // Lines whose From row no longer exists are removed without any change to
                        // stock.
                        StockItems StockItemFrom = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == RecievedItemId && a.StockId_FK == RecievedFrom);

                        if (StockItemFrom != null)
                        {
                            int QuantityFrom = StockItemFrom.StockItemsQuantity;
                            QuantityFrom += QuantityFromDB;
                            // The same row is queried again; the context already tracks it, so the
                            // tracked object is set.
                            db.StockItems.SingleOrDefault(a => a.ItemsId_FK == RecievedItemId && a.StockId_FK == RecievedFrom).StockItemsQuantity = QuantityFrom;

                            // The To row must exist here, otherwise the property read throws, the
                            // transaction rolls back and false is returned.
                            int QuantityTo = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == RecievedItemId && a.StockId_FK == RecievedTo).StockItemsQuantity;
                            // Example: a line that moved 10 units from A to B adds 10 back to A
                            // and takes 10 from B.
                            QuantityTo -= QuantityFromDB;
                            db.StockItems.SingleOrDefault(a => a.ItemsId_FK == RecievedItemId && a.StockId_FK == RecievedTo).StockItemsQuantity = QuantityTo;
                        }

                        db.RecievedFromMaintanceItems.Remove(item);
                        // Each line is saved on its own pass, and all of them stay inside the
                        // transaction until the commit.
                        db.SaveChanges();
                    }
                    // A missing header makes the Remove on the next line fail, which rolls back
                    // every line removed above.
                    var removeRecieved = db.RecievedFromMaintance.SingleOrDefault(f => f.RecievedFromMaintanceId == RecieveId);
                    db.RecievedFromMaintance.Remove(removeRecieved);
                    db.SaveChanges();

                    trans.Commit();
                }
                catch
                {
                    trans.Rollback();
                    status = false;
                }
            }
            return status;
        }

        /// <summary>
        /// Rewrites a receipt: updates the header, undoes the stock moves of the saved lines,
        /// deletes them, then saves and applies the new lines, all in one transaction.
        /// </summary>
        public void UpdateRecievedOrder(RecievedDataList RecievedOrderItemsObJ)
        {
            using (var trans = db.Database.BeginTransaction())
            {
                try
                {
                    // The id arrives as a string; a value that is not a number throws here, before
                    // anything changes.
                    long Recieveid = long.Parse(RecievedOrderItemsObJ.RecievedFromMaintanceId);

                    var OldRecievedData = db.RecievedFromMaintanceItems.Where(h => h.RecievedFromMaintanceId_FK == Recieveid).ToList();

                    // If no header has this id, order is null and the next line throws, which
                    // rolls back.
                    var order = db.RecievedFromMaintance.SingleOrDefault(a => a.RecievedFromMaintanceId == Recieveid);
                    order.RecievedFromMaintanceDate = RecievedOrderItemsObJ.RecievedFromMaintanceDate;
                    order.RecievedFromMaintanceName = RecievedOrderItemsObJ.RecievedFromMaintanceName;
                    order.MaintenanceOrderId_FK = RecievedOrderItemsObJ.MaintenanceOrderId_FK;

                    db.SaveChanges();

                    // The old lines were read before any change, so the amounts undone are the
                    // saved ones.
                    foreach (var item in OldRecievedData)
                    {
                        int RecievedItemId = item.ItemsId_FK;
                        int Recievedfrom = item.RecievedMaintanceStockId_From_FK;
                        int RecievedTo = item.RecievedMaintanceStockId_To_FK;
                        int QuantityFromDB = item.RecievedFromMaintanceItemsQuantity;

                        //increas the quantity onthe stock of the train to the old quantity
                        StockItems StockItemFrom = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == RecievedItemId && a.StockId_FK == Recievedfrom);
                        // When the From row exists, it gets the old quantity back and the To store
                        // loses it; a missing To row throws and rolls back.
                        if (StockItemFrom != null)
                        {
                            int QuantityFrom = StockItemFrom.StockItemsQuantity;
                            QuantityFrom += QuantityFromDB;
                            db.StockItems.SingleOrDefault(a => a.ItemsId_FK == RecievedItemId && a.StockId_FK == Recievedfrom).StockItemsQuantity = QuantityFrom;

                            int QuantityTo = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == RecievedItemId && a.StockId_FK == RecievedTo).StockItemsQuantity;
                            QuantityTo -= QuantityFromDB;
                            db.StockItems.SingleOrDefault(a => a.ItemsId_FK == RecievedItemId && a.StockId_FK == RecievedTo).StockItemsQuantity = QuantityTo;
                        }

                    }
                    // The old lines are removed only after their stock moves have been undone.
                    db.RecievedFromMaintanceItems.RemoveRange(OldRecievedData);
                    db.SaveChanges();
                    // Quantities are worked out as in AddRecievedOrder: boxes times box size plus
                    // loose units.
                    foreach (var item in RecievedOrderItemsObJ.RecievedDatalist)
                    {
                        int ItemQuantityAfterChange = 0;
                        if (item.RecievedFromMaintanceItemsQuantityBox == 0)
                        {
                            ItemQuantityAfterChange = item.RecievedFromMaintanceItemsQuantityNumber;
                        }
                        else
                        {
                            int BoxSize = db.Items.SingleOrDefault(a => a.ItemsId == item.ItemsId_FK).ItemBoxQuantity;
                            if (item.RecievedFromMaintanceItemsQuantityNumber != 0)
                            {
                                ItemQuantityAfterChange = BoxSize * item.RecievedFromMaintanceItemsQuantityBox + item.RecievedFromMaintanceItemsQuantityNumber;
                            }
                            else
                            {
                                ItemQuantityAfterChange = BoxSize * item.RecievedFromMaintanceItemsQuantityBox;
                            }
                        }

                        RecievedFromMaintanceItems RecievedItemsNew = new RecievedFromMaintanceItems()
                        {
                            ItemsId_FK = item.ItemsId_FK,
                            RecievedMaintanceStockId_From_FK = item.RecievedMaintanceStockId_From_FK,
                            RecievedMaintanceStockId_To_FK = item.RecievedMaintanceStockId_To_FK,
                            RecievedFromMaintanceItemsQuantity = ItemQuantityAfterChange,
                            RecievedFromMaintanceId_FK = Recieveid
                        };

                        //decount the stock by the quantity
                        StockItems StockItemFrom = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == RecievedItemsNew.ItemsId_FK && a.StockId_FK == RecievedItemsNew.RecievedMaintanceStockId_From_FK);
                        // Unlike AddRecievedOrder, both stores are changed only when the From row
                        // exists, and no To row is created, so a missing To row throws and rolls
                        // back.
                        if (StockItemFrom != null)
                        {
                            int Quantityfrom = StockItemFrom.StockItemsQuantity;
                            Quantityfrom -= RecievedItemsNew.RecievedFromMaintanceItemsQuantity;
                            db.StockItems.SingleOrDefault(a => a.ItemsId_FK == RecievedItemsNew.ItemsId_FK && a.StockId_FK == RecievedItemsNew.RecievedMaintanceStockId_From_FK).StockItemsQuantity = Quantityfrom;

                            //increment the stock by the quantity
                            int QuantityTo = db.StockItems.SingleOrDefault(a => a.ItemsId_FK == RecievedItemsNew.ItemsId_FK && a.StockId_FK == RecievedItemsNew.RecievedMaintanceStockId_To_FK).StockItemsQuantity;
                            QuantityTo += RecievedItemsNew.RecievedFromMaintanceItemsQuantity;
                            db.StockItems.SingleOrDefault(a => a.ItemsId_FK == RecievedItemsNew.ItemsId_FK && a.StockId_FK == RecievedItemsNew.RecievedMaintanceStockId_To_FK).StockItemsQuantity = QuantityTo;
                        }
                        // The line is saved even when no stock row was changed for it.
                        db.RecievedFromMaintanceItems.Add(RecievedItemsNew);
                        db.SaveChanges();
                    }
                    // The header, the undone moves and the new lines become visible together only
                    // here.
                    trans.Commit();

                }
                catch (Exception)
                {
                    // Any exception undoes the header change, the undone moves and the new lines,
                    // and goes on to the caller.
                    trans.Rollback();
                    throw;
                }
            }
        }
    }
}
