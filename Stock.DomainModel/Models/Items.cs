/*
 * Catalogue entry for an item. Each item belongs to one ItemCategories row and is referenced from
 * supply, damage, transform-permission, stock and maintenance line tables through its five
 * collections. The constructor sets each of those collections to an empty HashSet, so a new item
 * can be attached to lines without null checks.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
    public class Items
    {
        public Items()
        {
            this.SupplyOrderItems = new HashSet<SupplyOrderItems>();
            this.DamageOrderItems = new HashSet<DamageOrderItems>();
            this.TransformPermissionItems = new HashSet<TransformPermissionItems>();
            this.StockItems = new HashSet<StockItems>();
            this.MaintenanceOrderItems = new HashSet<MaintenanceOrderItems>();
        }

        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(TypeName = "bigint")]
        public int ItemsId { get; set; }

        /// <summary>
        /// The int is not nullable, so every item must name a category. The ForeignKey points at
        /// the ItemCategories navigation.
        /// </summary>
        [ForeignKey("ItemCategories")]
        public int CategoryId_FK { get; set; }

        /// <summary>
        /// Required and limited to 16 characters in a non-Unicode column.
        /// </summary>
        [StringLength(16)]
        [Column(TypeName = "VARCHAR")]
        [Required]
        public string ItemsCode { get; set; }

        /// <summary>
        /// ItemsName, ItemNote and ItemSpecification have no length or Required attributes, so they
        /// may be null and keep the default mapping.
        /// </summary>
        public string ItemsName { get; set; }

        /// <summary>
        /// A plain int with no range check in this class.
        /// </summary>
        public int ItemBoxQuantity { get; set; }

        public string ItemNote { get; set; }

        public string ItemSpecification { get; set; }

        public virtual ItemCategories ItemCategories { get; set; }

        //One-to-Many: Items with SupplyOrderItems
        public virtual ICollection<SupplyOrderItems> SupplyOrderItems { get; set; }

        public virtual ICollection<DamageOrderItems> DamageOrderItems { get; set; }

        public virtual ICollection<StockItems> StockItems { get; set; }

        public virtual ICollection<MaintenanceOrderItems> MaintenanceOrderItems { get; set; }

        public virtual ICollection<TransformPermissionItems> TransformPermissionItems { get; set; }
    }
}
