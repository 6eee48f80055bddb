using Stock.DomainModel.Models;
using System;
using System.Linq;

namespace Stock.DataAccessLayer.Interfaces
{
    /// <summary>
    /// Listings return untyped objects with the total count beside the page.
    /// </summary>
    public interface IItemsRepository
    {
        Tuple<IQueryable<Object>, int> GetAllItems(int pageNumber, int pageRowCount);
        Items AddItem(Items Item);
        Object GetItemEdit(int ItemsId);
        Items UpdateItem(Items Item);
        bool DeleteItem(int ItemId);
        /// <summary>
        /// Same paging as GetAllItems, narrowed to one category.
        /// </summary>
        Tuple<IQueryable<Object>, int> FilterWithCat(int pageNumber, int pageRowCount, int CatId);
    }
}
