/*
 * One line of a maintenance order: a quantity of one item moved from one Stocks row to another.
 * The key is composite over order, item, source stock and destination stock in the Column Order
 * shown. So the same item can appear twice on one order only with a different stock pair.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
   public class MaintenanceOrderItems
    {
        [Key, Column(Order = 0, TypeName = "bigint")]
        [ForeignKey("MaintenanceOrder")]

        public long MaintenanceOrderId_FK { get; set; }

        [Key, Column(Order = 1)]
        [ForeignKey("Items")]
   
        public int ItemsId_FK { get; set; }

        /// <summary>
        /// Two navigations point at Stocks, so each ForeignKey names its own property. This keeps
        /// the source link and the destination link apart.
        /// </summary>
        [Key, Column(Order = 2)]
        [ForeignKey("MainStockFrom")]
        public int StockId_From_FK { get; set; }

        public virtual Stocks MainStockFrom { get; set; }

        [Key, Column(Order = 3)]
        [ForeignKey("MainStockTo")]
        [Required]
        public int StockId_To_FK { get; set; }

        public virtual Stocks MainStockTo { get; set; }

        /// <summary>
        /// Not part of the key, so changing the quantity does not change the identity of the line.
        /// </summary>
        public int MaintenanceOrderQuantity { get; set; }




        public virtual Items Items { get; set; }
        public virtual MaintenanceOrder MaintenanceOrder { get; set; }
    }
}
