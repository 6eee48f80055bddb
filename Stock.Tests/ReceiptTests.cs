/*
 * Tests the maintenance-receipt business class against a database. Each test adds a receipt that
 * moves Pump and Valve from Workshop to Store, then checks the listing, the per-item details and
 * the warehouse quantities after update and delete. The constructor saves a maintenance order, and
 * every receipt built by Receipt points at it. AddReceipt reads the new receipt's id back from the
 * last row of the first page of ten, so it needs that page to end with the receipt it just added.
 * By the asserted arithmetic, the four numbers from Quantities move as Workshop Pump, Workshop
 * Valve, Store Pump and Store Valve, in that order.
 */
using Stock.BusinessLayer.Classes;
using Stock.DataAccessLayer;
using Stock.DomainModel.Models;
using Stock.DomainModel.ViewModel;
using System;
using System.Linq;
using Xunit;

namespace Stock.Tests
{
    public class ReceiptTests : OrderTest
    {
        private readonly RecievedFromMaintanceBussiness receipts = new RecievedFromMaintanceBussiness();
        private readonly long maintenanceOrder;

        public ReceiptTests()
        {
            using (var db = new Stock_Entites())
            {
                var order = db.MaintenanceOrder.Add(new MaintenanceOrder { MaintenanceOrderName = "Repair" });
                db.SaveChanges();
                maintenanceOrder = order.MaintenanceOrderId;
            }
        }

        /// <summary>
        /// Builds a receipt whose lines all move stock from Workshop to Store. A null id is used
        /// when adding; the id of a saved receipt makes UpdateRecievedOrder replace that receipt's
        /// lines.
        /// </summary>
        private AddRecievedFromMaintance.RecievedDataList Receipt(string id, params (int item, int boxes, int units)[] lines)
        {
            return new AddRecievedFromMaintance.RecievedDataList
            {
                RecievedFromMaintanceId = id,
                MaintenanceOrderId_FK = maintenanceOrder,
                RecievedFromMaintanceName = "Back",
                RecievedFromMaintanceDate = new DateTime(2026, 12, 3),
                RecievedDatalist = lines.Select(l => new AddRecievedFromMaintance.RecievedData { RecievedMaintanceStockId_From_FK = Workshop, RecievedMaintanceStockId_To_FK = Store, ItemsId_FK = l.item, RecievedFromMaintanceItemsQuantityBox = l.boxes, RecievedFromMaintanceItemsQuantityNumber = l.units }).ToList()
            };
        }

        private string AddReceipt()
        {
            receipts.AddRecievedOrder(Receipt(null, (Pump, 2, 0), (Valve, 1, 1)));
            return Get(receipts.GetAllRecievedOrder(1, 10).Item1.Last(), "RecievedFromMaintanceId").ToString();
        }

        [Fact]
        public void ReceiptsAreAddedListedEditedAndDeleted()
        {
            Assert.Equal(new[] { "Workshop" }, Names(receipts.StocksFromObj()));
            Assert.Equal(new[] { "Store" }, Names(receipts.StocksToObj(Workshop)));
            // Asking for 13 Valve from Workshop, which holds 12, gives false together with the 12
            // that are there.
            Assert.Equal(Tuple.Create(false, 12), receipts.AvailableQuantity(Workshop, 13, Valve));

            var id = AddReceipt();
            var page = receipts.GetAllRecievedOrder(1, 10);
            Assert.Equal(1, page.Item2);
            Assert.Equal(maintenanceOrder, Get(page.Item1.Single(), "MaintenanceOrderId_FK"));
            // Two boxes of Pump give 24, and one box plus one unit of Valve gives 7. These totals
            // fit a box of 12 for Pump and a box of 6 for Valve.
            Assert.Equal(new[] { ("Pump", 24, Workshop, Store), ("Valve", 7, Workshop, Store) },
                receipts.GetRecievedOrderDetailsOREdit(id).OrderBy(d => d.ItemsName).Select(d => (d.ItemsName, d.RecievedOrderQuantity, d.StockIdFrom, d.StockIdTo)));

            receipts.UpdateRecievedOrder(Receipt(id, (Valve, 0, 2)));
            // After the update only the Valve line is left; the Pump line, which is not in the new
            // list, is gone.
            Assert.Equal(("Valve", 2), receipts.GetRecievedOrderDetailsOREdit(id).Select(d => (d.ItemsName, d.RecievedOrderQuantity)).Single());

            Assert.True(receipts.DeleteRecievedOrder(id));
            Assert.Equal(0, receipts.GetAllRecievedOrder(1, 10).Item2);
        }

        [Fact]
        public void BothWarehousesFollowAddUpdateAndDelete()
        {
            var id = AddReceipt();
            // Starting from (30, 12, 100, 50), adding takes 24 Pump and 7 Valve out of Workshop
            // and puts them into Store.
            Assert.Equal((6, 5, 124, 57), Quantities());

            receipts.UpdateRecievedOrder(Receipt(id, (Valve, 0, 2)));
            // The net effect is as if the old lines were undone and the new one applied: Pump is
            // back at 30 and 100, and only 2 Valve stay moved.
            Assert.Equal((30, 10, 100, 52), Quantities());

            receipts.DeleteRecievedOrder(id);
            // Deleting undoes the remaining 2 Valve, so all four numbers return to where they
            // began.
            Assert.Equal((30, 12, 100, 50), Quantities());
        }

        [Fact]
        public void WarehouseWithoutTheItemReceivesIt()
        {
            // With Store holding no Valve, the receipt still puts 7 Valve into Store, and the
            // delete brings it back to 0.
            RemoveStock(Store, Valve);

            var id = AddReceipt();
            Assert.Equal((6, 5, 124, 7), Quantities());

            Assert.True(receipts.DeleteRecievedOrder(id));
            Assert.Equal((30, 12, 100, 0), Quantities());
        }

        [Fact]
        public void FailuresReachTheCaller()
        {
            // Item 999 makes the add throw NullReferenceException, and the next assertion shows
            // that no receipt was saved.
            Assert.Throws<NullReferenceException>(() => receipts.AddRecievedOrder(Receipt(null, (999, 1, 0))));
            Assert.Equal(0, receipts.GetAllRecievedOrder(1, 10).Item2);

            // Updating a receipt id that does not exist also throws, and every quantity stays as
            // it started.
            Assert.Throws<NullReferenceException>(() => receipts.UpdateRecievedOrder(Receipt("999", (Pump, 1, 0))));
            Assert.Equal((30, 12, 100, 50), Quantities());
        }
    }
}
