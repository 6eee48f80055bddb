using Stock.DomainModel.Models;
using System;
using System.Linq;

namespace Stock.BusinessLayer.Interfaces
{
    /// <summary>
    /// Category contract; paged reads return rows paired with the total count.
    /// </summary>
    public interface ICategoryBusiness
    {
        Tuple<IQueryable<object>, int> GetAllCategory(int pageNumber, int pageRowCount);

        ItemCategories AddCategory(ItemCategories Category);

        ItemCategories GetGategoryEdit(int CategoryId);

        ItemCategories UpdateCategory(ItemCategories Category);

        bool DeleteCategory(int CategoryId);

        /// <summary>
        /// Filter arguments put the text first, then page size, then page number.
        /// </summary>
        Tuple<IQueryable<object>, int> GetAllCategoryFilter(string q, int pageLimit,int page);
    }
}
