/*
 * Category operations for the business layer, each passed straight to a category repository that
 * the object creates for itself. Paged reads hand back the repository's tuple as is, so paging is
 * done there and callers receive rows plus a total count.
 */
using Stock.BusinessLayer.Interfaces;
using Stock.DataAccessLayer.Classes;
using Stock.DataAccessLayer.Interfaces;
using Stock.DomainModel.Models;
using System;
using System.Linq;

namespace Stock.BusinessLayer.Classes
{
    public class CategoryBusiness : ICategoryBusiness
    {
        /// <summary>
        /// Created once per business object, so no repository instance is shared between business
        /// instances.
        /// </summary>
        ICategoryRespository CategoryRes = new CategoryRespository();
        public ItemCategories AddCategory(ItemCategories Category)
        {
            return CategoryRes.AddCategory(Category);
        }

        public bool DeleteCategory(int CategoryId)
        {
            return CategoryRes.DeleteCategory(CategoryId);
        }

        /// <summary>
        /// The tuple pairs the rows of one page with the total count used for paging.
        /// </summary>
        public Tuple<IQueryable<object>, int> GetAllCategory(int pageNumber, int pageRowCount)
        {
            return CategoryRes.GetAllCategory(pageNumber, pageRowCount);
        }

        public ItemCategories GetGategoryEdit(int CategoryId)
        {
            return CategoryRes.GetGategoryEdit(CategoryId);
        }

        public ItemCategories UpdateCategory(ItemCategories Category)
        {
            return CategoryRes.UpdateCategory(Category);
        }
        /// <summary>
        /// Arguments reach the repository in the same order: query text first, then page size, then
        /// page number.
        /// </summary>
        public Tuple<IQueryable<object>, int> GetAllCategoryFilter(string q, int pageLimit, int page)
        {
            return CategoryRes.GetAllCategoryFilter(q, pageLimit, page);

        }
    }
}
