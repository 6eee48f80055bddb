/*
 * Checks that the script baseline plus the migrations leaves nothing pending, records two
 * migrations, and gives a RecievedFromMaintance table whose order column can be queried and starts
 * empty.
 */
using Stock.DataAccessLayer;
using System.Linq;
using Xunit;

namespace Stock.Tests
{
    public class MigrationTests : DatabaseTest
    {
        [Fact]
        public void BaselineIsBroughtToTheLatestSchema()
        {
            var migrator = Example.Program.Migrator();

            Assert.Empty(migrator.GetPendingMigrations());
            Assert.Equal(2, migrator.GetDatabaseMigrations().Count());
            using (var db = new Stock_Entites())
            {
                Assert.Empty(db.RecievedFromMaintance.Select(r => r.MaintenanceOrderId_FK).ToList());
            }
        }
    }
}
