// Stands in for SQL Server: a SqlClient-named connection, factory and transaction over SQLite.
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection()
        {
            return new StandInConnection();
        }
    }

    /// <summary>
    /// The Data Source file is attached under the schema name WareHouse, so that the names
    /// [WareHouse].[Table] of the SQL Server SQL find its tables; foreign keys are enforced.
    /// </summary>
    public sealed class StandInConnection : DbConnection
    {
        internal readonly SqliteConnection Inner = new SqliteConnection("Data Source=:memory:;Pooling=False");
        internal SqliteTransaction Transaction;

        public StandInConnection()
        {
            Inner.StateChange += (sender, e) => OnStateChange(e);
        }

        public override string ConnectionString { get; set; }
        public override string Database => "WareHouse";
        public override string DataSource => new SqliteConnectionStringBuilder(ConnectionString).DataSource;
        /// <summary>
        /// A fixed version string, whereas SqlConnection reports the version of the server it is
        /// connected to.
        /// </summary>
        public override string ServerVersion => "11.00.0000";
        public override ConnectionState State => Inner.State;
        protected override DbProviderFactory DbProviderFactory => StandInFactory.Instance;

        public override void Open()
        {
            Inner.Open();
            using (var command = Inner.CreateCommand())
            {
                command.CommandText = "ATTACH DATABASE @file AS WareHouse; PRAGMA foreign_keys = ON;"
                    + " CREATE TABLE IF NOT EXISTS WareHouse.__Procedures (Name TEXT PRIMARY KEY, Parameters TEXT, Body TEXT);";
                command.Parameters.AddWithValue("@file", DataSource);
                command.ExecuteNonQuery();
            }
        }

        public override void Close()
        {
            Inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            // Always throws, unlike SqlConnection, which switches the connection to the named
            // database.
            throw new System.NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            Transaction = Inner.BeginTransaction();
            return new StandInTransaction(this, Transaction);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new StandInCommand { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public sealed class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection connection;
        internal readonly SqliteTransaction Inner;

        public StandInTransaction(StandInConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        protected override DbConnection DbConnection => connection;

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
