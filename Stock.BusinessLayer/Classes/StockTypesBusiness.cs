/*
 * Exposes the full stock type list as a query from a stock types repository that each business
 * object creates.
 */
using Stock.BusinessLayer.Interfaces;
using Stock.DataAccessLayer.Classes;
using Stock.DataAccessLayer.Interfaces;
using Stock.DomainModel.Models;
using System.Linq;

namespace Stock.BusinessLayer.Classes
{
    public class StockTypesBusiness : IStockTypesBusiness
    {
        IStockTypesRepository StockTypesRes = new StockTypesRepository();

        public IQueryable<StockTypes> GetAllStockType()
        {
           return StockTypesRes.GetAllStockType();
        }
    }
}
