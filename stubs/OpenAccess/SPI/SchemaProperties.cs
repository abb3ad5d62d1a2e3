// Stand-in: the option holders of the SPI (see README). They are serializable, since SchemaTask
// carries them into a child AppDomain, and their options carry [Argument] for ArgumentParser.
using System;
using Telerik.OpenAccess.SPI.Util;

namespace Telerik.OpenAccess.SPI
{
    [Serializable]
    public class SchemaProperties
    {
        [Argument("Database connection string", "url")]
        public string Url { get; set; }

        [Argument("Name of the connection string in the config file", "name")]
        public string ConnectionId { get; set; }

        [Argument("Application config file holding <connectionStrings>", "filename")]
        public string Config { get; set; }

        [Argument("Name of the generated SQL script (default: <assembly>.sql)", "filename")]
        public string Out { get; set; }

        [Argument("Directory for the generated SQL script (default: current directory)", "directory")]
        public string OutputDir { get; set; }

        [Argument("Execute the generated script on the database", "")]
        public bool Direct { get; set; }
    }

    [Serializable]
    public class SchemaCreateProperties
    {
        [Argument("Drop existing tables first", "")]
        public bool DropTables { get; set; }

        [Argument("Write a comment for each table", "")]
        public bool Comments { get; set; }

        [Argument("Check the database against the classes afterwards", "")]
        public bool Validate { get; set; }

        [Argument("Events to log", "events")]
        public string LogEvents { get; set; }
    }

    [Serializable]
    public class SchemaUpdateProperties
    {
        [Argument("Check constraints", "")]
        public bool CheckConstraint { get; set; }

        [Argument("Report columns the classes do not have (warning)", "")]
        public bool CheckExtraColumns { get; set; }

        [Argument("Report indexes the classes do not have", "")]
        public bool CheckExtraIndexes { get; set; }

        [Argument("Check indexes", "")]
        public bool CheckIndex { get; set; }

        [Argument("Check column lengths", "")]
        public bool CheckLength { get; set; }

        [Argument("Report columns whose nullability differs (warning)", "")]
        public bool CheckNulls { get; set; }

        [Argument("Report primary keys that differ (error)", "")]
        public bool CheckPK { get; set; }

        [Argument("Check column scales", "")]
        public bool CheckScale { get; set; }

        [Argument("Report columns of another type (error)", "")]
        public bool CheckType { get; set; }
    }

    /// <summary>
    /// Crosses AppDomains by reference, so DatabaseExisted set in a child domain reaches the caller.
    /// </summary>
    [Serializable]
    public class DatabaseCreationProperties : MarshalByRefObject
    {
        [Argument("Only check whether the database exists", "")]
        public bool CheckOnly { get; set; }

        public bool DatabaseExisted { get; set; }
    }

    [Serializable]
    public class SQLExecutionProperties
    {
        [Argument("SQL script file to execute", "filename")]
        public string SQLScriptFile { get; set; }
    }

    [Serializable]
    public class DumpSchemaProperties
    {
        [Argument("File the schema is dumped to (default: schema.dump.sql)", "filename")]
        public string File { get; set; }
    }
}
