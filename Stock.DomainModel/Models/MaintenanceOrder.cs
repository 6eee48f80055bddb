/*
 * Header of a maintenance order: its dates and name, the item lines sent out in
 * MaintenanceOrderItems, and the receipts recorded against it in RecievedFromMaintance. Both
 * collections start as empty HashSets in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
    public class MaintenanceOrder
    {
        public MaintenanceOrder()
        {
            this.MaintenanceOrderItems = new HashSet<MaintenanceOrderItems>();
            this.RecievedFromMaintance = new HashSet<RecievedFromMaintance>();
        }

        /// <summary>
        /// Identity key of type bigint. The MaintenanceOrderId_FK properties of both line and
        /// receipt entities are long to match it.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(TypeName = "bigint")]
        public long MaintenanceOrderId { get; set; }

        /// <summary>
        /// Stored as date only. MaintenanceOrderiRequestDate keeps its time part.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime MaintenanceOrderDate { get; set; }

        public DateTime MaintenanceOrderiRequestDate { get; set; }

        public string MaintenanceOrderName { get; set; }


        //One-to-Many: MaintenanceOrder with MaintenanceOrderItems
        public virtual ICollection<MaintenanceOrderItems> MaintenanceOrderItems { get; set; }

        public virtual ICollection<RecievedFromMaintance> RecievedFromMaintance { get; set; }
    }
}
