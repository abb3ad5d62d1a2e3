// Stand-in: the SPI of the persistence runtime (see README), reduced to what the schema tool calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Telerik.OpenAccess.SPI
{
    /// <summary>
    /// Entry point to the backends; the only one here is the SQLite schema backend.
    /// </summary>
    public static class Backends
    {
        public static GenieBackend GetGenieBackend()
        {
            return new GenieBackend();
        }
    }

    public sealed class GenieBackend
    {
        public ISchemaAdapter GetSchemaAdapter()
        {
            return new SqliteSchemaAdapter();
        }
    }

    /// <summary>
    /// Receives progress and problems; every argument may be null.
    /// </summary>
    public interface IOutputAdapter
    {
        void LogInfo(string msg);
        void LogWarning(string msg, string helpKeyword);
        void LogError(string msg, string helpKeyword);
    }

    /// <summary>
    /// Each call returns "SQLFILE" (the script written, or null), "DBURL" (the connection used) and
    /// "WARNINGS" (a list of SchemaProblem, maybe empty).
    /// </summary>
    public interface ISchemaAdapter
    {
        Dictionary<string, object> Create(Assembly assembly, List<string> references, SchemaProperties schemaProps, SchemaCreateProperties createProps, IOutputAdapter output);
        Dictionary<string, object> Update(Assembly assembly, List<string> references, SchemaProperties schemaProps, SchemaUpdateProperties updateProps, IOutputAdapter output);
        Dictionary<string, object> CreateDatabase(Assembly assembly, List<string> references, SchemaProperties schemaProps, DatabaseCreationProperties dbCreateProps, IOutputAdapter output);
        Dictionary<string, object> ExecuteScript(Assembly assembly, List<string> references, SchemaProperties schemaProps, SQLExecutionProperties executeProps, IOutputAdapter output);
        Dictionary<string, object> DumpSchema(Assembly assembly, List<string> references, SchemaProperties schemaProps, DumpSchemaProperties dumpProps, IOutputAdapter output);
    }

    /// <summary>
    /// One difference between the classes and the database.
    /// </summary>
    [Serializable]
    public sealed class SchemaProblem
    {
        public SchemaProblem(string message, bool isWarning, string helpKeyword)
        {
            Message = message;
            IsWarning = isWarning;
            HelpKeyword = helpKeyword;
        }

        public string Message { get; private set; }
        public bool IsWarning { get; private set; }
        public string HelpKeyword { get; private set; }

        public override string ToString()
        {
            return (IsWarning ? "Warning: " : "Error: ") + Message;
        }
    }

    /// <summary>
    /// A type of the entry assembly needs an assembly that is neither loadable nor referenced.
    /// </summary>
    [Serializable]
    public class AssemblyNotFoundException : Exception
    {
        public AssemblyNotFoundException(string message, Exception inner) : base(message, inner) { }

        protected AssemblyNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
