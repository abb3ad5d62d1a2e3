// Stand-in: part of the persistence runtime stand-in (see README). The database is SQLite through
// the ADO.NET provider that Mono registers as "Mono.Data.Sqlite".
using System;
using System.Data.Common;
using System.IO;

namespace Telerik.OpenAccess.Data.Common
{
    /// <summary>
    /// Opens connections and runs statements with their values as parameters (@p0, @p1, ...).
    /// </summary>
    public static class SqliteDatabase
    {
        public const string ProviderName = "Mono.Data.Sqlite";

        public static DbConnection Open(string connectionString)
        {
            DbConnection connection = DbProviderFactories.GetFactory(ProviderName).CreateConnection();
            connection.ConnectionString = connectionString;
            connection.Open();
            return connection;
        }

        public static DbCommand Command(DbConnection connection, string sql, params object[] values)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }

        public static int Execute(DbConnection connection, string sql, params object[] values)
        {
            using (DbCommand command = Command(connection, sql, values))
                return command.ExecuteNonQuery();
        }

        /// <summary>
        /// The database file named by the connection string, with |DataDirectory| taken from the
        /// current domain's data.
        /// </summary>
        public static string FilePath(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object source;
            if (!builder.TryGetValue("Data Source", out source) && !builder.TryGetValue("DataSource", out source))
                return null;
            string path = source.ToString();
            string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
            if (path.StartsWith("|DataDirectory|", StringComparison.OrdinalIgnoreCase))
                path = Path.Combine(dataDirectory ?? AppDomain.CurrentDomain.BaseDirectory, path.Substring(15).TrimStart('/', '\\'));
            return Path.GetFullPath(path);
        }
    }
}
