using Stock.DataAccessLayer;
using System.Data.Entity.Migrations;
using System.Linq;
using Xunit;

namespace Stock.Tests
{
    public class MigrationTests : DatabaseTest
    {
        [Fact]
        public void BaselineIsBroughtToTheLatestSchema()
        {
            var configuration = (DbMigrationsConfiguration)System.Activator.CreateInstance(
                typeof(Stock_Entites).Assembly.GetType("Stock.DataAccessLayer.Migrations.Configuration"), true);
            var migrator = new DbMigrator(configuration);

            Assert.Empty(migrator.GetPendingMigrations());
            Assert.Equal(2, migrator.GetDatabaseMigrations().Count());
            using (var db = new Stock_Entites())
            {
                Assert.Empty(db.RecievedFromMaintance.Select(r => r.MaintenanceOrderId_FK).ToList());
            }
        }
    }
}
