/*
 * Tests the stock business classes on stocks, stock types and places against the database. The
 * constructor saves two stock types, Main then Branch, and keeps Main's key. Add puts that key on
 * each new stock, together with code 7 and place 3. One test covers adding, listing, updating and
 * deleting a stock and finds that an update changes only the two names. Another links a stock to
 * each kind of record that blocks deletion and expects the matching refusal message. The last
 * writes places with raw SQL and reads them back by parent.
 */
using Stock.BusinessLayer.Classes;
using Stock.DataAccessLayer;
using Stock.DomainModel.Models;
using System;
using System.Linq;
using Xunit;

namespace Stock.Tests
{
    public class StockTests : DatabaseTest
    {
        private readonly StockBusiness stocks = new StockBusiness();
        private readonly int mainType;

        public StockTests()
        {
            using (var db = new Stock_Entites())
            {
                var type = db.StockTypes.Add(new StockTypes { StockTypesNameAr = "رئيسي", StockTypesNameEn = "Main" });
                db.StockTypes.Add(new StockTypes { StockTypesNameAr = "فرعي", StockTypesNameEn = "Branch" });
                db.SaveChanges();
                mainType = type.StockTypesId;
            }
        }

        private Stocks Add(string name)
        {
            return stocks.AddStock(new Stocks { StockCode = 7, StockNameAr = name, StockNameEn = name, StockTypeId_FK = mainType, PlaceId_FK = 3 });
        }

        [Fact]
        public void StockTypesAreListed()
        {
            // Types come back in the order the constructor saved them.
            Assert.Equal(new[] { "Main", "Branch" }, new StockTypesBusiness().GetAllStockType().Select(t => t.StockTypesNameEn).ToArray());
        }

        [Fact]
        public void StocksAreAddedListedEditedAndDeleted()
        {
            var added = stocks.AddStock(new Stocks { StockCode = 7, StockNameAr = "مخزن", StockNameEn = "Store", StockTypeId_FK = mainType, PlaceId_FK = 3, StockIsActive = false });
            Assert.Equal("Store", stocks.GetAllStocks().Single().StockNameEn);

            // The update passes new names, code 9, place 5 and no type. The assertion below shows
            // that only the names change, and that StockIsActive reads true although the stock was
            // added with false.
            stocks.UpdateStock(new Stocks { StockId = added.StockId, StockNameAr = "مستودع", StockNameEn = "Depot", StockCode = 9, PlaceId_FK = 5 });
            var stock = stocks.GetStockById(added.StockId);
            Assert.Equal(("Depot", "مستودع", 7, mainType, 3, true),
                (stock.StockNameEn, stock.StockNameAr, stock.StockCode, stock.StockTypeId_FK, stock.PlaceId_FK, stock.StockIsActive));

            // A stock with nothing referring to it is removed, and the result pairs true with the
            // success message.
            Assert.Equal(Tuple.Create(true, "تم المسح بنجاح"), stocks.DeleteStock(added.StockId));
            Assert.Empty(stocks.GetAllStocks());
        }

        [Fact]
        public void StockInUseIsNotDeletedAndTheFirstReasonIsGiven()
        {
            var other = Add("Other");
            // Each case adds one kind of row that refers to a stock and pairs it with the refusal
            // message DeleteStock should return for that kind. The maintenance and receipt rows
            // also need a second stock, other, as their destination.
            var cases = new (Action<Stock_Entites, Stocks, Items> use, string reason)[]
            {
                ((db, s, i) => db.SupplyOrderItems.Add(new SupplyOrderItems { SupplyOrder = new SupplyOrder(), Stocks = s, Items = i }),
                    "لا يمكن مسحه هذا المخزن يوجد فى سند التوريد يجب مسحهم أولا"),
                ((db, s, i) => db.MaintenanceOrderItems.Add(new MaintenanceOrderItems { MaintenanceOrder = new MaintenanceOrder(), MainStockFrom = s, StockId_To_FK = other.StockId, Items = i }),
                    "لا يمكن مسحه هذا المخزن يوجد فى مخزن الصيانة يجب مسحهم أولا"),
                ((db, s, i) => db.RecievedFromMaintanceItems.Add(new RecievedFromMaintanceItems { RecievedFromMaintance = new RecievedFromMaintance { MaintenanceOrder = new MaintenanceOrder() }, RecievedStockFrom = s, RecievedMaintanceStockId_To_FK = other.StockId, Items = i }),
                    "لا يمكن مسحه هذا المخزن يوجد به مرتجعات يجب مسحهم أولا"),
                ((db, s, i) => db.StockEmployees.Add(new StockEmployees { Stocks = s }),
                    "لا يمكن مسحه هذا المخزن يوجد به موظفين يجب مسحهم أولا"),
                ((db, s, i) => db.TransformPermission.Add(new TransformPermission { Stocks = s }),
                    "لا يمكن مسحه هذا المخزن يوجد به أذن تحويل يجب مسحهم أولا"),
            };
            foreach (var (use, reason) in cases)
            {
                // Each case gets a fresh stock named after its message, so each stock is referred
                // to by exactly one kind of row and the message returned must belong to that kind.
                var stock = Add(reason);
                using (var db = new Stock_Entites())
                {
                    // The stock was saved by another context. Attaching it marks it unchanged, so
                    // saving the new rows links them to the existing stock instead of inserting it
                    // again.
                    db.Stocks.Attach(stock);
                    var item = new Items { ItemsCode = "1", ItemCategories = new ItemCategories { CategoryCode = "1", CategoryNameAr = "ا", CategoryNameEn = "a" } };
                    use(db, stock, item);
                    db.SaveChanges();
                }

                Assert.Equal(Tuple.Create(false, reason), stocks.DeleteStock(stock.StockId));
                // A new business instance can still read the refused stock back.
                Assert.NotNull(new StockBusiness().GetStockById(stock.StockId));
            }
        }

        [Fact]
        public void PlacesFloorsAndOfficesFollowTheirParents()
        {
            using (var db = new Stock_Entites())
            {
                // The parent values 1 and 3 assume these rows receive keys 1 to 4 in this order,
                // as the expected office key 4 confirms.
                foreach (var (name, parent, room) in new (string, int?, int?)[] { ("Building A", null, null), ("Building B", null, null), ("Floor 1", 1, null), ("Office 101", 3, 101) })
                {
                    // Casting to object lets a null become DBNull.Value, which ADO.NET uses for a
                    // SQL NULL parameter.
                    db.Database.ExecuteSqlCommand("insert into [WareHouse].[Places] ([PlaceName], [ParentPlaceId], [RoomId]) values (@p0, @p1, @p2)",
                        name, (object)parent ?? DBNull.Value, (object)room ?? DBNull.Value);
                }
            }

            // Only the two places without a parent are listed as top-level places.
            Assert.Equal(new[] { "Building A", "Building B" }, stocks.GetAllPlaces().Select(p => p.PlaceName).ToArray());
            Assert.Equal("Floor 1", stocks.GetFloorInPlace(1).Single().PlaceName);
            // Office 101 is found under Floor 1, whose key is 3, and keeps its room number.
            var office = stocks.GetOfficeInFloor(3).Single();
            Assert.Equal((4, "Office 101", (int?)101), (office.PlaceId, office.PlaceName, office.RoomId));
        }
    }
}
