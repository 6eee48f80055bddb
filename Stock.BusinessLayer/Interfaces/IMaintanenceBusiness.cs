/*
 * Maintenance order contract: paged reads, list-based add and update, string-keyed detail lookup
 * and delete, plus stock lists and a quantity check.
 */
using Stock.DomainModel.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stock.BusinessLayer.Interfaces
{
    public interface IMaintanenceBusiness
    {
        Tuple<IQueryable<object>, int> GetAllMaintenaceOrder(int pageNumber, int pageRowCount);
        void AddMaintenaceOrder(AddMaintanace.MaintenaceDataList MaintenanceOrderItemsObJ);
        IQueryable<object> StocksFromObj();
        IQueryable<object> StocksToObj(int StockFromId);
        Tuple<bool, int> AvailableQuantity(int StockFromId, int Quantity, int ItemId);
        IList<MaintenaceDataVM> GetMaintenaceOrderDetailsOREdit(string MaintenaceId);
        /// <summary>
        /// The parameter name differs from the implementing class, and named arguments bind to the
        /// type the caller holds.
        /// </summary>
        bool DeleteMaintenaceOrder(string MaintenaceOrderId);
        void UpdateMaintenaceOrder(AddMaintanace.MaintenaceDataList MaintenanceOrderItemsObJ);
    }
}
