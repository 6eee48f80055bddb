/*
 * Exercises damage orders against the seeded store, where each line takes boxes times the item's
 * box size plus single units out of one stock. AddOrder takes 2 boxes and 5 pumps (2×12+5=29) and
 * 4 valves, then reads the new order's id back from the listing as a string. Update gives back the
 * old lines and takes the new ones, and delete gives everything back. Failing calls throw to the
 * caller without moving stock.
 */
using Stock.BusinessLayer.Classes;
using Stock.DomainModel.ViewModel;
using System;
using System.Linq;
using Xunit;

namespace Stock.Tests
{
    public class DamageOrderTests : OrderTest
    {
        private readonly DemageOrderBusiness damages = new DemageOrderBusiness();

        private AddDamageOrder.DamageDataList Order(string id, params (int stock, int item, int boxes, int units)[] lines)
        {
            return new AddDamageOrder.DamageDataList
            {
                DamageId = id,
                DamageOrderName = "Broken",
                DamageOrderDate = new DateTime(2026, 12, 1),
                DamageDatalist = lines.Select(l => new AddDamageOrder.DamageData { StockId_FK = l.stock, ItemsId_FK = l.item, DamageOrderQuantityBox = l.boxes, DamageOrderQuantityNumber = l.units }).ToList()
            };
        }

        private string AddOrder()
        {
            damages.AddDamageOrder(Order(null, (Store, Pump, 2, 5), (Store, Valve, 0, 4)));
            return Get(damages.GetAllDamageOrder(1, 10).Item1.Last(), "DamageOrderId").ToString();
        }

        [Fact]
        public void DamageOrdersAreAddedListedEditedAndDeleted()
        {
            // Closed, never marked active, and Workshop, of the maintenance type, are both left
            // out.
            Assert.Equal(new[] { "Store" }, Names(damages.StocksObj()));
            // The flag says whether the 29 asked for fit; the number is what the stock holds, 100.
            Assert.Equal(Tuple.Create(true, 100), damages.AvailableQuantity(Store, 29, Pump));

            var id = AddOrder();
            var page = damages.GetAllDamageOrder(1, 10);
            Assert.Equal(1, page.Item2);
            Assert.Equal("Broken", Get(page.Item1.Single(), "DamageOrderName"));
            var details = damages.GetDamageOrderDetailsOREdit(id).OrderBy(d => d.ItemsName).ToList();
            Assert.Equal(new[] { ("Pump", 29, "Store", Store), ("Valve", 4, "Store", Store) },
                details.Select(d => (d.ItemsName, d.DamageOrderQuantity, d.StockFromNameEn, d.StockIdFrom)));
            Assert.Equal(new DateTime(2026, 12, 1), details[0].DamageOrderDate);

            // The old lines return 29 pumps and 4 valves, then one box takes 12 pumps: 100−12=88,
            // and the valves are back at 50.
            damages.UpdateDamageOrder(Order(id, (Store, Pump, 1, 0)));
            Assert.Single(damages.GetDamageOrderDetailsOREdit(id));
            Assert.Equal((88, 50), (Quantity(Store, Pump), Quantity(Store, Valve)));

            Assert.True(damages.DeleteDamageOrder(id));
            Assert.Equal(0, damages.GetAllDamageOrder(1, 10).Item2);
            Assert.Equal((100, 50), (Quantity(Store, Pump), Quantity(Store, Valve)));
        }

        [Fact]
        public void QuantityIsBoxesTimesBoxSizePlusUnits()
        {
            AddOrder();

            Assert.Equal((100 - 29, 50 - 4), (Quantity(Store, Pump), Quantity(Store, Valve)));
        }

        [Fact]
        public void UpdateGivesOldQuantitiesBackAndTakesNewOnes()
        {
            var id = AddOrder();

            // Ten single pumps leave 90; two boxes of 6 valves leave 50−12=38.
            damages.UpdateDamageOrder(Order(id, (Store, Pump, 0, 10), (Store, Valve, 2, 0)));

            Assert.Equal((90, 38), (Quantity(Store, Pump), Quantity(Store, Valve)));
        }

        [Fact]
        public void EditWithNoLinesGivesEveryQuantityBack()
        {
            var id = AddOrder();

            damages.UpdateDamageOrder(Order(id));

            Assert.Empty(damages.GetDamageOrderDetailsOREdit(id));
            Assert.Equal((100, 50), (Quantity(Store, Pump), Quantity(Store, Valve)));
        }

        [Fact]
        public void FailuresReachTheCaller()
        {
            // Item 999 does not exist, so the exception surfaces and no order is left behind.
            Assert.Throws<NullReferenceException>(() => damages.AddDamageOrder(Order(null, (Store, 999, 1, 0))));
            Assert.Equal(0, damages.GetAllDamageOrder(1, 10).Item2);

            // An unknown order id throws, and no stock moves.
            Assert.Throws<NullReferenceException>(() => damages.UpdateDamageOrder(Order("999", (Store, Pump, 1, 0))));
            Assert.Equal(100, Quantity(Store, Pump));
        }

        [Fact]
        public void AvailabilityComparesWithWhatTheWarehouseHolds()
        {
            Assert.Equal(Tuple.Create(true, 100), damages.AvailableQuantity(Store, 100, Pump));
            Assert.Equal(Tuple.Create(false, 100), damages.AvailableQuantity(Store, 101, Pump));
            // Closed holds no pumps, so its count is 0 and even one pump is too many.
            Assert.Equal(Tuple.Create(false, 0), damages.AvailableQuantity(Closed, 1, Pump));
        }
    }
}
