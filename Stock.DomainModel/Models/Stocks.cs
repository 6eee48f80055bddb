/*
 * Defines Entity Framework code-first entities for stock records, their types, supply orders and
 * transfer permissions, with data-annotation attributes setting keys, column types, lengths and
 * relationships. Each Stocks row belongs to one StockTypes row through StockTypeId_FK, and
 * StockTypes holds the reverse collection. A TransformPermission points back to one Stocks as its
 * source. Every constructor here fills its collection navigations with empty HashSets, so a new
 * entity can take related items before it is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
  public  class Stocks
    {
        /// <summary>
        /// The database assigns this key on insert, so a new Stocks keeps 0 here until it is saved.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int StockId { get; set; }
        public int StockCode { get; set; }
        /// <summary>
        /// The English name is stored as a non-Unicode varchar of at most 100 characters. The
        /// Arabic name below has no column type, so it keeps the default Unicode string mapping
        /// with room for 200.
        /// </summary>
        [StringLength(100)]
        [Required]
        [Column(TypeName = "varchar")]
        public string StockNameEn { get; set; }
        [StringLength(200)]
        [Required]
        public string StockNameAr { get; set; }
        public bool StockIsActive { get; set; }
        /// <summary>
        /// The attribute names the StockTypes navigation property, binding this int to it. Because
        /// the int is not nullable, every stock must have a type.
        /// </summary>
        [ForeignKey("StockTypes")]
        public int StockTypeId_FK { get; set; }
        public int PlaceId_FK { get; set; }
        /// <summary>
        /// Pre-creating the collections means code can call Add on them right away without a null
        /// check.
        /// </summary>
        public Stocks()
        {
            MaintenanceOrderItemsfrom = new HashSet<MaintenanceOrderItems>();
            MaintenanceOrderItemsto = new HashSet<MaintenanceOrderItems>();
            SupplyOrderItems = new HashSet<SupplyOrderItems>();
            DamageOrderItems = new HashSet<DamageOrderItems>();
            TransformPermission = new HashSet<TransformPermission>();
            TransformPermissionItems = new HashSet<TransformPermissionItems>();
            StockItems = new HashSet<StockItems>();
            RecievedMaintanceItemsFrom = new HashSet<RecievedFromMaintanceItems>();
            RecievedMaintanceItemsTo = new HashSet<RecievedFromMaintanceItems>();
            StockEmployees = new HashSet<StockEmployees>();
        }
        /// <summary>
        /// Items refer to Stocks twice, as a from-stock and a to-stock. These attributes tell EF
        /// which item-side reference each collection pairs with, since two links between the same
        /// types can't be matched by convention.
        /// </summary>
        [InverseProperty("MainStockFrom")]
        public virtual ICollection<MaintenanceOrderItems> MaintenanceOrderItemsfrom { get; set; }
        [InverseProperty("MainStockTo")]
        public virtual ICollection<MaintenanceOrderItems> MaintenanceOrderItemsto { get; set; }
        [InverseProperty("RecievedStockFrom")]
        public virtual ICollection<RecievedFromMaintanceItems> RecievedMaintanceItemsFrom { get; set; }
        [InverseProperty("RecievedStockTo")]
        public virtual ICollection<RecievedFromMaintanceItems> RecievedMaintanceItemsTo { get; set; }
        public virtual StockTypes StockTypes { get; set; }
        public virtual ICollection<TransformPermission> TransformPermission { get; set; }
        public virtual ICollection<SupplyOrderItems> SupplyOrderItems { get; set; }
        public virtual ICollection<DamageOrderItems> DamageOrderItems { get; set; }
        public virtual ICollection<TransformPermissionItems> TransformPermissionItems { get; set; }
        public virtual ICollection<StockItems> StockItems { get; set; }
        public virtual ICollection<StockEmployees> StockEmployees { get; set; }
    }
    public class StockTypes
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int StockTypesId { get; set; }
        [StringLength(100)]
        [Required]
        [Column(TypeName = "varchar")]
        public string StockTypesNameEn { get; set; }
        [StringLength(200)]
        [Required]
        public string StockTypesNameAr { get; set; }
        public StockTypes()
        {
            Stocks = new HashSet<Stocks>();
        }
        public virtual ICollection<Stocks> Stocks { get; set; }
    }
   /// <summary>
   /// The key is a database-generated bigint.
   /// </summary>
   public class SupplyOrder
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(TypeName = "bigint")]
        public Int64 SupplyOrderId { get; set; }
        /// <summary>
        /// Nullable, so a supply order can be stored with this value left empty.
        /// </summary>
        public int? RecievedId_FK { get; set; }
        /// <summary>
        /// This is stored as a date-only column, so any time part is dropped. The request date
        /// below keeps the default date-time mapping.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime SupplyOrderDate { get; set; }
        public DateTime SupplyOrderRequestDate { get; set; }
        public string SupplyOrderName { get; set; }
        public virtual ICollection<SupplyOrderItems> SupplyOrderItems { get; set; }
        public SupplyOrder()
        {
            SupplyOrderItems = new HashSet<SupplyOrderItems>();
        }
    }
    public class TransformPermission
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(TypeName = "bigint")]
        public Int64 TransformPermissionId { get; set; }
        /// <summary>
        /// This is tied to the Stocks navigation property below. Since it is not nullable, each
        /// permission needs a source stock.
        /// </summary>
        [ForeignKey("Stocks")]
        public int StockId_From_FK { get; set; }
        [Column(TypeName = "date")]
        public DateTime TransformPermissionDate { get; set; }
        public DateTime TransformPermissionRequestDate { get; set; }
        public string TransformPermissionName { get; set; }
        public virtual Stocks Stocks { get; set; }
        public virtual ICollection<TransformPermissionItems> TransformPermissionItems { get; set; }
        public TransformPermission()
        {
            TransformPermissionItems = new HashSet<TransformPermissionItems>();
        }
    }
}
