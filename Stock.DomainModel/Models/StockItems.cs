/*
 * Maps the count of one item in one stock, keyed by item and stock id together, so each pair has
 * at most one row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
   /// <summary>
   /// Quantity of one item held in one stock.
   /// </summary>
   public class StockItems
    {
        [Key, Column(Order = 0)]
        [ForeignKey("Items")]
        public int ItemsId_FK { get; set; }

        [Key, Column(Order = 1)]
        [ForeignKey("Stocks")]
        public int StockId_FK { get; set; }

        /// <summary>
        /// Held in single units, after orders have turned boxes into units.
        /// </summary>
        public int StockItemsQuantity { get; set; }

        public virtual Items Items { get; set; }
        public virtual Stocks Stocks { get; set; }
    }
}
