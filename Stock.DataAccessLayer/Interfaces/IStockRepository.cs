/*
 * Contract implemented by StockRepositry: warehouse reads and writes, the place, floor and office
 * lookups, and a delete that returns a success flag plus a message for the user.
 */
using Stock.DomainModel.Models;
using Stock.DomainModel.ViewModel;
using System;
using System.Linq;

namespace Stock.DataAccessLayer.Interfaces
{
    public interface IStockRepository
    {
        IQueryable<Stocks> GetAllStocks();
        Stocks AddStock(Stocks Stock);
        Stocks GetStockById(int StockId);
        Stocks UpdateStock(Stocks Stock);

        IQueryable<PlacesVM> GetAllPlaces();
        IQueryable<PlacesVM> GetFloorInPlace(int PlaceId);
        IQueryable<PlacesVM> GetOfficeInFloor(int FloorId);
        Tuple<bool, string> DeleteStock(int StockId);
    }
}
