/*
 * Entity Framework 6 context for the warehouse data. It connects through the connection string
 * named Stock_Entites and exposes one DbSet per domain entity. It maps every table into the
 * WareHouse schema and removes the cascade-delete conventions. Database initialization is turned
 * off and lazy loading is disabled, so related entities are not loaded on access and must be
 * brought in with Include or loaded explicitly. A nested DbConfiguration registers a custom
 * history context that keeps the __MigrationHistory table in the same WareHouse schema for the
 * SqlClient provider.
 */
using Stock.DomainModel.Models;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Migrations.History;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace Stock.DataAccessLayer
{
    public class Stock_Entites : DbContext
    {
        public Stock_Entites()
            : base("name=Stock_Entites")
        {
            // Passing null disables database initialization, so EF neither creates the database
            // nor checks that it matches the model when the context is first used.
            Database.SetInitializer<Stock_Entites>(null);
            this.Configuration.LazyLoadingEnabled = false;
        }

        public class CustomHistoryContext : HistoryContext
        {
            public CustomHistoryContext(DbConnection dbConnection, string defaultSchema) : base(dbConnection, defaultSchema)
            {
            }

            protected override void OnModelCreating(DbModelBuilder modelBuilder)
            {
                base.OnModelCreating(modelBuilder);
                // Pins the migration history table to __MigrationHistory in WareHouse, whatever
                // default schema the history context is given.
                modelBuilder.Entity<HistoryRow>().ToTable("__MigrationHistory", "WareHouse");
            }
        }
        public class CustomHistoryConfiguration : DbConfiguration
        {
            public CustomHistoryConfiguration()
            {
                // Applies only to the System.Data.SqlClient provider; other providers keep EF's
                // default history context.
                SetHistoryContext("System.Data.SqlClient", (connection, defaultSchema) =>
                    new Stock_Entites.CustomHistoryContext(connection, defaultSchema));
            }
        }
        public virtual DbSet<ItemCategories> ItemCategories { get; set; }
        public virtual DbSet<Stocks> Stocks { get; set; }
        public virtual DbSet<StockTypes> StockTypes { get; set; }
        public virtual DbSet<Items> Items { get; set; }
        public virtual DbSet<StockItems> StockItems { get; set; }
        public virtual DbSet<SupplyOrder> SupplyOrder { get; set; }
        public virtual DbSet<MaintenanceOrderItems> MaintenanceOrderItems { get; set; }
        public virtual DbSet<SupplyOrderItems> SupplyOrderItems { get; set; }
        public virtual DbSet<MaintenanceOrder> MaintenanceOrder { get; set; }
        public virtual DbSet<DamageOrder> DamageOrder { get; set; }
        public virtual DbSet<DamageOrderItems> DamageOrderItems { get; set; }
        public virtual DbSet<RecievedFromMaintance> RecievedFromMaintance { get; set; }
        public virtual DbSet<RecievedFromMaintanceItems> RecievedFromMaintanceItems { get; set; }
        public virtual DbSet<TransformPermission> TransformPermission { get; set; }
        public virtual DbSet<TransformPermissionItems> TransformPermissionItems { get; set; }
        public virtual DbSet<StockEmployees> StockEmployees { get; set; }

        public virtual DbSet<Users> Users { get; set; }
        public virtual DbSet<ModuleCategories> ModuleCategories { get; set; }
        public virtual DbSet<Modules> Modules { get; set; }
        public virtual DbSet<Roles> Roles { get; set; }
        public virtual DbSet<Actions> Actions { get; set; }
        public virtual DbSet<PageAuthorize> PageAuthorize { get; set; }
        public virtual DbSet<BackupData> BackupData { get; set; }
        public virtual DbSet<HistoryLogin> HistoryLogin { get; set; }
        public virtual DbSet<Extensions> Extensions { get; set; }
        public virtual DbSet<UserExtensions> UserExtensions { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.HasDefaultSchema("WareHouse");
            // With both conventions removed, required relationships no longer get ON DELETE
            // CASCADE by convention, so a principal row that still has dependents cannot be
            // deleted until they are removed first.
            modelBuilder.Conventions.Remove<ManyToManyCascadeDeleteConvention>();
            modelBuilder.Conventions.Remove<OneToManyCascadeDeleteConvention>();

        }
    }
}
