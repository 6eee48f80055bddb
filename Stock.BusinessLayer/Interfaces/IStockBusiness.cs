/*
 * Stock contract: record reads and writes on the Stocks entity, plus place, floor and office
 * lookups returned as PlacesVM queries.
 */
using Stock.DomainModel.Models;
using Stock.DomainModel.ViewModel;
using System;
using System.Linq;

namespace Stock.BusinessLayer.Interfaces
{
    public interface IStockBusiness
    {
        IQueryable<Stocks> GetAllStocks();

        Stocks AddStock(Stocks Stock);

        Stocks GetStockById(int StockId);

        IQueryable<PlacesVM> GetAllPlaces();

        /// <summary>
        /// Floors come by place id and offices by floor id.
        /// </summary>
        IQueryable<PlacesVM> GetFloorInPlace(int PlaceId);

        IQueryable<PlacesVM> GetOfficeInFloor(int FloorId);

        /// <summary>
        /// Delete gives a flag together with the message to show.
        /// </summary>
        Tuple<bool, string> DeleteStock(int StockId);

        Stocks UpdateStock(Stocks Stock);
    }
}
