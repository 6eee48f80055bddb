/*
 * Lists stock types as a deferred query on this repository's own context, with proxy creation
 * turned off so results are plain entities.
 */
using Stock.DataAccessLayer.Interfaces;
using Stock.DomainModel.Models;
using System.Linq;

namespace Stock.DataAccessLayer.Classes
{
    public class StockTypesRepository : IStockTypesRepository
    {
        private Stock_Entites db = new Stock_Entites();

        public IQueryable<StockTypes> GetAllStockType()
        {
            db.Configuration.ProxyCreationEnabled = false;
            return db.StockTypes;
        }

    }
}
