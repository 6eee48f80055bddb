using Stock.DomainModel.Models;
using System;
using System.Linq;

namespace Stock.DataAccessLayer.Interfaces
{
    public interface ICategoryRespository
    {
        /// <summary>
        /// The int in the tuple is the total count beside one page of results, given a page
        /// number and a row count per page.
        /// </summary>
        Tuple<IQueryable<Object>, int> GetAllCategory(int pageNumber, int pageRowCount);
        ItemCategories AddCategory(ItemCategories Category);
        ItemCategories GetGategoryEdit(int CategoryId);
        ItemCategories UpdateCategory(ItemCategories Category);
        bool DeleteCategory(int CategoryId);
        /// <summary>
        /// Takes a search text plus a page size and page index, with the same tuple shape as the
        /// plain listing.
        /// </summary>
        Tuple<IQueryable<Object>, int> GetAllCategoryFilter(string q,int pageLimit,int page);
    }
}
