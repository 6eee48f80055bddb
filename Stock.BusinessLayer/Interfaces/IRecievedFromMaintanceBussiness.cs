/*
 * Contract for orders received from maintenance, mirroring the maintenance contract: add and
 * update take a whole list, reads are paged with a total, and orders are found and deleted by
 * string id.
 */
using Stock.DomainModel.Models;
using Stock.DomainModel.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stock.BusinessLayer.Interfaces
{
    public interface IRecievedFromMaintanceBussiness
    {
        void AddRecievedOrder(AddRecievedFromMaintance.RecievedDataList RecievedOrderItemsObJ);
        Tuple<IQueryable<object>, int> GetAllRecievedOrder(int pageNumber, int pageRowCount);
        IQueryable<object> StocksFromObj();
        /// <summary>
        /// Needs a source stock id, the same kind AvailableQuantity takes first.
        /// </summary>
        IQueryable<object> StocksToObj(int StockFromId);
        Tuple<bool, int> AvailableQuantity(int StockFromId, int Quantity, int ItemId);
        IList<RecievedDataVM> GetRecievedOrderDetailsOREdit(string RecievedId);
        bool DeleteRecievedOrder(string RecievedId);
        void UpdateRecievedOrder(AddRecievedFromMaintance.RecievedDataList RecievedOrderItemsObJ);
    }

}
