/*
 * Flat row for showing one maintenance order line: header fields, source and destination stock
 * names and ids, item name and quantity.
 */
using Stock.DomainModel.Models;
using System;

namespace Stock.DomainModel.ViewModel
{
  public  class MaintenaceDataVM
    {
        
            public int MaintenanceOrderId { get; set; }

   
            public DateTime MaintenanceOrderDate { get; set; }

      
            public DateTime MaintenanceOrderiRequestDate { get; set; }

      
            public string MaintenanceOrderName { get; set; }
        
        public string StockFromNameAr { get; set; }
        public string StockFromNameEn { get; set; }
        public string StockToNameAr { get; set; }
        public string ItemsName { get; set; }
        public int MaintenanceOrderQuantity { get; set; }
        public string StockToNameEn { get; set; }
        /// <summary>
        /// StockIdTo and StockIdFrom correspond to the StockId_To_FK and StockId_From_FK columns of
        /// MaintenanceOrderItems.
        /// </summary>
        public int StockIdTo { get; set; }
        public int StockIdFrom { get; set; }
    }
}
