/*
 * Damage order operations, from adding and paging to edit lookups and deletes, forwarded unchanged
 * to a damage order repository held by each business object. Orders are addressed by string ids,
 * while stocks and items use int ids. Nothing is checked here, so the quantity test in
 * AvailableQuantity runs only when a caller asks for it.
 */
using Stock.BusinessLayer.Interfaces;
using Stock.DataAccessLayer.Classes;
using Stock.DataAccessLayer.Interfaces;
using Stock.DomainModel.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stock.BusinessLayer.Classes
{
    public class DemageOrderBusiness : IDemageOrderBusiness
    {
        IDemageOrderRespository DamageRes = new DemageOrderRespository();

        public void AddDamageOrder(AddDamageOrder.DamageDataList DamageOrderItemsObJ)
        {
            DamageRes.AddDamageOrder(DamageOrderItemsObJ);
        }

        public Tuple<IQueryable<object>, int> GetAllDamageOrder(int pageNumber, int pageRowCount)
        {
            return DamageRes.GetAllDamageOrder(pageNumber, pageRowCount);
        }
        public IQueryable<object> StocksObj()
        {
            return DamageRes.StocksObj();
        }
        public Tuple<bool, int> AvailableQuantity(int StockFromId, int Quantity, int ItemId)
        {
            return DamageRes.AvailableQuantity(StockFromId, Quantity, ItemId);
        }

        public IList<DamageDataVM> GetDamageOrderDetailsOREdit(string DamageId)
        {
            return DamageRes.GetDamageOrderDetailsOREdit(DamageId);
        }

        public bool DeleteDamageOrder(string DamageId)
        {
            return DamageRes.DeleteDamageOrder(DamageId);
        }

        /// <summary>
        /// Takes the same list type as AddDamageOrder but returns nothing, so the caller gets no
        /// result to check.
        /// </summary>
        public void UpdateDamageOrder(AddDamageOrder.DamageDataList DamageOrderItemsObJ)
        {
            DamageRes.UpdateDamageOrder(DamageOrderItemsObJ);
        }
    }
}
