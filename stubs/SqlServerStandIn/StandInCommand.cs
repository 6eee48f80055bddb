// Stands in for SQL Server: runs a command's T-SQL on SQLite, translating what SQLite does not take.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Takes SqlParameter values. CREATE PROCEDURE stores a procedure's parameters and body in the
    /// table WareHouse.__Procedures; a call of the form "Name @a, @b" runs that body with the
    /// values in the order of the procedure's parameters.
    /// </summary>
    public sealed class StandInCommand : DbCommand
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
        private static readonly Regex CreateProcedure = new Regex(@"^\s*CREATE\s+PROC(?:EDURE)?\s+(?:\[?\w+\]?\.)?\[?(\w+)\]?(.*?)\bAS\b(.*)$", Options);
        private static readonly Regex Call = new Regex(@"^\s*(\w+)((?:\s+@\w+(?:\s*,\s*@\w+)*)?)\s*;?\s*$", Options);
        private static readonly Regex Rename = new Regex(@"^\s*EXEC(?:UTE)?\s+sp_rename\s+@objname\s*=\s*N?'(\w+)\.(\w+)\.(\w+)',\s*@newname\s*=\s*N?'(\w+)',\s*@objtype\s*=\s*N?'(\w+)'", Options);
        private static readonly Regex Top = new Regex(@"SELECT\s+TOP\s*\((\S+?)\)\s*", Options);

        private static readonly Dictionary<string, string> DateParts = new Dictionary<string, string>
        {
            ["year"] = "%Y", ["month"] = "%m", ["day"] = "%d", ["hour"] = "%H", ["minute"] = "%M", ["second"] = "%S"
        };

        private readonly SqlCommand parameters = new SqlCommand();

        public override string CommandText { get; set; }
        /// <summary>
        /// The timeout is stored but never applied to the SQLite command, whereas SqlCommand stops
        /// a command that runs past it.
        /// </summary>
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        protected override DbParameterCollection DbParameterCollection => parameters.Parameters;

        /// <summary>
        /// Does nothing, whereas SqlCommand tries to stop a running command.
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>
        /// Does nothing, whereas SqlCommand prepares the statement on the server.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlParameter();
        }

        public override int ExecuteNonQuery()
        {
            using (var command = ToSqlite())
            {
                // When translation leaves no SQL, as for CREATE SCHEMA or a schema_id check,
                // nothing runs and -1 comes back. SQL Server would run such a statement.
                return command == null ? -1 : command.ExecuteNonQuery();
            }
        }

        public override object ExecuteScalar()
        {
            using (var command = ToSqlite())
            {
                return command?.ExecuteScalar();
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new StandInReader(ToSqlite().ExecuteReader(behavior));
        }

        private SqliteCommand ToSqlite()
        {
            var text = CommandText;
            var values = Parameters.Cast<DbParameter>().ToDictionary(
                p => "@" + p.ParameterName.TrimStart('@'), p => p.Value ?? DBNull.Value, StringComparer.OrdinalIgnoreCase);
            Match match;
            if ((match = CreateProcedure.Match(text)).Success)
            {
                values = new Dictionary<string, object>
                {
                    ["@name"] = match.Groups[1].Value,
                    ["@parameters"] = string.Join(",", Regex.Matches(match.Groups[2].Value, @"@\w+").Select(m => m.Value)),
                    ["@body"] = match.Groups[3].Value
                };
                // The procedure is stored as text instead of compiled. INSERT OR REPLACE
                // overwrites a procedure of the same name, where SQL Server's CREATE PROCEDURE
                // fails for an existing name.
                text = "INSERT OR REPLACE INTO WareHouse.__Procedures (Name, Parameters, Body) VALUES (@name, @parameters, @body)";
            }
            else if ((match = Call.Match(text)).Success)
            {
                using (var reader = Sqlite("SELECT Parameters, Body FROM WareHouse.__Procedures WHERE Name = @name", match.Groups[1].Value).ExecuteReader())
                {
                    if (reader.Read())
                    {
                        var names = reader.GetString(0).Split(',', StringSplitOptions.RemoveEmptyEntries);
                        var arguments = Regex.Matches(match.Groups[2].Value, @"@\w+").Select(m => values[m.Value]).ToList();
                        // Zip drops arguments beyond the procedure's parameter count, where SQL
                        // Server rejects a call with too many arguments.
                        values = names.Zip(arguments).ToDictionary(p => p.First, p => p.Second);
                        text = reader.GetString(1);
                    }
                }
            }
            else if ((match = Rename.Match(text)).Success)
            {
                var schema = match.Groups[1].Value;
                var table = match.Groups[2].Value;
                var name = match.Groups[3].Value;
                var newName = match.Groups[4].Value;
                if (match.Groups[5].Value.Equals("INDEX", StringComparison.OrdinalIgnoreCase))
                {
                    // SQLite cannot rename an index: it is made again under the new name.
                    var create = (string)Sqlite($"SELECT sql FROM [{schema}].sqlite_master WHERE type = 'index' AND name = @name", name).ExecuteScalar();
                    text = $"DROP INDEX [{schema}].[{name}]; "
                        + Regex.Replace(create, @"^CREATE\s+(UNIQUE\s+)?INDEX\s+\S+", $"CREATE $1INDEX [{schema}].[{newName}]", RegexOptions.IgnoreCase);
                }
                else
                {
                    // Any objtype other than INDEX is taken as a column rename, while sp_rename
                    // also renames tables and other objects.
                    text = $"ALTER TABLE [{schema}].[{table}] RENAME COLUMN [{name}] TO [{newName}]";
                }
            }
            text = Translate(text);
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            var command = Sqlite(text);
            foreach (var value in values)
            {
                command.Parameters.AddWithValue(value.Key, value.Value);
            }
            return command;
        }

        private SqliteCommand Sqlite(string text, object name = null)
        {
            var connection = (StandInConnection)Connection;
            var command = connection.Inner.CreateCommand();
            command.CommandText = text;
            command.Transaction = connection.Transaction?.Connection != null ? connection.Transaction : null;
            if (name != null)
            {
                command.Parameters.AddWithValue("@name", name);
            }
            return command;
        }

        /// <summary>
        /// Rewrites the SQL Server forms that SQLite does not take into SQLite's own.
        /// </summary>
        internal static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"^\s*--.*$", string.Empty, RegexOptions.Multiline);
            if (Regex.IsMatch(sql, @"^\s*(IF\s*\(?\s*schema_id|CREATE\s+SCHEMA)", Options))
            {
                return string.Empty;
            }
            sql = Regex.Replace(sql, @"(?<![\w\]])N'", "'");
            sql = Regex.Replace(sql, @"\b0x([0-9A-F]+)", "X'$1'", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\(max\)", string.Empty, RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\[(big)?int\]\s+not\s+null\s+identity(\s*\(\s*1\s*,\s*1\s*\))?", "INTEGER NOT NULL", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bINSERT\s+\[", "INSERT INTO [", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bDELETE\s+\[", "DELETE FROM [", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\)(\s*\r?\n\s*)SELECT\b", ");$1SELECT");
            sql = Regex.Replace(sql, @"@@ROWCOUNT", "changes()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"scope_identity\(\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"OFFSET\s+(\S+)\s+ROWS\s+FETCH\s+NEXT\s+(\S+)\s+ROWS\s+ONLY", "LIMIT $2 OFFSET $1", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"CREATE\s+INDEX\s+(\[\w+\])\s+ON\s+(\[\w+\])\.", "CREATE INDEX $2.$1 ON ", RegexOptions.IgnoreCase);
            // SQLite has no ALTER TABLE ... ADD CONSTRAINT: the foreign key is written into the
            // table's stored definition, which SQLite allows for constraints.
            sql = Regex.Replace(sql,
                @"alter\s+table\s+\[(\w+)\]\.\[(\w+)\]\s+add\s+(constraint\s+\[[\w.]+\]\s+foreign\s+key\s*\([^)]*\)\s*references\s+)\[\w+\]\.(\[\w+\]\s*\([^)]*\))\s*;?",
                "PRAGMA writable_schema = ON; UPDATE [$1].sqlite_master SET sql = substr(sql, 1, length(sql) - 1) || ', $3$4)' WHERE type = 'table' AND name = '$2'; PRAGMA writable_schema = OFF;",
                RegexOptions.IgnoreCase);
            // DbFunctions.TruncateTime and CreateTime, and the DATEPART calls in their arguments.
            sql = Regex.Replace(sql, @"cast\(cast\(([^()]+) as date\) as datetime2\)", "date($1)", RegexOptions.IgnoreCase);
            const string Part = @"((?:[^()]|\([^()]*\))+)";
            sql = Regex.Replace(sql,
                @"convert\s*\(time,\s*convert\(varchar\(255\),\s*" + Part + @"\)\s*\+\s*':'\s*\+\s*convert\(varchar\(255\),\s*" + Part
                    + @"\)\s*\+\s*':'\s*\+\s*str\(\s*CAST\(\s*" + Part + @"\s+AS\s+float\),\s*10,\s*7\),\s*121\)",
                "printf('%02d:%02d:%010.7f', $1, $2, $3)", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"DATEPART\s*\(\s*(\w+)\s*,\s*([^()]+)\)",
                m => $"CAST(strftime('{DateParts[m.Groups[1].Value.ToLowerInvariant()]}', {m.Groups[2].Value}) AS INTEGER)", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"REFERENCES\s+\[\w+\]\.(\[\w+\])", "REFERENCES $1", RegexOptions.IgnoreCase);
            for (var match = Top.Match(sql); match.Success; match = Top.Match(sql))
            {
                // TOP (n) becomes LIMIT n at the end of its own SELECT.
                var end = match.Index + match.Length;
                for (var depth = 0; end < sql.Length && !(depth == 0 && (sql[end] == ')' || sql[end] == ';')); end++)
                {
                    depth += sql[end] == '(' ? 1 : sql[end] == ')' ? -1 : 0;
                }
                sql = sql.Substring(0, match.Index) + "SELECT " + sql.Substring(match.Index + match.Length, end - match.Index - match.Length)
                    + " LIMIT " + match.Groups[1].Value + sql.Substring(end);
            }
            return sql;
        }
    }
}
