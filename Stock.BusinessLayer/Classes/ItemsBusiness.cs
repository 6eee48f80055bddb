/*
 * Item operations delegated one to one to an items repository created with each business object.
 * Paged reads return the repository's rows paired with a total count.
 */
using Stock.BusinessLayer.Interfaces;
using Stock.DataAccessLayer.Classes;
using Stock.DataAccessLayer.Interfaces;
using Stock.DomainModel.Models;
using System;
using System.Linq;

namespace Stock.BusinessLayer.Classes
{
    public class ItemsBusiness : IItemsBusiness
    {
        IItemsRepository ItemsRepository = new ItemsRepository();

        public Items AddItem(Items Item)
        {
            return ItemsRepository.AddItem(Item);
        }

        public bool DeleteItem(int ItemId)
        {
            return ItemsRepository.DeleteItem(ItemId);
        }

        public Tuple<IQueryable<object>, int> GetAllItems(int pageNumber, int pageRowCount)
        {
            return ItemsRepository.GetAllItems(pageNumber, pageRowCount);
        }

        /// <summary>
        /// Returns object rather than Items, so callers must know the shape the repository builds.
        /// </summary>
        public object GetItemEdit(int ItemId)
        {
            return ItemsRepository.GetItemEdit(ItemId);
        }
        
        public Items UpdateItem(Items Item)
        {
            return ItemsRepository.UpdateItem(Item);
        }
        /// <summary>
        /// The category filter takes the category id last, after the paging pair.
        /// </summary>
        public Tuple<IQueryable<object>, int> FilterWithCat(int pageNumber, int pageRowCount,int CatId)
        {
            return ItemsRepository.FilterWithCat(pageNumber, pageRowCount, CatId);
        }
    }
}
