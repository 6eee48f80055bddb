/*
 * Checks items on a fresh database. An item's code is its category's four-digit code followed by a
 * four-digit number that runs within that category, and AddItem replaces any code it is given.
 * Listings join the category names, and editing can move an item to another category without
 * recoding it. An item held by a stock is not deleted, and the category filter totals only that
 * category's items.
 */
using Stock.BusinessLayer.Classes;
using Stock.DataAccessLayer;
using Stock.DomainModel.Models;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Stock.Tests
{
    public class ItemsTests : DatabaseTest
    {
        private readonly ItemsBusiness items = new ItemsBusiness();
        private readonly CategoryBusiness categories = new CategoryBusiness();

        /// <summary>
        /// Every test item holds 12 a box; AddItem overwrites the code ignored.
        /// </summary>
        private Items Add(int categoryId, string name)
        {
            return items.AddItem(new Items { CategoryId_FK = categoryId, ItemsName = name, ItemBoxQuantity = 12, ItemsCode = "ignored" });
        }

        [Fact]
        public void ItemsAreAddedListedEditedAndDeleted()
        {
            var tools = categories.AddCategory(new ItemCategories { CategoryNameAr = "عدد", CategoryNameEn = "Tools" });
            var parts = categories.AddCategory(new ItemCategories { CategoryNameAr = "قطع", CategoryNameEn = "Parts" });
            var hammer = Add(tools.CategoryId, "Hammer");
            var saw = Add(tools.CategoryId, "Saw");
            // Tools is category 0001, so its items are 00010001 and 00010002.
            Assert.Equal(new[] { "00010001", "00010002" }, new[] { hammer.ItemsCode, saw.ItemsCode });

            var page = items.GetAllItems(1, 10);
            Assert.Equal(2, page.Item2);
            Assert.Equal(new object[] { "Tools", "عدد" }, new[] { Get(page.Item1.First(), "CategoryNameEn"), Get(page.Item1.First(), "CategoryNameAr") });

            items.UpdateItem(new Items { ItemsId = saw.ItemsId, CategoryId_FK = parts.CategoryId, ItemsName = "Blade", ItemBoxQuantity = 6, ItemNote = "n", ItemSpecification = "s" });
            var edit = ((IEnumerable<object>)items.GetItemEdit(saw.ItemsId)).Single();
            // Saw, now in Parts, keeps the code 00010002 it got in Tools.
            Assert.Equal(new object[] { "Blade", 6, "n", "s", "Parts", "00010002" },
                new[] { "ItemName", "ItemBoxQuantity", "ItemNote", "ItemSpecification", "CategoryNameEn", "ItemCode" }.Select(p => Get(edit, p)));

            Assert.True(items.DeleteItem(hammer.ItemsId));
            Assert.Equal("Blade", Get(items.GetAllItems(1, 10).Item1.Single(), "ItemName"));
        }

        [Fact]
        public void NumbersRunWithinEachCategory()
        {
            var tools = categories.AddCategory(new ItemCategories { CategoryNameAr = "عدد", CategoryNameEn = "Tools" });
            var parts = categories.AddCategory(new ItemCategories { CategoryNameAr = "قطع", CategoryNameEn = "Parts" });
            Add(tools.CategoryId, "Hammer");

            // Parts starts its own count at 00020001 even though Tools already has an item.
            Assert.Equal("00020001", Add(parts.CategoryId, "Bolt").ItemsCode);
            var saw = Add(tools.CategoryId, "Saw");
            Assert.Equal("00010002", saw.ItemsCode);

            // Saw keeps its Tools code after the move, and the next Parts item is 00020002,
            // following Bolt rather than counting Saw.
            items.UpdateItem(new Items { ItemsId = saw.ItemsId, CategoryId_FK = parts.CategoryId, ItemsName = "Saw", ItemBoxQuantity = 12 });
            Assert.Equal("00020002", Add(parts.CategoryId, "Nut").ItemsCode);
        }

        [Fact]
        public void ItemThatAStockHoldsIsNotDeleted()
        {
            var tools = categories.AddCategory(new ItemCategories { CategoryNameAr = "عدد", CategoryNameEn = "Tools" });
            var hammer = Add(tools.CategoryId, "Hammer");
            using (var db = new Stock_Entites())
            {
                var type = db.StockTypes.Add(new StockTypes { StockTypesNameAr = "رئيسي", StockTypesNameEn = "Main" });
                var stock = db.Stocks.Add(new Stocks { StockNameAr = "مخزن", StockNameEn = "Store", StockTypes = type });
                // The item is linked only to this stock row, which holds 3 units.
                db.StockItems.Add(new StockItems { ItemsId_FK = hammer.ItemsId, Stocks = stock, StockItemsQuantity = 3 });
                db.SaveChanges();
            }

            // Delete reports false, and the item stays listed.
            Assert.False(items.DeleteItem(hammer.ItemsId));
            Assert.Equal(1, items.GetAllItems(1, 10).Item2);
        }

        [Fact]
        public void CategoryFilterCountsOnlyThatCategory()
        {
            var tools = categories.AddCategory(new ItemCategories { CategoryNameAr = "عدد", CategoryNameEn = "Tools" });
            var parts = categories.AddCategory(new ItemCategories { CategoryNameAr = "قطع", CategoryNameEn = "Parts" });
            Add(tools.CategoryId, "Hammer");
            Add(parts.CategoryId, "Bolt");
            Add(parts.CategoryId, "Nut");

            // Parts has two items, so the total is 2 while the one-row page holds Bolt.
            var page = items.FilterWithCat(1, 1, parts.CategoryId);

            Assert.Equal(2, page.Item2);
            Assert.Equal("Bolt", Get(page.Item1.Single(), "ItemName"));
        }
    }
}
