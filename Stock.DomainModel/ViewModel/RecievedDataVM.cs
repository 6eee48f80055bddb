/*
 * Flat row for showing one maintenance receipt line: header id, dates and name, item name,
 * quantity, and source and destination stock ids. It carries only the source stock names.
 */
using Stock.DomainModel.Models;
using System;

namespace Stock.DomainModel.ViewModel
{
  public  class RecievedDataVM
    {
       
            public long RecievedOrderId { get; set; }

          public DateTime RecievedOrderDate { get; set; }

            public DateTime RecievedOrderRequestDate { get; set; }


            public string RecievedOrderName { get; set; }


        public string StockFromNameAr { get; set; }
        public string StockFromNameEn { get; set; }
        public string ItemsName { get; set; }
        public int RecievedOrderQuantity { get; set; }
        public int StockIdFrom { get; set; }
        public int StockIdTo { get; set; }
    }
}
