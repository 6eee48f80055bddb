/*
 * Exercises maintenance orders, each of which moves items out of Workshop into Store. A line's
 * quantity is boxes times the item's box size plus units. AddOrder moves 17 pumps (1×12+5) and 4
 * valves, so Workshop drops to 13 and 8 and Store rises to 117 and 54. Update undoes the old lines
 * and applies the new ones, and delete moves everything back. An order with receipts, or with a
 * stock row gone, is not deleted.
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
    public class MaintenanceOrderTests : OrderTest
    {
        private readonly MaintanenceBusiness maintenance = new MaintanenceBusiness();

        private AddMaintanace.MaintenaceDataList Order(string id, params (int item, int boxes, int units)[] lines)
        {
            return new AddMaintanace.MaintenaceDataList
            {
                MaintenaceOrderId = id,
                MaintenaceName = "Repair",
                MaintenaceDate = new DateTime(2026, 12, 2),
                value = lines.Select(l => new AddMaintanace.MaintenaceData { StockId_From_FK = Workshop, StockId_To_FK = Store, ItemsId_FK = l.item, maintenanceOrderQuantityBox = l.boxes, maintenanceOrderQuantityNumber = l.units }).ToList()
            };
        }

        private string AddOrder()
        {
            maintenance.AddMaintenaceOrder(Order(null, (Pump, 1, 5), (Valve, 0, 4)));
            return Get(maintenance.GetAllMaintenaceOrder(1, 10).Item1.Last(), "MaintenanceOrderId").ToString();
        }

        [Fact]
        public void MaintenanceOrdersAreAddedListedEditedAndDeleted()
        {
            // Only Workshop, the active stock of the maintenance type, is offered as a source.
            Assert.Equal(new[] { "Workshop" }, Names(maintenance.StocksFromObj()));
            // 17 pumps fit in Workshop, which holds 30.
            Assert.Equal(Tuple.Create(true, 30), maintenance.AvailableQuantity(Workshop, 17, Pump));

            var id = AddOrder();
            var page = maintenance.GetAllMaintenaceOrder(1, 10);
            Assert.Equal(1, page.Item2);
            Assert.Equal("Repair", Get(page.Item1.Single(), "MaintenanceOrderName"));
            Assert.Equal(new[] { ("Pump", 17, "Workshop", "Store"), ("Valve", 4, "Workshop", "Store") },
                maintenance.GetMaintenaceOrderDetailsOREdit(id).OrderBy(d => d.ItemsName).Select(d => (d.ItemsName, d.MaintenanceOrderQuantity, d.StockFromNameEn, d.StockToNameEn)));

            maintenance.UpdateMaintenaceOrder(Order(id, (Pump, 0, 5)));
            Assert.Equal(5, maintenance.GetMaintenaceOrderDetailsOREdit(id).Single().MaintenanceOrderQuantity);

            Assert.True(maintenance.DeleteMaintenaceOrder(id));
            Assert.Equal(0, maintenance.GetAllMaintenaceOrder(1, 10).Item2);
        }

        [Fact]
        public void BothWarehousesFollowAddUpdateAndDelete()
        {
            var id = AddOrder();
            Assert.Equal((13, 8, 117, 54), Quantities());

            // Measured from the seeded counts, 5 pumps and one box of 6 valves move: Workshop has
            // 30−5=25 and 12−6=6, Store has 105 and 56.
            maintenance.UpdateMaintenaceOrder(Order(id, (Pump, 0, 5), (Valve, 1, 0)));
            Assert.Equal((25, 6, 105, 56), Quantities());

            maintenance.DeleteMaintenaceOrder(id);
            Assert.Equal((30, 12, 100, 50), Quantities());
        }

        [Fact]
        public void EditWithNoLinesGivesEveryQuantityBack()
        {
            var id = AddOrder();

            maintenance.UpdateMaintenaceOrder(Order(id));

            Assert.Empty(maintenance.GetMaintenaceOrderDetailsOREdit(id));
            Assert.Equal((30, 12, 100, 50), Quantities());
        }

        [Fact]
        public void WarehouseWithoutTheItemReceivesIt()
        {
            // With Store's valve row gone, the order creates it holding the 4 moved valves.
            // Deleting the order leaves that row at 0 rather than removing it.
            RemoveStock(Store, Valve);

            var id = AddOrder();
            Assert.Equal((13, 8, 117, 4), Quantities());

            Assert.True(maintenance.DeleteMaintenaceOrder(id));
            Assert.Equal((30, 12, 100, 0), Quantities());
        }

        [Fact]
        public void FailuresReachTheCaller()
        {
            var order = Order(null, (Pump, 1, 5));
            // A missing date makes the add throw InvalidOperationException, and no order is saved.
            order.MaintenaceDate = null;
            Assert.Throws<InvalidOperationException>(() => maintenance.AddMaintenaceOrder(order));
            Assert.Equal(0, maintenance.GetAllMaintenaceOrder(1, 10).Item2);

            // An unknown id throws and leaves all four counts as seeded.
            Assert.Throws<NullReferenceException>(() => maintenance.UpdateMaintenaceOrder(Order("999", (Pump, 1, 5))));
            Assert.Equal((30, 12, 100, 50), Quantities());
        }

        [Fact]
        public void OrderWithReceiptsIsNotDeleted()
        {
            var id = AddOrder();
            using (var db = new Stock_Entites())
            {
                // Two receipts point at the order, so delete reports false, and the order's two
                // lines and moved quantities stay.
                db.RecievedFromMaintance.Add(new RecievedFromMaintance { MaintenanceOrderId_FK = long.Parse(id) });
                db.RecievedFromMaintance.Add(new RecievedFromMaintance { MaintenanceOrderId_FK = long.Parse(id) });
                db.SaveChanges();
            }

            Assert.False(maintenance.DeleteMaintenaceOrder(id));
            Assert.Equal(2, maintenance.GetMaintenaceOrderDetailsOREdit(id).Count);
            Assert.Equal((13, 8, 117, 54), Quantities());
        }

        [Fact]
        public void FailedDeleteReturnsFalse()
        {
            var id = AddOrder();
            // Removing Store's valve row after the add makes delete report false, and the order
            // stays listed.
            RemoveStock(Store, Valve);

            Assert.False(maintenance.DeleteMaintenaceOrder(id));
            Assert.Equal(1, maintenance.GetAllMaintenaceOrder(1, 10).Item2);
        }

        [Fact]
        public void TargetsAreTheOtherActiveWarehouses()
        {
            // Targets leave out the source stock and the inactive Closed, so each active stock
            // gets the other one.
            Assert.Equal(new[] { "Store" }, Names(maintenance.StocksToObj(Workshop)));
            Assert.Equal(new[] { "Workshop" }, Names(maintenance.StocksToObj(Store)));
        }
    }
}
