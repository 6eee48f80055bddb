/*
 * Flat row for showing one damage order line. It joins the order header fields with the source
 * stock names and id, the item name and the quantity. It carries no destination stock fields.
 */
using Stock.DomainModel.Models;
using System;

namespace Stock.DomainModel.ViewModel
{
  public  class DamageDataVM
    {
       
            public long DamageOrderId { get; set; }

  
            public DateTime DamageOrderDate { get; set; }

 
            public DateTime DamageOrderRequestDate { get; set; }
        

      
            public string DamageOrderName { get; set; }


        public string StockFromNameAr { get; set; }
        public string StockFromNameEn { get; set; }
        public string ItemsName { get; set; }
        public int DamageOrderQuantity { get; set; }
        public int StockIdFrom { get; set; }

    }
}
