/*
 * Maps a row that links to one stock through an int foreign key; its own int key is generated by
 * the database when the row is saved.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Stock.DomainModel.Models
{
   /// <summary>
   /// An employee assigned to one stock.
   /// </summary>
   public class StockEmployees
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int StockEmployeesId { get; set; }

        [ForeignKey("Stocks")]
        public int StockId_FK { get; set; }

        public virtual Stocks Stocks { get; set; }
    }
}
