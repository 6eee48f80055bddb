/*
 * Database entity for a named extension, linked to users through UserExtensions rows. The
 * constructor creates that collection as an empty HashSet, so it is not null on a new instance.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
    public class Extensions
    {
        public Extensions()
        {
            this.UserExtensions = new HashSet<UserExtensions>();
        }

        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ExtensionID { get; set; }

        /// <summary>
        /// Not Required, so the name may be null. When set, it must be at most 50 characters.
        /// </summary>
        [StringLength(50)]
        public string Name { get; set; }

        public virtual ICollection<UserExtensions> UserExtensions { get; set; }

    }
}
