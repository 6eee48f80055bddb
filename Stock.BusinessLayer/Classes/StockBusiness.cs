/*
 * Stock records and place, floor and office lookups, each forwarded unchanged to a stock
 * repository created per business object.
 */
using Stock.BusinessLayer.Interfaces;
using Stock.DataAccessLayer.Classes;
using Stock.DataAccessLayer.Interfaces;
using Stock.DomainModel.Models;
using Stock.DomainModel.ViewModel;
using System;
using System.Linq;

namespace Stock.BusinessLayer.Classes
{
     public class StockBusiness : IStockBusiness
    {
        IStockRepository StockRes = new StockRepositry();
        public IQueryable<Stocks> GetAllStocks()
        {
            return StockRes.GetAllStocks();
        }

        public Stocks AddStock(Stocks Stock)
        {
            return StockRes.AddStock(Stock);
        }

        public Stocks GetStockById(int StockId)
        {
           return StockRes.GetStockById(StockId);
        }

        public IQueryable<PlacesVM> GetAllPlaces()
        {
            return StockRes.GetAllPlaces();
        }

        /// <summary>
        /// Floors are requested by place id and offices by floor id, so a caller works down from
        /// GetAllPlaces one level at a time.
        /// </summary>
        public IQueryable<PlacesVM> GetFloorInPlace(int PlaceId)
        {
            return StockRes.GetFloorInPlace(PlaceId);
        }

        public IQueryable<PlacesVM> GetOfficeInFloor(int FloorId)
        {
            return StockRes.GetOfficeInFloor(FloorId);
        }

        /// <summary>
        /// Returns a flag with a message instead of a bare bool, unlike the category and item
        /// deletes.
        /// </summary>
        public Tuple<bool,string> DeleteStock(int StockId)
        {
            return StockRes.DeleteStock(StockId);
        }

        public Stocks UpdateStock(Stocks Stock)
        {
            return StockRes.UpdateStock(Stock);
        }
    }
}
