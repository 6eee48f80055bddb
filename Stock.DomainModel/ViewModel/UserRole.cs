/*
 * Flattened row that joins user flags, action names, page data and module category data into one
 * object. ModuleCategoryArgb and the NotMapped Color work as in ModuleCategories: the int is the
 * stored form, and Color is rebuilt from it on set.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;

namespace Stock.DomainModel.ViewModel
{
    public  class UserRole
    {
        public bool UserIsActive { get; set; }
        public bool UserIsNew { get; set; }
        public bool UserLanguage { get; set; }
        public string UserName { get; set; }
        public string ActionNameAr { get; set; }
        public string  ActionNameEn { get; set; }
        public string PageAuthorizeNameAr { get; set; }
        public string PageAuthorizeNameEn { get; set; }
        public int PageAuthorizeOrderNo { get; set; }
        public string ModuleCategoryNameAr { get; set; }
        public string ModuleCategoryNameEn { get; set; }
        public int ModuleCategoryNo { get; set; }
        public byte[] ModuleCategoryIcon { get; set; }
        public byte[] PageAuthorizeIcon { get; set; }
        public string PageAuthorizeUrl { get; set; }
        /// <summary>
        /// Assigning this value fills Color through FromArgb. Reading it while Color is still
        /// default returns 0.
        /// </summary>
        public int ModuleCategoryArgb
        {
            get { return Color.ToArgb(); }
            set { Color = Color.FromArgb(value); }
        }
        [NotMapped]
        public Color Color { get; set; }
    }
}
