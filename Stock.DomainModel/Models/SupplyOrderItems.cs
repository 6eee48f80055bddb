/*
 * Maps one supply-order line, keyed by order, item and stock id together, so an order lists an
 * item once per stock. Unlike the damage lines, it carries no quantity.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
   /// <summary>
   /// One line of a supply order: an item supplied into one stock.
   /// </summary>
   public class SupplyOrderItems
    {
        [Key, Column(Order = 0, TypeName = "bigint")]
        [ForeignKey("SupplyOrder")]
        public long SupplyOrderId_FK { get; set; }

        [Key, Column(Order = 1)]
        [ForeignKey("Items")]
        public int ItemsId_FK { get; set; }

        [Key, Column(Order = 2)]
        [ForeignKey("Stocks")]
        public int StockId_FK { get; set; }

        public virtual SupplyOrder SupplyOrder { get; set; }
        public virtual Items Items { get; set; }
        public virtual Stocks Stocks { get; set; }
    }
}
