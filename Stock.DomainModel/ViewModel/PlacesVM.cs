/*
 * Place with an id, a name and a RoomId that may be null.
 */
namespace Stock.DomainModel.ViewModel
{
    public class PlacesVM
    {

        public int PlaceId { get; set; }


        public string PlaceName { get; set; }


        public int? RoomId { get; set; }

    }
}
