/*
 * Renames the MaintenanceOrderId column of WareHouse.RecievedFromMaintances to
 * MaintenanceOrderId_FK together with its index, and Down reverses both renames.
 */
namespace Stock.DataAccessLayer.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RenameMaintenanceOrderForeignKey : DbMigration
    {
        public override void Up()
        {
            RenameColumn(table: "WareHouse.RecievedFromMaintances", name: "MaintenanceOrderId", newName: "MaintenanceOrderId_FK");
            RenameIndex(table: "WareHouse.RecievedFromMaintances", name: "IX_MaintenanceOrderId", newName: "IX_MaintenanceOrderId_FK");
        }
        
        public override void Down()
        {
            // Down undoes Up's steps in reverse order, index first and then column, so each step
            // restores the names the next one expects.
            RenameIndex(table: "WareHouse.RecievedFromMaintances", name: "IX_MaintenanceOrderId_FK", newName: "IX_MaintenanceOrderId");
            RenameColumn(table: "WareHouse.RecievedFromMaintances", name: "MaintenanceOrderId_FK", newName: "MaintenanceOrderId");
        }
    }
}
