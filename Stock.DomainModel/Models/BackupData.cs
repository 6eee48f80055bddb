/*
 * Stores one backup record: its name, its size as text, a download counter and a timestamp,
 * optionally tied to a Users row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
    public class BackupData
    {

        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int BackupID { get; set; }

        /// <summary>
        /// This key is nullable, so a backup can exist with no user. Its ForeignKey names the Users
        /// navigation.
        /// </summary>
        [ForeignKey("Users")]
        public int? UserId { get; set; }

        public string BackupName { get; set; }
        public string BackupSize { get; set; }

        public int NoDownload { get; set; }
        public DateTime Datetime { get; set; }

        public virtual Users Users { get; set; }
    }

}
