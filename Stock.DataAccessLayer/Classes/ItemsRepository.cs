/*
 * Manages the item catalogue through one Entity Framework context held by the repository instance.
 * It creates items with generated codes, updates and deletes them, and returns paged or
 * single-item projections. AddItem builds each new code from the category's code plus a numeric
 * suffix that continues from the category's latest item. Both paging methods follow the same
 * pattern: order by ItemsId, project to ItemData, skip and take one page, and attach the total row
 * count to each row of that same query.
 */
using Stock.DataAccessLayer.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Stock.DomainModel.Models;
using System.Data.Entity;
using Stock.DomainModel.ViewModel;

namespace Stock.DataAccessLayer.Classes
{
    public class ItemsRepository : IItemsRepository
    {
        /// <summary>
        /// Every method of an instance uses this one context, so entities loaded by one call stay
        /// tracked for later calls.
        /// </summary>
        private Stock_Entites db = new Stock_Entites();
        public Items AddItem(Items Item)
        {
            string ItemNumber = string.Empty;
            // If no category has this id, FirstOrDefault yields null and reading CategoryCode
            // throws before anything is saved.
            var categoryCode = db.ItemCategories.FirstOrDefault(a => a.CategoryId == Item.CategoryId_FK).CategoryCode;
            // The latest item is taken by highest ItemsId within the category, not by highest
            // code, so the next number follows the most recently inserted item. An item moved in
            // from another category keeps its old code and is passed over.
            var lastItemCode = db.Items.OrderByDescending(a => a.ItemsId).FirstOrDefault(a=>a.CategoryId_FK==Item.CategoryId_FK && a.ItemsCode.StartsWith(categoryCode));
            if (lastItemCode != null)
            {
                // The numeric suffix is whatever follows the category code, and must be only
                // digits, or int.Parse throws. Example: category "AB", last code "AB0041" gives
                // 41 + 1 = 42.
                var LasNum = int.Parse(lastItemCode.ItemsCode.Substring(categoryCode.Length))+1;

                // Pads to at least four digits and widens as the number grows, e.g. 42 becomes
                // "0042" and 12345 becomes "12345". A value of 100000000 or more matches no branch
                // and leaves the suffix empty.
                if (LasNum <= 9999)
                {
                    ItemNumber = String.Format("{0:0000}", LasNum);
                }
                else if (LasNum <= 99999)
                {
                    ItemNumber = String.Format("{0:00000}", LasNum);
                }
                else if (LasNum <= 999999)
                {
                    ItemNumber = String.Format("{0:000000}", LasNum);
                }
                else if (LasNum <= 9999999)
                {
                    ItemNumber = String.Format("{0:0000000}", LasNum);
                }
                else if (LasNum <= 99999999)
                {
                    ItemNumber = String.Format("{0:00000000}", LasNum);
                }

            }
            else
            {
                // The first item of a category, or one whose earlier items have no matching
                // prefix, gets suffix "0001", giving for example "AB0001".
                ItemNumber = "0001";
            }

            // Only these fields are copied from the input. Any code or id on the input is ignored,
            // and ItemsCode always comes from the category code and the computed suffix.
            Items newItem = new Items();
            newItem.ItemsName = Item.ItemsName;
            newItem.ItemsCode = categoryCode + ItemNumber;
            newItem.ItemBoxQuantity = Item.ItemBoxQuantity;
            newItem.ItemNote = Item.ItemNote;
            newItem.CategoryId_FK = Item.CategoryId_FK;
            newItem.ItemSpecification = Item.ItemSpecification;

            db.Items.Add(newItem);

            db.SaveChanges();

            // The returned entity is the instance just added to the context, as it stands after
            // SaveChanges.
            return newItem;
        }

        public bool DeleteItem(int ItemId)
        {
            bool Delete = false;
            Items deletedItem = db.Items.Find(ItemId);


            // Items referenced by stock entries, and ids that no item has, are never removed; the
            // method then returns false without touching the database.
            bool checkChild = db.StockItems.Any(o => o.ItemsId_FK == ItemId);
            if (checkChild == false && deletedItem != null)
            {
                db.Items.Remove(deletedItem);
                // True is returned only if SaveChanges reports at least one affected row.
                if (db.SaveChanges() > 0)
                {
                    Delete  = true;
                }
            }


            return Delete;


        }

