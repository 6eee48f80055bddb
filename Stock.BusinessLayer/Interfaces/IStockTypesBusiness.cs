/*
 * Contract exposing the stock type list as a query.
 */
using Stock.DomainModel.Models;
using System.Linq;

namespace Stock.BusinessLayer.Interfaces
{
    public interface IStockTypesBusiness
    {
        IQueryable<StockTypes> GetAllStockType();

    }
}
