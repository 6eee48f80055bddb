/*
 * Checks the category business layer on a fresh database for each test. Codes are four digits that
 * count on from the code of the row with the highest id, and updates keep the stored code. The
 * Arabic filter ignores alif and final-letter forms in stored names, and every page reports the
 * total over all pages. Rows come back as objects, so they are read through Get by property name.
 */
using Stock.BusinessLayer.Classes;
using Stock.DataAccessLayer;
using Stock.DomainModel.Models;
using System.Linq;
using Xunit;

namespace Stock.Tests
{
    public class CategoryTests : DatabaseTest
    {
        private readonly CategoryBusiness categories = new CategoryBusiness();

        [Fact]
        public void CategoriesAreAddedListedEditedAndDeleted()
        {
            var devices = categories.AddCategory(new ItemCategories { CategoryNameAr = "أجهزة", CategoryNameEn = "Devices" });
            var tyres = categories.AddCategory(new ItemCategories { CategoryNameAr = "إطارات", CategoryNameEn = "Tyres" });
            // On an empty table the first code is 0001 and the next is 0002.
            Assert.Equal(new[] { "0001", "0002" }, new[] { devices.CategoryCode, tyres.CategoryCode });

            Assert.Equal("Tyres", categories.GetGategoryEdit(tyres.CategoryId).CategoryNameEn);
            // The code 9999 passed in is not stored; the result keeps 0001.
            var updated = categories.UpdateCategory(new ItemCategories { CategoryId = devices.CategoryId, CategoryNameAr = "آلات", CategoryNameEn = "Machines", CategoryCode = "9999" });
            Assert.Equal(("Machines", "0001"), (updated.CategoryNameEn, updated.CategoryCode));
            Assert.True(categories.DeleteCategory(tyres.CategoryId));

            var page = categories.GetAllCategory(1, 10);
            Assert.Equal(1, page.Item2);
            Assert.Equal("Machines", Get(page.Item1.Single(), "CategoryNameEn"));
        }

        [Fact]
        public void NextCodeFollowsTheCodeOfTheHighestId()
        {
            Assert.Equal("0001", categories.AddCategory(new ItemCategories { CategoryNameAr = "أ", CategoryNameEn = "A" }).CategoryCode);
            using (var db = new Stock_Entites())
            {
                // Added straight through the context, so the business layer does not choose this
                // code. The next code, 0042, follows from it rather than from a row count, which
                // would give 0003.
                db.ItemCategories.Add(new ItemCategories { CategoryCode = "0041", CategoryNameAr = "ب", CategoryNameEn = "B" });
                db.SaveChanges();
            }

            Assert.Equal("0042", categories.AddCategory(new ItemCategories { CategoryNameAr = "ج", CategoryNameEn = "C" }).CategoryCode);
        }

        [Fact]
        public void FilterFoldsAlifFormsInTheStoredNameAndTotalsTheMatches()
        {
            foreach (var name in new[] { "أجهزة", "إطارات", "آلات", "كتب" })
            {
                categories.AddCategory(new ItemCategories { CategoryNameAr = name, CategoryNameEn = "x" });
            }

            // Each search spells the word with a plain alif, and the first also uses ه for ة, yet
            // each one matches the stored spelling.
            foreach (var (search, stored) in new[] { ("اجهزه", "أجهزة"), ("اطارات", "إطارات"), ("الات", "آلات") })
            {
                Assert.Equal(stored, Get(categories.GetAllCategoryFilter(search, 10, 1).Item1.Single(), "CategoryNameAr"));
            }
            // ات occurs only in إطارات and آلات, so even with a page of one row the total is 2.
            Assert.Equal(2, categories.GetAllCategoryFilter("ات", 1, 1).Item2);
            // A null search applies no filter and returns all four rows.
            var all = categories.GetAllCategoryFilter(null, 10, 1);
            Assert.Equal((4, 4), (all.Item2, all.Item1.Count()));
        }

        [Fact]
        public void PageComesWithTheTotal()
        {
            foreach (var name in new[] { "A", "B", "C" })
            {
                categories.AddCategory(new ItemCategories { CategoryNameAr = name, CategoryNameEn = name });
            }

            // Three rows in pages of two leave only C on page 2.
            var page = categories.GetAllCategory(2, 2);

            Assert.Equal(3, page.Item2);
            Assert.Equal("C", Get(page.Item1.Single(), "CategoryNameEn"));
        }
    }
}
