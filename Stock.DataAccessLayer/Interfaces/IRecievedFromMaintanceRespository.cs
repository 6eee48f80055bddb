/*
 * Contract for orders that bring items back from maintenance: a paged listing with a total count,
 * adding, viewing, updating and deleting orders by string id, choosing the source and target
 * warehouses, and checking that the source warehouse holds enough of an item.
 */
using Stock.DomainModel.ViewModel;
using static Stock.DomainModel.ViewModel.AddRecievedFromMaintance;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stock.DataAccessLayer.Interfaces
{
    public interface IRecievedFromMaintanceRespository
    {
        Tuple<IQueryable<Object>, int> GetAllRecievedOrder(int pageNumber, int pageRowCount);
        void AddRecievedOrder(RecievedDataList RecievedOrderItemsObJ);
        IQueryable<Object> StocksFromObj();
        IQueryable<Object> StocksToObj(int StockFromId);
        Tuple<bool, int> AvailableQuantity(int StockFromId, int Quantity, int ItemId);
        IList<RecievedDataVM> GetRecievedOrderDetailsOREdit(string RecievedId);
        bool DeleteRecievedOrder(string RecievedId);
        void UpdateRecievedOrder(RecievedDataList RecievedOrderItemsObJ);
    }

}
