using System;
using System.Collections.Generic;

namespace Stock.DomainModel.ViewModel
{
   /// <summary>
   /// Input model for a maintenance order: a header plus the item lines moved from one stock to
   /// another.
   /// </summary>
   public class AddMaintanace
    {
        public class MaintenaceDataList
        {
            /// <summary>
            /// Kept as a string, as the other order ids; it is parsed before an update.
            /// </summary>
            public string MaintenaceOrderId { get; set; }
            public string MaintenaceName { get; set; }
            public DateTime? MaintenaceDate { get; set; }
            public List<MaintenaceData> value { get; set; }
        }
        public class MaintenaceData
        {
            public int ItemsId_FK { get; set; }
            public int StockId_From_FK { get; set; }
            public int StockId_To_FK { get; set; }
            public int maintenanceOrderQuantityBox { get; set; }
            public int? maintenanceOrderQuantityNumber { get; set; }
        }
    }
}
