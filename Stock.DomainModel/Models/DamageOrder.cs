/*
 * Header row of a damage order, holding its dates and name, with the item lines in
 * DamageOrderItems. The constructor starts that collection as an empty HashSet, so lines can be
 * added to a new order before it is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
    public class DamageOrder
    {
        public DamageOrder()
        {
            this.DamageOrderItems = new HashSet<DamageOrderItems>();
        }

        /// <summary>
        /// Identity key stored as bigint, matching the long property type.
        /// </summary>
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [Column(TypeName = "bigint")]
        public long DamageOrderId { get; set; }

        /// <summary>
        /// Mapped to a date column, so no time part is kept. The request date below keeps the
        /// default date-time mapping.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime DamageOrderDate { get; set; }

        public DateTime DamageOrderRequestDate { get; set; }

        public string DamageOrderName { get; set; }


        //One-to-Many: DamageOrder with DamageOrderItems
        public virtual ICollection<DamageOrderItems> DamageOrderItems { get; set; }

    }
}
