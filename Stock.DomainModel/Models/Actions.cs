/*
 * Database entity for an action that belongs to one PageAuthorize page and holds collections of
 * Roles and Users. The constructor sets both collections to empty HashSets, so a new action can be
 * linked to roles or users before it is saved.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
    public class Actions
    {
        public Actions()
        {
            this.Roles = new HashSet<Roles>();
            this.Users = new HashSet<Users>();
        }

        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ActionId { get; set; }

        [StringLength(100)]
        [Required]
        [Column(TypeName = "varchar")]
        public string ActionNameEn { get; set; }

        [StringLength(200)]
        [Required]
        public string ActionNameAr { get; set; }

        /// <summary>
        /// The ForeignKey names the PageAuthorize navigation below as the target of this key. The
        /// int is not nullable, so every action must point to a page.
        /// </summary>
        [ForeignKey("PageAuthorize")]
        public int PageAuthorizeId_FK { get; set; }
        public virtual PageAuthorize PageAuthorize { get; set; }

        public virtual ICollection<Roles> Roles { get; set; }
        public virtual ICollection<Users> Users { get; set; }
    }
}
