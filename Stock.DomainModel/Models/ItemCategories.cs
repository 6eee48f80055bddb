/*
 * Database entity for an item category, with a short code and two names. Items point to it through
 * CategoryId_FK. The constructor gives the Items collection an empty HashSet.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
    public class ItemCategories
    {
        public ItemCategories()
        {
            this.Items = new HashSet<Items>();
        }

        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(TypeName = "bigint")]
        public int CategoryId { get; set; }

        /// <summary>
        /// Required together with StringLength(8) means validation rejects a null or empty code,
        /// and any code longer than 8 characters.
        /// </summary>
        [StringLength(8)]
        [Column(TypeName = "VARCHAR")]
        [Required]
        public string CategoryCode { get; set; }

        [StringLength(100)]
        [Required]
        [Column(TypeName = "varchar")]
        public string CategoryNameEn { get; set; }

        /// <summary>
        /// This name has no Column type, so it keeps the default string mapping, unlike the varchar
        /// English name.
        /// </summary>
        [StringLength(200)]
        [Required]
        public string CategoryNameAr { get; set; }

        //One-to-Many: ItemCategories with Items
        public virtual ICollection<Items> Items { get; set; }
    }
}
