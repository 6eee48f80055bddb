namespace Stock.DataAccessLayer.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<Stock.DataAccessLayer.Stock_Entites>
    {
        public Configuration()
        {
            // Schema changes must come from explicit migration classes; model drift is never
            // applied automatically.
            AutomaticMigrationsEnabled = false;
        }

        /// <summary>
        /// Runs after every migration to latest, so any seed data added here must be idempotent.
        /// </summary>
        protected override void Seed(Stock.DataAccessLayer.Stock_Entites context)
        {
            //  This method will be called after migrating to the latest version.

            //  You can use the DbSet<T>.AddOrUpdate() helper extension method 
            //  to avoid creating duplicate seed data.
        }
    }
}
