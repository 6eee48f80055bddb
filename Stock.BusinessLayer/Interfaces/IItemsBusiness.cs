/*
 * Item contract: paged reads with totals, plain and by category, plus add, edit lookup, update and
 * delete.
 */
using Stock.DomainModel.Models;
using System;
using System.Linq;

namespace Stock.BusinessLayer.Interfaces
{
    public interface IItemsBusiness
    {
        Tuple<IQueryable<object>, int> GetAllItems(int pageNumber, int pageRowCount);

        Items AddItem(Items Item);

        object GetItemEdit(int ItemId);

        Items UpdateItem(Items Item);

        bool DeleteItem(int ItemId);

        Tuple<IQueryable<object>, int> FilterWithCat(int pageNumber, int pageRowCount,int CatId);
    }
}
