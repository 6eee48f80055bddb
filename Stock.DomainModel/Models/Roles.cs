/*
 * Role with names, a description, a colour and a collection of PageAuthorize pages, which the
 * constructor starts empty. As in ModuleCategories, Color is NotMapped and is stored only as the
 * ARGB int in RoleArgb.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;

namespace Stock.DomainModel.Models
{
    public class Roles
    {
        public Roles()
        {
            this.PageAuthorize = new HashSet<PageAuthorize>();
        }

        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int RoleId { get; set; }

        [StringLength(100)]
        [Required]
        [Column(TypeName = "varchar")]
        public string RoleNameEn { get; set; }

        [StringLength(200)]
        [Required]
        public string RoleNameAr { get; set; }

        /// <summary>
        /// The getter packs Color into one int with ToArgb, and the setter rebuilds Color with
        /// FromArgb. For example, setting 255 (0x000000FF) gives blue with alpha 0, which is fully
        /// transparent.
        /// </summary>
        public int RoleArgb
        {
            get { return Color.ToArgb(); }
            set { Color = Color.FromArgb(value); }
        }
        [NotMapped]
        public Color Color { get; set; }
        public string RoleDiscription { get; set; }

        public virtual ICollection<PageAuthorize> PageAuthorize { get; set; }

    }

}
