/*
 * Stores one recorded login of a Users row, with the login time and the browser, device and OS
 * names as free text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
    public class HistoryLogin
    {

        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int HistoryLoginID { get; set; }

        /// <summary>
        /// A non-nullable int, so each history entry must point to a user.
        /// </summary>
        [ForeignKey("Users")]
        public int UserID { get; set; }

        public DateTime Login { get; set; }
        public string BrowserName { get; set; }
        public string DeviceName { get; set; }
        public string OSName { get; set; }

        public virtual Users Users { get; set; }
    }

}
