/*
 * A page that can be authorized. It sits in one ModuleCategories row, is sorted by
 * PageAuthorizeOrderNo, and carries names, an icon as bytes and a URL. Actions point to it through
 * PageAuthorizeId_FK, and Roles holds a collection of pages.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
    public class PageAuthorize
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int PageAuthorizeId { get; set; }

        /// <summary>
        /// A non-nullable int, so every page must belong to a category.
        /// </summary>
        [ForeignKey("ModuleCategories")]
        public int ModuleCategoryId_FK { get; set; }

        public int PageAuthorizeOrderNo { get; set; }

        [StringLength(100)]
        [Required]
        [Column(TypeName = "varchar")]
        public string PageAuthorizeNameEn { get; set; }

        [StringLength(200)]
        [Required]
        public string PageAuthorizeNameAr { get; set; }

        [Column(TypeName = "varbinary")]
        public byte[] PageAuthorizeIcon { get; set; }

        /// <summary>
        /// Required, non-Unicode and at most 100 characters, so a longer URL fails validation.
        /// </summary>
        [StringLength(100)]
        [Required]
        [Column(TypeName = "varchar")]
        public string PageAuthorizeUrl { get; set; }

        public virtual ModuleCategories ModuleCategories { get; set; }

    }

}
