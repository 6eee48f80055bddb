/*
 * Menu category under an optional Modules row, holding a number, names, an icon as bytes and a
 * colour. Color itself is NotMapped. Only its ARGB int is stored, through ModuleCategoryArgb,
 * whose getter and setter convert to and from Color.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;

namespace Stock.DomainModel.Models
{
    public class ModuleCategories
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ModuleCategoryId { get; set; }

        /// <summary>
        /// Nullable, so a category may have no module.
        /// </summary>
        [ForeignKey("Modules")]
        public int? ModuleId_FK { get; set; }

        public int ModuleCategoryNo { get; set; }

        [StringLength(100)]
        [Required]
        [Column(TypeName = "varchar")]
        public string ModuleCategoryNameEn { get; set; }

        [StringLength(200)]
        [Required]
        public string ModuleCategoryNameAr { get; set; }

        [Column(TypeName = "varbinary")]
        public byte[] ModuleCategoryIcon { get; set; }

        /// <summary>
        /// This is the stored form of Color. For example, opaque red gives ToArgb() = -65536
        /// (0xFFFF0000 read as a signed int), and loading -65536 sets Color back through FromArgb.
        /// A default Color converts to 0.
        /// </summary>
        public int ModuleCategoryArgb
        {
            get { return Color.ToArgb(); }
            set { Color = Color.FromArgb(value); }
        }
        [NotMapped]
        public Color Color { get; set; }

        public virtual Modules Modules { get; set; }
    }

}
