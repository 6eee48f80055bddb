/*
 * Maps one damage-order line, keyed by order, item and stock id together, so an order holds at
 * most one line per item in each stock. Each key part is also the foreign key of the navigation
 * property named in its attribute.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
   /// <summary>
   /// One line of a damage order: an item taken out of one stock.
   /// </summary>
   public class DamageOrderItems
    {
        [Key, Column(Order = 0, TypeName = "bigint")]
        [ForeignKey("DamageOrder")]
        public long DamageOrderId_FK { get; set; }

        [Key, Column(Order = 1)]
        [ForeignKey("Items")]
        public int ItemsId_FK { get; set; }

        [Key, Column(Order = 2)]
        [ForeignKey("Stocks")]
        public int StockId_FK { get; set; }

        public int DamageOrderQuantity { get; set; }

        public virtual DamageOrder DamageOrder { get; set; }
        public virtual Items Items { get; set; }
        public virtual Stocks Stocks { get; set; }
    }
}
