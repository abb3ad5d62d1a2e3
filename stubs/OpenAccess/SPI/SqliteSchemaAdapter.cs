// Stand-in: the schema backend of the SPI (see README), working on SQLite with the mapping
// convention of Telerik.OpenAccess.Metadata.PersistentType.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Telerik.OpenAccess.Data.Common;
using Telerik.OpenAccess.Metadata;

namespace Telerik.OpenAccess.SPI
{
    /// <summary>
    /// Works only on SQLite, through SqliteDatabase and the PersistentType mapping convention,
    /// unlike the OpenAccess runtime, which supports several database servers.
    /// </summary>
    internal sealed class SqliteSchemaAdapter : ISchemaAdapter
    {
        public Dictionary<string, object> Create(Assembly assembly, List<string> references, SchemaProperties schemaProps, SchemaCreateProperties createProps, IOutputAdapter output)
        {
            List<PersistentType> types = Load(assembly, references);
            string connectionString = ConnectionString(schemaProps);
            var script = new StringBuilder();
            foreach (PersistentType type in types)
            {
                if (createProps.DropTables)
                    script.Append("DROP TABLE IF EXISTS [").Append(type.Table).Append("];\n");
                if (createProps.Comments)
                    script.Append("-- Table [").Append(type.Table).Append("] for class ").Append(type.ClassType.FullName).Append("\n");
                script.Append(CreateTable(type));
            }
            string file = WriteScript(assembly, schemaProps, script.ToString(), output);
            var problems = new List<SchemaProblem>();
            if (schemaProps.Direct)
            {
                using (DbConnection connection = SqliteDatabase.Open(connectionString))
                {
                    Run(connection, script.ToString(), output);
                    if (createProps.Validate)
                        Compare(connection, types, new SchemaUpdateProperties { CheckExtraColumns = true, CheckNulls = true, CheckPK = true, CheckType = true }, new StringBuilder(), problems);
                }
            }
            return Result(file, connectionString, problems);
        }

        public Dictionary<string, object> Update(Assembly assembly, List<string> references, SchemaProperties schemaProps, SchemaUpdateProperties updateProps, IOutputAdapter output)
        {
            List<PersistentType> types = Load(assembly, references);
            string connectionString = ConnectionString(schemaProps);
            var script = new StringBuilder();
            var problems = new List<SchemaProblem>();
            string file = null;
            using (DbConnection connection = SqliteDatabase.Open(connectionString))
            {
                Compare(connection, types, updateProps, script, problems);
                if (script.Length > 0)
                {
                    file = WriteScript(assembly, schemaProps, script.ToString(), output);
                    if (schemaProps.Direct)
                        Run(connection, script.ToString(), output);
                }
                else if (output != null)
                    output.LogInfo("The schema is up to date.");
            }
            return Result(file, connectionString, problems);
        }

        public Dictionary<string, object> CreateDatabase(Assembly assembly, List<string> references, SchemaProperties schemaProps, DatabaseCreationProperties dbCreateProps, IOutputAdapter output)
        {
            string connectionString = ConnectionString(schemaProps);
            string path = SqliteDatabase.FilePath(connectionString);
            dbCreateProps.DatabaseExisted = path != null && File.Exists(path);
            if (!dbCreateProps.DatabaseExisted && !dbCreateProps.CheckOnly)
            {
                SqliteDatabase.Open(connectionString).Dispose();
                if (output != null) output.LogInfo("Database created: " + path);
            }
            else if (output != null)
                output.LogInfo("Database " + path + (dbCreateProps.DatabaseExisted ? " exists." : " does not exist."));
            return Result(null, connectionString, new List<SchemaProblem>());
        }

        public Dictionary<string, object> ExecuteScript(Assembly assembly, List<string> references, SchemaProperties schemaProps, SQLExecutionProperties executeProps, IOutputAdapter output)
        {
            string connectionString = ConnectionString(schemaProps);
            string script = File.ReadAllText(executeProps.SQLScriptFile);
            using (DbConnection connection = SqliteDatabase.Open(connectionString))
                Run(connection, script, output);
            return Result(executeProps.SQLScriptFile, connectionString, new List<SchemaProblem>());
        }

        public Dictionary<string, object> DumpSchema(Assembly assembly, List<string> references, SchemaProperties schemaProps, DumpSchemaProperties dumpProps, IOutputAdapter output)
        {
            string connectionString = ConnectionString(schemaProps);
            var dump = new StringBuilder();
            using (DbConnection connection = SqliteDatabase.Open(connectionString))
            using (DbCommand command = SqliteDatabase.Command(connection, "SELECT sql FROM sqlite_master WHERE sql IS NOT NULL AND name NOT LIKE 'sqlite_%' ORDER BY CASE type WHEN 'table' THEN 0 WHEN 'index' THEN 1 WHEN 'view' THEN 2 ELSE 3 END, name"))
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    dump.Append(reader.GetString(0)).Append(";\n");
            }
            string file = Path.GetFullPath(Path.Combine(schemaProps.OutputDir ?? ".", dumpProps.File ?? schemaProps.Out ?? "schema.dump.sql"));
            File.WriteAllText(file, dump.ToString());
            if (output != null) output.LogInfo("Schema dumped to " + file);
            return Result(file, connectionString, new List<SchemaProblem>());
        }