        /// <summary>
        /// pageNumber counts from 1. For example, page 3 with 20 rows per page skips 40 rows and
        /// takes 20.
        /// </summary>
        public Tuple<IQueryable<object>, int> GetAllItems(int pageNumber, int pageRowCount)
        {



            // This turns proxy creation off on the shared context, so it also stays off for any
            // later call on this repository instance.
            db.Configuration.ProxyCreationEnabled = false;

            var AllItems = db.Items;
            var all = AllItems.OrderBy(x => x.ItemsId);
            // TotalCount is computed inside the page query, so the page and the count come back in
            // one round trip. Every row carries the same total.
            var items = all.Select(x => new ItemData()
            {
                CategoryId_FK = x.CategoryId_FK,
                ItemCode = x.ItemsCode,
                ItemId = x.ItemsId,
                ItemName = x.ItemsName,
                ItemSpecification = x.ItemSpecification,
                ItemBoxQuantity = x.ItemBoxQuantity,
                ItemNote = x.ItemNote,
                CategoryNameAr = x.ItemCategories.CategoryNameAr,
                CategoryNameEn = x.ItemCategories.CategoryNameEn
            }).Skip(pageRowCount * (pageNumber - 1)).Take(pageRowCount).Select(I => new
            {   
            Items = I,
            TotalCount = AllItems.Count()
            }).ToArray();


            var lstofitem = items.Select(I => I.Items).AsQueryable();
            // An empty page, such as a pageNumber past the end, has no row to read the total from,
            // so a separate count query runs instead.
            var totalCount = items.FirstOrDefault()?.TotalCount ?? AllItems.Count();
            return Tuple.Create<IQueryable<object>, int>(lstofitem, totalCount);
        }


        public object GetItemEdit(int ItemId)
        {

            // This returns an unexecuted query of anonymous objects, so the database is read only
            // when the caller enumerates it. An unknown id gives an empty sequence, not null.
            var itemEdit = db.Items.Where(a => a.ItemsId == ItemId).Select(Item => new { CategoryId_FK = Item.CategoryId_FK, CategoryNameAr = Item.ItemCategories.CategoryNameAr, CategoryNameEn = Item.ItemCategories.CategoryNameEn, ItemCode= Item.ItemsCode, ItemId=Item.ItemsId, ItemName=Item.ItemsName, ItemSpecification= Item.ItemSpecification, ItemBoxQuantity=Item.ItemBoxQuantity, ItemNote= Item.ItemNote});


            return itemEdit;
        }

        public Items UpdateItem(Items Item)
        {
            // Find returns null for an unknown id, and the assignment that follows then throws.
            var item = db.Items.Find(Item.ItemsId);
            item.ItemsName = Item.ItemsName;
            item.ItemBoxQuantity = Item.ItemBoxQuantity;
            // ItemsCode is not rewritten, so an item moved to another category keeps the code from
            // its old category.
            item.CategoryId_FK = Item.CategoryId_FK;
            item.ItemNote = Item.ItemNote;
            item.ItemSpecification = Item.ItemSpecification;

            db.SaveChanges();

            return item;
        }

        public Tuple<IQueryable<object>, int> FilterWithCat(int pageNumber, int pageRowCount, int CatId)
        {


            db.Configuration.ProxyCreationEnabled = false;
            var AllItems = db.Items;
            // Works like GetAllItems but is limited to one category. The page, the embedded total
            // and the fallback count all filter on CategoryId_FK equal to CatId.
            var all = AllItems.OrderBy(x => x.ItemsId).Where(a=>a.CategoryId_FK==CatId);
            var Itemsresult = all.Select(x => new ItemData()
            {
                CategoryId_FK = x.CategoryId_FK,
                ItemCode = x.ItemsCode,
                ItemId = x.ItemsId,
                ItemName = x.ItemsName,
                ItemSpecification = x.ItemSpecification,
                ItemBoxQuantity = x.ItemBoxQuantity,
                ItemNote = x.ItemNote,
                CategoryNameAr = x.ItemCategories.CategoryNameAr,
                CategoryNameEn = x.ItemCategories.CategoryNameEn
            }).Skip(pageRowCount * (pageNumber - 1)).Take(pageRowCount).Select(I => new
            {
                Items = I,
                TotalCount = AllItems.Count(a => a.CategoryId_FK == CatId)
            }).ToArray();

            var lstofitem = Itemsresult.Select(I => I.Items).AsQueryable();
            // As in GetAllItems, an empty page falls back to its own filtered count query.
            var totalCount = Itemsresult.FirstOrDefault()?.TotalCount ?? AllItems.Count(a => a.CategoryId_FK == CatId);
            return Tuple.Create<IQueryable<object>, int>(lstofitem, totalCount);
        }
    }
}
