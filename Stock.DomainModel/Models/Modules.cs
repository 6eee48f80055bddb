/*
 * Top-level module that holds only an identity key and two required names. It has no navigation
 * collection to its ModuleCategories.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
    public class Modules
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ModuleId { get; set; }

        [StringLength(100)]
        [Required]
        [Column(TypeName = "varchar")]
        public string ModuleNameEn { get; set; }

        [StringLength(200)]
        [Required]
        public string ModuleNameAr { get; set; }

    }
}