        /// <summary>
        /// Reads the persistent classes; assemblies the entry assembly needs are resolved from the
        /// reference files.
        /// </summary>
        private static List<PersistentType> Load(Assembly assembly, List<string> references)
        {
            ResolveEventHandler resolve = (sender, args) =>
            {
                string name = new AssemblyName(args.Name).Name;
                string file = (references ?? new List<string>()).FirstOrDefault(r => File.Exists(r)
                    && string.Equals(Path.GetFileNameWithoutExtension(r), name, StringComparison.OrdinalIgnoreCase));
                return file == null ? null : Assembly.LoadFrom(file);
            };
            AppDomain.CurrentDomain.AssemblyResolve += resolve;
            try
            {
                return PersistentType.FromAssembly(assembly);
            }
            catch (ReflectionTypeLoadException e)
            {
                Exception cause = e.LoaderExceptions.FirstOrDefault(x => x != null) ?? e;
                throw new AssemblyNotFoundException(Missing(assembly, cause), e);
            }
            catch (Exception e) when (e is FileNotFoundException || e is FileLoadException || e is TypeLoadException)
            {
                throw new AssemblyNotFoundException(Missing(assembly, e), e);
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= resolve;
            }
        }

        private static string Missing(Assembly assembly, Exception cause)
        {
            var notFound = cause as FileNotFoundException;
            string what = notFound != null && notFound.FileName != null ? "Assembly '" + notFound.FileName + "'" : "An assembly";
            return what + " needed by " + assembly.GetName().Name + " could not be loaded (" + cause.Message + "). ";
        }

        private static string ConnectionString(SchemaProperties schemaProps)
        {
            if (schemaProps.Url != null)
                return schemaProps.Url;
            var map = new ExeConfigurationFileMap { ExeConfigFilename = Path.GetFullPath(schemaProps.Config) };
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            ConnectionStringSettings settings = config.ConnectionStrings.ConnectionStrings[schemaProps.ConnectionId];
            if (settings == null)
                throw new ArgumentException("Connection '" + schemaProps.ConnectionId + "' not found in " + schemaProps.Config);
            return settings.ConnectionString;
        }

        private static string CreateTable(PersistentType type)
        {
            var columns = type.Columns.Select(type.ColumnDefinition).ToList();
            columns.Add("PRIMARY KEY (" + string.Join(", ", type.Keys.Select(k => "[" + k.Name + "]")) + ")");
            return "CREATE TABLE [" + type.Table + "] (\n    " + string.Join(",\n    ", columns) + "\n);\n";
        }

        /// <summary>
        /// Adds to the script what the database lacks (a table or a column) and to the problems
        /// what the checks find.
        /// </summary>
        private static void Compare(DbConnection connection, List<PersistentType> types, SchemaUpdateProperties checks, StringBuilder script, List<SchemaProblem> problems)
        {
            foreach (PersistentType type in types)
            {
                var existing = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
                using (DbCommand command = SqliteDatabase.Command(connection, "PRAGMA table_info([" + type.Table + "])"))
                using (DbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        existing[reader["name"].ToString()] = new[] { reader["type"].ToString(), reader["notnull"].ToString(), reader["pk"].ToString() };
                }
                if (existing.Count == 0)
                {
                    script.Append(CreateTable(type));
                    continue;
                }
                foreach (PropertyInfo column in type.Columns)
                {
                    string[] found;
                    if (!existing.TryGetValue(column.Name, out found))
                    {
                        script.Append("ALTER TABLE [").Append(type.Table).Append("] ADD COLUMN ").Append(type.ColumnDefinition(column))
                            .Append(type.AllowsNull(column) ? "" : " DEFAULT " + PersistentType.DefaultValue(column.PropertyType)).Append(";\n");
                        continue;
                    }
                    string where = "Column " + type.Table + "." + column.Name;
                    // Of the update checks, this stub acts on only CheckType, CheckNulls, CheckPK
                    // and CheckExtraColumns. CheckLength, CheckScale, CheckIndex,
                    // CheckExtraIndexes and CheckConstraint are accepted but never read.
                    if (checks.CheckType && !string.Equals(found[0], PersistentType.SqlType(column.PropertyType), StringComparison.OrdinalIgnoreCase))
                        problems.Add(new SchemaProblem(where + " has type " + found[0] + ", the class needs " + PersistentType.SqlType(column.PropertyType), false, "CheckType"));
                    if (checks.CheckNulls && (found[1] == "0") != type.AllowsNull(column))
                        problems.Add(new SchemaProblem(where + (found[1] == "0" ? " allows NULL" : " is NOT NULL") + ", unlike its property", true, "CheckNulls"));
                    if (checks.CheckPK && (found[2] != "0") != type.Keys.Contains(column))
                        problems.Add(new SchemaProblem(where + (found[2] != "0" ? " is" : " is not") + " part of the primary key, unlike its property", false, "CheckPK"));
                }
                if (checks.CheckExtraColumns)
                {
                    foreach (string name in existing.Keys.Where(n => !type.Columns.Any(c => string.Equals(c.Name, n, StringComparison.OrdinalIgnoreCase))))
                        problems.Add(new SchemaProblem("Column " + type.Table + "." + name + " is not mapped by class " + type.ClassType.FullName, true, "CheckExtraColumns"));
                }
            }
        }

        private static string WriteScript(Assembly assembly, SchemaProperties schemaProps, string script, IOutputAdapter output)
        {
            string file = Path.GetFullPath(Path.Combine(schemaProps.OutputDir ?? ".", schemaProps.Out ?? assembly.GetName().Name + ".sql"));
            File.WriteAllText(file, script);
            if (output != null) output.LogInfo("SQL script written to " + file);
            return file;
        }

        private static void Run(DbConnection connection, string script, IOutputAdapter output)
        {
            SqliteDatabase.Execute(connection, script);
            if (output != null) output.LogInfo("SQL script executed on the database.");
        }

        private static Dictionary<string, object> Result(string file, string connectionString, List<SchemaProblem> problems)
        {
            return new Dictionary<string, object> { { "SQLFILE", file }, { "DBURL", connectionString }, { "WARNINGS", problems } };
        }
    }
}
