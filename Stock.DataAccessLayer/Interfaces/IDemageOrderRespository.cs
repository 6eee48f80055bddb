using Stock.DomainModel.ViewModel;
using static Stock.DomainModel.ViewModel.AddDamageOrder;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stock.DataAccessLayer.Interfaces
{
    /// <summary>
    /// Damage orders are keyed by a string id, unlike the int keys used for items and categories.
    /// </summary>
    public interface IDemageOrderRespository
    {
        Tuple<IQueryable<Object>, int> GetAllDamageOrder(int pageNumber, int pageRowCount);
        void AddDamageOrder(DamageDataList DamageOrderItemsObJ);
        IQueryable<Object> StocksObj();
        /// <summary>
        /// The bool tells whether the given quantity of the item is available in the source
        /// warehouse; the int is the quantity that warehouse holds.
        /// </summary>
        Tuple<bool, int> AvailableQuantity(int StockFromId, int Quantity, int ItemId);
        /// <summary>
        /// One call serves both the details view and the edit form.
        /// </summary>
        IList<DamageDataVM> GetDamageOrderDetailsOREdit(string DamageId);
        bool DeleteDamageOrder(string DamageId);
        void UpdateDamageOrder(DamageDataList DamageOrderItemsObJ);
    }
}
