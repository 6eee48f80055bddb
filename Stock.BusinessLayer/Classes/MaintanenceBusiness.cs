/*
 * Maintenance order operations, forwarded unchanged to a maintenance repository owned by each
 * business object. Besides adding, paging, editing and deleting orders by string id, it exposes
 * two stock lists, one of them keyed by a source stock id, and an availability check for an item
 * quantity in a source stock.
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
    public class MaintanenceBusiness : IMaintanenceBusiness
    {
        IMaintanenceRespository MaintenaceRes = new MaintanenceRespository();

        public void AddMaintenaceOrder(AddMaintanace.MaintenaceDataList MaintenanceOrderItemsObJ)
        {
            MaintenaceRes.AddMaintenaceOrder(MaintenanceOrderItemsObJ);
        }

        public Tuple<IQueryable<object>, int> GetAllMaintenaceOrder(int pageNumber, int pageRowCount)
        {
            return MaintenaceRes.GetAllMaintenaceOrder(pageNumber, pageRowCount);
        }
        public IQueryable<object> StocksFromObj()
        {
            return MaintenaceRes.StocksFromObj();
        }
        /// <summary>
        /// The id taken here is the same source stock id that AvailableQuantity receives as its
        /// first argument.
        /// </summary>
        public IQueryable<object> StocksToObj(int StockFromId)
        {
            return MaintenaceRes.StocksToObj(StockFromId);
        }
        /// <summary>
        /// The result pairs a flag with a count, both built by the repository.
        /// </summary>
        public Tuple<bool, int> AvailableQuantity(int StockFromId, int Quantity, int ItemId)
        {
            return MaintenaceRes.AvailableQuantity(StockFromId, Quantity, ItemId);
        }
        public IList<MaintenaceDataVM> GetMaintenaceOrderDetailsOREdit(string MaintenaceId)
        {
            return MaintenaceRes.GetMaintenaceOrderDetailsOREdit(MaintenaceId);
        }

        public bool DeleteMaintenaceOrder(string MaintenaceId)
        {
            return MaintenaceRes.DeleteMaintenaceOrder(MaintenaceId);
        }

        public void UpdateMaintenaceOrder(AddMaintanace.MaintenaceDataList MaintenanceOrderItemsObJ)
        {
            MaintenaceRes.UpdateMaintenaceOrder(MaintenanceOrderItemsObJ);
        }
    }
}
