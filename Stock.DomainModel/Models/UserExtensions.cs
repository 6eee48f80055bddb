/*
 * A join entity that links one user to one extension. Each row has its own identity key plus
 * UserID and ExtensionID, and each of those is bound by ForeignKey to its navigation property.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
   public class UserExtensions
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int UserExtensionsID { get; set; }
        [ForeignKey("Users")]
        public int UserID { get; set; }

        [ForeignKey("Extensions")]
        public int ExtensionID { get; set; }
        public virtual Users  Users { get; set; }
        public virtual Extensions  Extensions { get; set; }
        public UserExtensions()
        {

        }
    }
}
