using System;
using System.Collections.Generic;

namespace Stock.DomainModel.ViewModel
{
   /// <summary>
   /// Input model for a damage order: a header plus the item lines taken out of stock.
   /// </summary>
   public class AddDamageOrder
    {
        public class DamageDataList
        {
            /// <summary>
            /// Kept as a string, as the other order ids; it is parsed before an update.
            /// </summary>
            public string DamageId { get; set; }
            public string DamageOrderName { get; set; }
            public DateTime DamageOrderDate { get; set; }
            public List<DamageData> DamageDatalist { get; set; }
        }
        public class DamageData
        {
            public int ItemsId_FK { get; set; }
            public int StockId_FK { get; set; }
            /// <summary>
            /// Boxes and single units are given separately, as in the other orders.
            /// </summary>
            public int DamageOrderQuantityBox { get; set; }
            public int DamageOrderQuantityNumber { get; set; }
        }
    }
}
