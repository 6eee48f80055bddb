using Stock.DomainModel.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stock.BusinessLayer.Interfaces
{
    /// <summary>
    /// Damage order contract; order ids are strings, while stock and item ids are ints.
    /// </summary>
    public interface IDemageOrderBusiness
    {
        void AddDamageOrder(AddDamageOrder.DamageDataList DamageOrderItemsObJ);
        Tuple<IQueryable<object>, int> GetAllDamageOrder(int pageNumber, int pageRowCount);
        IQueryable<object> StocksObj();
        /// <summary>
        /// Returns whether the source stock holds the quantity of the item, and what it holds.
        /// </summary>
        Tuple<bool, int> AvailableQuantity(int StockFromId, int Quantity, int ItemId);
        IList<DamageDataVM> GetDamageOrderDetailsOREdit(string DamageId);
        bool DeleteDamageOrder(string DamageId);
        void UpdateDamageOrder(AddDamageOrder.DamageDataList DamageOrderItemsObJ);
    }
}
