/*
 * Input shape for recording a receipt from maintenance. RecievedDataList holds the header values
 * and a list of RecievedData lines, one per item and stock pair. The outer class only nests these
 * two types. Each line carries a box quantity and a unit quantity as separate ints, and this code
 * does no conversion between them.
 */
using Stock.DomainModel.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.ViewModel
{
   public class AddRecievedFromMaintance
    {
        public AddRecievedFromMaintance()
        {
        }
        public class RecievedDataList
        {
            /// <summary>
            /// Held as a string, unlike the long key of RecievedFromMaintance.
            /// </summary>
            public string RecievedFromMaintanceId { get; set; }
            public long MaintenanceOrderId_FK { get; set; }
            public string RecievedFromMaintanceName { get; set; }
            public DateTime RecievedFromMaintanceDate { get; set; }
            /// <summary>
            /// No constructor or initialiser sets this list, so it stays null until it is assigned.
            /// </summary>
            public List<RecievedData> RecievedDatalist { get; set; }
        }
        public class RecievedData
        {
            /// <summary>
            /// The Key, Column and ForeignKey attributes copy those of RecievedFromMaintanceItems,
            /// so the four values line up with that entity's composite key.
            /// </summary>
            [Key, Column(Order = 0)]
            [ForeignKey("RecievedFromMaintance")]
            public long RecievedFromMaintanceId_FK { get; set; }
            [Key, Column(Order = 1)]
            [ForeignKey("Items")]
            public int ItemsId_FK { get; set; }
            [Key, Column(Order = 2)]
            [ForeignKey("RecievedStockFrom")]
            public int RecievedMaintanceStockId_From_FK { get; set; }
            [Key, Column(Order = 3)]
            [ForeignKey("RecievedStockTo")]
            public int RecievedMaintanceStockId_To_FK { get; set; }
            public int RecievedFromMaintanceItemsQuantityBox { get; set; }
            public int RecievedFromMaintanceItemsQuantityNumber { get; set; }

        }
    }
}
