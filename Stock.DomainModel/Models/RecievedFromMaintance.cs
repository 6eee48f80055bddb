/*
 * Receipt header for goods coming back from maintenance. Each receipt is tied to exactly one
 * MaintenanceOrder by a non-nullable bigint key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
   public  class RecievedFromMaintance
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(TypeName = "bigint")]
        public long RecievedFromMaintanceId { get; set; }

        /// <summary>
        /// bigint like the MaintenanceOrder key, so both sides of the link share one column type.
        /// </summary>
        [ForeignKey("MaintenanceOrder")]
        [Column(TypeName = "bigint")]
        public long MaintenanceOrderId_FK { get; set; }

        /// <summary>
        /// Date only. RecievedFromMaintanceRequestDate keeps its time part.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime RecievedFromMaintanceDate { get; set; }

        public DateTime RecievedFromMaintanceRequestDate { get; set; }

        public string RecievedFromMaintanceName { get; set; }


        public virtual MaintenanceOrder MaintenanceOrder { get; set; }
    }
}
