/*
 * Handles orders for items received back from maintenance by delegating each call, arguments
 * untouched, to a repository that every business object creates for itself. Orders are added and
 * updated as lists, read in pages with a total count, looked up for details or editing by string
 * id, and deleted with a success flag.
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
    public class RecievedFromMaintanceBussiness : IRecievedFromMaintanceBussiness
    {
        IRecievedFromMaintanceRespository RecievedRes = new RecievedFromMaintanceRespository();

        public void AddRecievedOrder(AddRecievedFromMaintance.RecievedDataList RecievedOrderItemsObJ)
        {
            RecievedRes.AddRecievedOrder(RecievedOrderItemsObJ);
        }

        public Tuple<IQueryable<object>, int> GetAllRecievedOrder(int pageNumber, int pageRowCount)
        {
            return RecievedRes.GetAllRecievedOrder(pageNumber, pageRowCount);
        }
        public IQueryable<object> StocksFromObj()
        {
            return RecievedRes.StocksFromObj();
        }
        /// <summary>
        /// Keyed by a source stock id, the same one AvailableQuantity gets as its first argument.
        /// </summary>
        public IQueryable<object> StocksToObj(int StockFromId)
        {
            return RecievedRes.StocksToObj(StockFromId);
        }
        public Tuple<bool, int> AvailableQuantity(int StockFromId, int Quantity, int ItemId)
        {
            return RecievedRes.AvailableQuantity(StockFromId, Quantity, ItemId);
        }
        public IList<RecievedDataVM> GetRecievedOrderDetailsOREdit(string RecievedId)
        {
            return RecievedRes.GetRecievedOrderDetailsOREdit(RecievedId);
        }

        public bool DeleteRecievedOrder(string RecievedId)
        {
            return RecievedRes.DeleteRecievedOrder(RecievedId);
        }

        /// <summary>
        /// Unlike DeleteRecievedOrder, this returns nothing, so the caller gets no result to check.
        /// </summary>
        public void UpdateRecievedOrder(AddRecievedFromMaintance.RecievedDataList RecievedOrderItemsObJ)
        {
            RecievedRes.UpdateRecievedOrder(RecievedOrderItemsObJ);
        }
    }
}
