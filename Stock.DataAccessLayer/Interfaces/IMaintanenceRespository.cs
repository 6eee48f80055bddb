using Stock.DomainModel.ViewModel;
using static Stock.DomainModel.ViewModel.AddMaintanace;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stock.DataAccessLayer.Interfaces
{
    /// <summary>
    /// Maintenance orders move items out of a source warehouse and are keyed by a string id.
    /// </summary>
    public interface IMaintanenceRespository
    {
        Tuple<IQueryable<Object>, int> GetAllMaintenaceOrder(int pageNumber, int pageRowCount);
        void AddMaintenaceOrder(MaintenaceDataList MaintenanceOrderItemsObJ);
        IQueryable<Object> StocksFromObj();
        /// <summary>
        /// The target warehouses offered depend on the chosen source warehouse.
        /// </summary>
        IQueryable<Object> StocksToObj(int StockFromId);
        /// <summary>
        /// Reports whether the source warehouse holds enough of the item for the order, along with
        /// the quantity it holds.
        /// </summary>
        Tuple<bool, int> AvailableQuantity(int StockFromId, int Quantity,int ItemId);
        IList<MaintenaceDataVM> GetMaintenaceOrderDetailsOREdit(string MaintenaceId);
        bool DeleteMaintenaceOrder(string MaintenaceId);
        void UpdateMaintenaceOrder(MaintenaceDataList MaintenanceOrderItemsObJ);
    }
    
}
