/*
 * Flat view of an item that places the two category names beside the item fields, under shorter
 * names such as ItemId, ItemCode and ItemName.
 */
namespace Stock.DomainModel.ViewModel
{
    public class ItemData
    {
        public int ItemId { get; set; }
        public int CategoryId_FK { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public int ItemBoxQuantity { get; set; }
        public string ItemNote { get; set; }
        public string ItemSpecification { get; set; }
        public string CategoryNameEn { get; set; }
        public string CategoryNameAr { get; set; }

    }
}
