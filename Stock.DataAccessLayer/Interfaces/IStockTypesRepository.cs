/*
 * Contract for listing stock types as a query.
 */
using Stock.DomainModel.Models;
using System.Linq;

namespace Stock.DataAccessLayer.Interfaces
{
    public interface IStockTypesRepository
    {
        IQueryable<StockTypes> GetAllStockType();

    }
}
