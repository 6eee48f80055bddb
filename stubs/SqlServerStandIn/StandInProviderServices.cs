// Stands in for SQL Server: EF's own SQL Server provider writes the SQL, which then runs on SQLite.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.Migrations.Sql;
using System.Data.Entity.SqlServer;
using System.IO;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Provider services registered under System.Data.SqlClient: the manifest and the SQL are SQL
    /// Server 2012's, the commands run on SQLite.
    /// </summary>
    public sealed class StandInProviderServices : DbProviderServices
    {
        public const string InvariantName = "System.Data.SqlClient";
        public static readonly StandInProviderServices Instance = new StandInProviderServices();

        private StandInProviderServices()
        {
            DbProviderFactories.RegisterFactory(InvariantName, StandInFactory.Instance);
            AddDependencyResolver(new SingletonDependencyResolver<Func<MigrationSqlGenerator>>(
                () => new SqlServerMigrationSqlGenerator(), InvariantName));
        }

        /// <summary>
        /// The token is fixed at "2012" and the connection goes unused, unlike EF's SQL Server
        /// provider, which reads the version from the server it connects to.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "2012";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest("2012");
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return new Definition(SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree));
        }

        /// <summary>
        /// Existence here means only that the SQLite data-source file is present, whereas EF's SQL
        /// Server provider asks the server whether the database exists.
        /// </summary>
        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            return File.Exists(new SqliteConnectionStringBuilder(connection.ConnectionString).DataSource);
        }

        /// <summary>
        /// Hands out stand-in commands that carry the SQL Server text and parameters.
        /// </summary>
        private sealed class Definition : DbCommandDefinition
        {
            private readonly DbCommandDefinition sqlServer;

            public Definition(DbCommandDefinition sqlServer)
            {
                this.sqlServer = sqlServer;
            }

            public override DbCommand CreateCommand()
            {
                var sql = sqlServer.CreateCommand();
                var command = new StandInCommand { CommandText = sql.CommandText };
                var parameters = new DbParameter[sql.Parameters.Count];
                sql.Parameters.CopyTo(parameters, 0);
                sql.Parameters.Clear();
                command.Parameters.AddRange(parameters);
                return command;
            }
        }
    }
}
