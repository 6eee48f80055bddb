/*
 * One line of a maintenance receipt: a quantity of one item moved between two Stocks rows. The
 * composite key runs over receipt, item, source stock and destination stock in Column Order, so a
 * second line with the same four values conflicts. Each Stocks navigation gets its own ForeignKey
 * name, so the source and destination stay separate.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
   public  class RecievedFromMaintanceItems
    {
        [Key, Column(Order = 0, TypeName = "bigint")]
        [ForeignKey("RecievedFromMaintance")]
        public long RecievedFromMaintanceId_FK { get; set; }

        [Key, Column(Order = 1)]
        [ForeignKey("Items")]
        public int ItemsId_FK { get; set; }

        [Key, Column(Order = 2)]
        [ForeignKey("RecievedStockFrom")]
        public int RecievedMaintanceStockId_From_FK { get; set; }

        public virtual Stocks RecievedStockFrom { get; set; }

        [Key, Column(Order = 3)]
        [ForeignKey("RecievedStockTo")]
        public int RecievedMaintanceStockId_To_FK { get; set; }

        public virtual Stocks RecievedStockTo { get; set; }
        /// <summary>
        /// Quantity is outside the key, so it can change without changing the identity of the line.
        /// </summary>
        public int RecievedFromMaintanceItemsQuantity { get; set; }

        public virtual RecievedFromMaintance RecievedFromMaintance { get; set; }
        public virtual Items Items { get; set; }
    }
}
