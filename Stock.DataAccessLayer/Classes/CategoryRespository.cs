/*
 * Stores and reads item categories through one Stock_Entites context held per repository instance,
 * which every method shares. New categories get a sequential, zero-padded code worked out from the
 * last category added. Lists come back a page at a time as flat Categorydata rows typed as object,
 * paired with the total number of matching rows. The paging methods switch off proxy creation on
 * the shared context, and it stays off for any later call on the same instance.
 */
using Stock.DataAccessLayer.Interfaces;
using Stock.DomainModel.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Stock.DataAccessLayer.Classes
{
    public class CategoryRespository : ICategoryRespository
    {
        /// <summary>
        /// Entities loaded or added by one call stay tracked here, so a later Find for the same key
        /// can return that tracked object without a new query.
        /// </summary>
        Stock_Entites db = new Stock_Entites();

        /// <summary>
        /// Flat row shape for the paged lists; being private, callers see these rows only as
        /// object.
        /// </summary>
        private class Categorydata
        {
            public int CategoryId { get; set; }    
            public string CategoryNameAr { get; set; }
            public string CategoryNameEn { get; set; }        
            public string CategoryCode { get; set; }
        }
        /// <summary>
        /// The new code follows the category with the highest CategoryId, not the highest code. For
        /// example, a last code of "0042" parses to 42, and 43 is written as "0043". Only the two
        /// names are copied from the argument.
        /// </summary>
        public ItemCategories AddCategory(ItemCategories Category)
        {

            string  Code  = string.Empty;
            var data = db.ItemCategories.OrderByDescending(x => x.CategoryId).FirstOrDefault();
            if (data != null)
            {
                // int.Parse throws FormatException if the last stored code is not a plain integer.
                int Serial = int.Parse(data.CategoryCode) + 1;


                // Each bound picks the pad width, so 9999 becomes "9999" and 10000 becomes
                // "10000". A Serial of 100000000 or more matches no branch and leaves Code empty.
                if (Serial <= 9999)
                {
                    Code = String.Format("{0:0000}", Serial);  
                }
                else if (Serial <= 99999)
                {
                    Code = String.Format("{0:00000}", Serial);
                }
                else if (Serial <= 999999)
                {
                    Code = String.Format("{0:000000}", Serial);
                }
                else if (Serial <= 9999999)
                {
                    Code = String.Format("{0:0000000}", Serial);
                }
                else if (Serial <= 99999999)
                {
                    Code = String.Format("{0:00000000}", Serial);
                }

            }
            else
            {
                // An empty table starts the sequence at "0001".
                Code = "0001";
            }
            var CategoryItem = new ItemCategories();
            CategoryItem.CategoryNameAr= Category.CategoryNameAr;
            CategoryItem.CategoryNameEn = Category.CategoryNameEn;   
            CategoryItem.CategoryCode = Code;
            db.ItemCategories.Add(CategoryItem);
            db.SaveChanges();

            return CategoryItem;

        }

        /// <summary>
        /// Returns false when no category has this id, and true only when SaveChanges reports at
        /// least one affected row.
        /// </summary>
        public bool DeleteCategory(int CategoryId)
        {
            bool Result = false;

            ItemCategories Category = db.ItemCategories.Find(CategoryId);
            if (Category == null)
            {
                return Result;
            }
            db.ItemCategories.Remove(Category);
            if (db.SaveChanges() > 0)
            {
                Result = true;
            }
            return Result;
        }

        /// <summary>
        /// pageNumber counts from 1. Page 3 with 10 rows per page skips 20 rows and takes 10. The
        /// total count is projected into each row, so one query brings back the page and the count
        /// together.
        /// </summary>
        public Tuple<IQueryable<object>, int> GetAllCategory(int pageNumber, int pageRowCount)
        {
            // This setting stays on the shared context, so it also applies to later queries made
            // through this repository.
            db.Configuration.ProxyCreationEnabled = false;

            var AllItemCategories = db.ItemCategories;

            var data = (from Cat in AllItemCategories.OrderBy(x => x.CategoryId)
                        select new Categorydata
                        {
                            CategoryId=Cat.CategoryId,
                            CategoryNameAr = Cat.CategoryNameAr,
                            CategoryNameEn = Cat.CategoryNameEn,
                            CategoryCode = Cat.CategoryCode,

                        }).Skip(pageRowCount * (pageNumber - 1)).Take(pageRowCount).Select(
                     I => new
                     {
                         Items = I,
                         TotalCount = AllItemCategories.Count()
                     }
                 ).ToArray();

            // The array is already in memory, so this queryable runs in memory and issues no
            // further database query.
            IQueryable<Categorydata>dataRespons = data.Select(I => I.Items).AsQueryable();
            // The total is carried on every row of the page and read from the first; an empty
            // page (page past the end, or no rows) counts the categories on its own.
            int TotalRows = data.FirstOrDefault()?.TotalCount ?? AllItemCategories.Count();

            return Tuple.Create<IQueryable<object>, int>(dataRespons, TotalRows );
        }



        /// <summary>
        /// Find returns null when no category has this id.
        /// </summary>
        public ItemCategories GetGategoryEdit(int CategoryId)
        {

            return db.ItemCategories.Find(CategoryId);

        }

        /// <summary>
        /// Expects an existing CategoryId; otherwise Find returns null and the next line throws.
        /// The code is never changed on update.
        /// </summary>
        public ItemCategories UpdateCategory (ItemCategories Category)
        {
            var EditCategory = db.ItemCategories.Find(Category.CategoryId);
            EditCategory.CategoryNameAr = Category.CategoryNameAr;
            EditCategory.CategoryNameEn = Category.CategoryNameEn;

            db.SaveChanges();
            return EditCategory;
        }

        /// <summary>
        /// Note the argument order: page size comes before the page number here, the reverse of
        /// GetAllCategory. A null SearchText lists all categories, and an empty string matches
        /// every name through Contains.
        /// </summary>
        public Tuple<IQueryable<object>, int> GetAllCategoryFilter(string SearchText, int pageLimit, int page)
        {
            db.Configuration.ProxyCreationEnabled = false;
            var AllItemCategories = db.ItemCategories;

            IQueryable<object> dataRespons;
            int TotalRows = 0;

            if (SearchText != null)
            {
                // Several Arabic letter variants in the stored name are folded into one form each
                // before matching. SearchText itself is not folded, so a match needs the text
                // already in the folded form.
                var allData = AllItemCategories.OrderBy(x => x.CategoryId).Where(a => a.CategoryNameAr.Replace("أ", "ا").Replace("إ", "ا").Replace("آ", "ا").Replace("ي", "ى").Replace("ة", "ه").Contains(SearchText));


                var data = (from Cat in allData
                      select new Categorydata
                      {
                          // CategoryCode is not projected here, so rows from either branch of this
                          // method carry a null code.
                          CategoryId = Cat.CategoryId,
                          CategoryNameAr = Cat.CategoryNameAr,
                          CategoryNameEn = Cat.CategoryNameEn,

                      }).Skip(pageLimit * (page - 1)).Take(pageLimit).Select(
               I => new
               {
                   Items = I,
                   TotalCount = allData.Count()
               }
           ).ToArray();

                 dataRespons = data.Select(I => I.Items).AsQueryable();
                 // When the page is empty, the count is taken again from the filtered query.
                 TotalRows = data.FirstOrDefault()?.TotalCount ?? allData.Count();
            }

            else
            {
                // With no search text every category matches.
                var allData = AllItemCategories.OrderBy(x => x.CategoryId);


                var data = (from Cat in allData
                            select new Categorydata
                            {
                                CategoryId = Cat.CategoryId,
                                CategoryNameAr = Cat.CategoryNameAr,
                                CategoryNameEn = Cat.CategoryNameEn,

                            }).Skip(pageLimit * (page - 1)).Take(pageLimit).Select(
                    I => new
                    {
                        Items = I,
                        TotalCount = allData.Count()
                    }
                ).ToArray();

                 dataRespons = data.Select(I => I.Items).AsQueryable();
                 TotalRows = data.FirstOrDefault()?.TotalCount ?? allData.Count();
            }


            // In both branches, the total is the count of all matching rows, not just the rows on
            // this page.
            return Tuple.Create(dataRespons, TotalRows);
        }




    }


}
