/*
 * Maps one transfer-permit line, keyed by permit, item and stock id together, so a permit lists an
 * item once per stock. Each key part is also the foreign key of the navigation property named
 * beside it, and no quantity is held here.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
   /// <summary>
   /// One line of a transfer permit: an item moved to one stock.
   /// </summary>
   public class TransformPermissionItems
    {
        [Key, Column(Order = 0, TypeName = "bigint")]
        [ForeignKey("TransformPermission")]
        public long TransformPermissionId_FK { get; set; }

        [Key, Column(Order = 1)]
        [ForeignKey("Items")]
        public int ItemsId_FK { get; set; }

        [Key, Column(Order = 2)]
        [ForeignKey("Stocks")]
        public int StockId_FK { get; set; }

        public virtual TransformPermission TransformPermission { get; set; }
        public virtual Items Items { get; set; }
        public virtual Stocks Stocks { get; set; }
    }
}
