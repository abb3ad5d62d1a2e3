/*
 * Runs a command-line schema tool. It registers seven option groups with an ArgumentParser, parses
 * the arguments into seven property objects, and checks that the flags fit together. It then runs
 * one schema-adapter operation: database create, SQL execution, schema create, migrate or dump.
 * The property objects are the shared state: ScanArgs fills them, and the command methods pass
 * them on to the adapter. Argument errors give exit code 1 and print the usage text. The adapter's
 * result gives 0, 1 or 2. An exception that escapes while not in debug mode gives 2.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using Telerik.OpenAccess.SPI;
using Telerik.OpenAccess.SPI.Util;

namespace Telerik.OpenAccess.Tools
{
    internal class ILSchema
    {
        /// <summary>
        /// The process exit code is the value that Run returns.
        /// </summary>
        [STAThread]
        private static int Main(String[] args)
        {
            return new ILSchema().Run(args);
        }

        /// <summary>
        /// These instances are filled by argParser.Parse in ScanArgs and later handed unchanged to
        /// the schema adapter, so they must be populated before RunCommand runs.
        /// </summary>
        private readonly ILSchemaProperties toolProps = new ILSchemaProperties();
        private readonly SchemaProperties schemaProps = new SchemaProperties();
        private readonly SchemaCreateProperties schemaCreateProps = new SchemaCreateProperties();
        private readonly SchemaUpdateProperties schemaUpdateProps = new SchemaUpdateProperties();
        private readonly DatabaseCreationProperties dbCreateProps = new DatabaseCreationProperties();
        private readonly SQLExecutionProperties executeProps = new SQLExecutionProperties();
        private readonly DumpSchemaProperties dumpProps = new DumpSchemaProperties();

        /// <summary>
        /// ScanArgs and PrintUsage both use this parser, so Run registers every option group on it
        /// before either is called.
        /// </summary>
        private readonly ArgumentParser argParser = new ArgumentParser();
        private readonly TextWriter outStream = Console.Out;
        private readonly TextWriter errStream = Console.Error;

        private int Run(String[] args)
        {
            // The types registered here belong to the same seven objects that ScanArgs passes to
            // Parse.
            argParser.AddArguments("General options:", toolProps.GetType());

            argParser.AddArguments("Schema options:", schemaProps.GetType());
            argParser.AddArguments("Options for '-create':", schemaCreateProps.GetType());
            argParser.AddArguments("Options for '-migrate':", schemaUpdateProps.GetType());
            argParser.AddArguments("Options for '-databaseCreate':", dbCreateProps.GetType());
            argParser.AddArguments("Options for '-executeSql':", executeProps.GetType());
            argParser.AddArguments("Options for '-dumpSchema':", dumpProps.GetType());

            ShowStartupMessage();

            // Only ArgumentException is turned into an error message, the usage text and exit code
            // 1; any other exception from parsing or checking escapes Run.
            try
            {
                ScanArgs(args);
                CheckArgs();
            }
            catch (ArgumentException exc)
            {
                errStream.WriteLine("\nError: " + exc.Message);
                PrintUsage();
                return 1;
            }

            // Debug lets exceptions escape to the runtime with no exit-code mapping; otherwise
            // they are caught, printed and turned into exit code 2. Either way RunCommand's own
            // return value (0, 1 or 2 from HandleProblems) becomes the exit code.
            int retcode = toolProps.Debug ? RunCommand() : RunCommandWithCatch();

            return retcode;
        }

        /// <summary>
        /// With -help, all other checks are skipped. -executeSql rejects -create, -migrate and
        /// -databaseCreate. -databaseCreate and -dumpSchema each reject -create, -migrate and
        /// -executeSql. Otherwise exactly one of -create and -migrate is required: both give
        /// true^true = false, neither gives false^false = false, and either case throws.
        /// </summary>
        private void CheckArgs()
        {
            if (toolProps.Help) return; // ignore all other parameters, if -help is used
            if (toolProps.ExecuteSql)
            {
                if (toolProps.Create || toolProps.Migrate || toolProps.DatabaseCreate)
                    throw new ArgumentException("Please specify either '-executeSql' or '-migrate/-create/-databaseCreate'");
            } 
            else if (toolProps.DatabaseCreate)
            {
                if (toolProps.Create || toolProps.Migrate || toolProps.ExecuteSql)
                    throw new ArgumentException("Please specify either '-databaseCreate' or '-migrate/-create/-executeSql'");
            }
            else if (toolProps.DumpSchema)
            {
                if (toolProps.Create || toolProps.Migrate || toolProps.ExecuteSql)
                    throw new ArgumentException("Please specify either '-dumpSchema' or '-migrate/-create/-executeSql'");
            }
            else if (!(toolProps.Create ^ toolProps.Migrate))
            {
                throw new ArgumentException("Please specify either '-create' or '-migrate'");
            }

            // Only -dumpSchema may omit the assembly, because DumpSchema falls back to this tool's
            // own assembly.
            if (toolProps.Assembly == null)
            {
                if (!toolProps.DumpSchema)
                    throw new ArgumentException("Please specify assembly filename with '-assembly:<assembly file>'");
            }

            // A connection needs either -url, or both -connectionId and -config. For example,
            // -connectionId without -config and without -url throws.
            if (schemaProps.Url == null)
            {
                if ((schemaProps.ConnectionId == null) || (schemaProps.Config == null))
                    throw new ArgumentException("Please specify database connection URL with '-url:<url>' or connection id and application config file with -connectionId and -config");
            }
        }

        /// <summary>
        /// Turns any exception from the command into printed diagnostics and exit code 2.
        /// </summary>
        private int RunCommandWithCatch()
        {
            try
            {
                return RunCommand();
            }
            catch (Exception exc)
            {
                String msg = exc.Message;
                // For host-connection failures the hint is printed once on its own, before the
                // exception chain below is printed.
                if (msg.IndexOf("Unable to connect to host") >= 0)
                {
                     String helpMsg = "\nTo fix the problem, try the following :  Please ensure that the hostname provided is valid and verify that a computer with this name is running.\n";
                     msg = msg + helpMsg;
                     errStream.WriteLine("\nError: " + msg);
                }
                Exception lastExc = exc;
                // GetBaseException returns the innermost exception, and the innermost one returns
                // itself. So this loop prints the caught exception and then, if it differs, the
                // innermost one, and stops on the second pass.
                do
                {
                    errStream.WriteLine("\r\n---\r\n");
                    errStream.WriteLine("Error: " + exc.Message + "\r\nStackTrace:" + exc.StackTrace + "\r\n");
                    Exception oldExc = exc;
                    exc = exc.GetBaseException();
                    if (object.ReferenceEquals(oldExc, exc)) break;
                    if ((exc == null) || object.ReferenceEquals(exc, lastExc)) break;
                } while (true);
                return 2;
            }
        }

        private int RunCommand()
        {
            // The flag is stored as data in the current AppDomain before any adapter is created,
            // so code that reads this slot during the command sees it.
            AppDomain.CurrentDomain.SetData("VistaDBUseDesignTimeLicense", true);
            // The flags are tested in a fixed order, so the first flag set decides the command. A
            // run with only -help reaches PrintUsage and returns 0.
            if (toolProps.DatabaseCreate)
                return DatabaseCreate();
            if (toolProps.ExecuteSql)
                return ExecuteSql();
            if (toolProps.Create)
                return CreateSchema();
            if (toolProps.Migrate)
                return UpdateSchema();
            if (toolProps.DumpSchema)
                return DumpSchema();

            PrintUsage();
            return 0;
        }

        /// <summary>
        /// Without a result, without a WARNINGS entry, with an entry that is not an IList, or with
        /// an empty list, this returns 0. Each non-null entry is read through reflection. An entry
        /// without a non-null Message is printed with ToString and leaves the code unchanged. A
        /// missing IsWarning counts as true. Example: one warning and one entry with
        /// IsWarning=false give 2. Warnings alone give 1.
        /// </summary>
        private int HandleProblems(Dictionary<string, object> result)
        {
            System.Collections.IList warnings = result != null && result.TryGetValue("WARNINGS", out object entry) ? entry as System.Collections.IList : null;
            if ((warnings == null) || (warnings.Count == 0)) return 0;
            int returnCode = 1; // return warning
            foreach (object error in warnings)
            {
                if (object.ReferenceEquals(error, null)) continue;
                String msg = GetDynamicProperty(error, "Message", null);
                if (msg == null)
                {
                    errStream.WriteLine(error.ToString());
                    continue;
                }
                bool isWarn = GetDynamicProperty(error, "IsWarning", true);
                if (!isWarn) returnCode = 2; // return error
                errStream.WriteLine(msg);
            }
            return returnCode;
        }

        /// <summary>
        /// Looks up a property by name on the object's runtime type, and returns null when no such
        /// property exists.
        /// </summary>
        static object _GetDynamicProperty(object obj, String name)
        {
            var prop = obj.GetType().GetProperty(name);
            if (prop == null) return null;
            return prop.GetValue(obj, null);
        }

        /// <summary>
        /// A null value and a missing property both yield def. A property of another type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        internal static String GetDynamicProperty(object o, String name, String def)
        {
            object obj = _GetDynamicProperty(o, name);
            return obj != null ? (String)obj : def;
        }

        internal static int GetDynamicProperty(object o, String name, int def)
        {
            object obj = _GetDynamicProperty(o, name);
            return obj != null ? (int)obj : def;
        }

        internal static bool GetDynamicProperty(object o, String name, bool def)
        {
            object obj = _GetDynamicProperty(o, name);
            return obj != null ? (bool)obj : def;
        }

        /// <summary>
        /// Assembly.LoadFrom is outside the try, so a failure to load the main assembly is not
        /// caught here. An AssemblyNotFoundException from the adapter is rethrown with a hint by
        /// AssemblyNotFound.
        /// </summary>
        private int DatabaseCreate()
        {
            var schemaAdapter = Backends.GetGenieBackend().GetSchemaAdapter();
            Assembly asm = Assembly.LoadFrom(toolProps.Assembly);
            try
            {
                return HandleProblems(schemaAdapter.CreateDatabase(asm, toolProps.GetReferences(), schemaProps, dbCreateProps, null));
            }
            catch (AssemblyNotFoundException exc)
            {
                AssemblyNotFound(exc);
            }
            return 0;
        }
        
        /// <summary>
        /// Follows the same pattern as DatabaseCreate, but calls Create with the -create options.
        /// </summary>
        private int CreateSchema()
        {
            var schemaAdapter = Backends.GetGenieBackend().GetSchemaAdapter();
            Assembly asm = Assembly.LoadFrom(toolProps.Assembly);
            try
            {
                return HandleProblems(schemaAdapter.Create(asm, toolProps.GetReferences(), schemaProps, schemaCreateProps, null));
            }
            catch (AssemblyNotFoundException exc)
            {
                AssemblyNotFound(exc);
            }
            return 0;
        }

        /// <summary>
        /// Follows the same pattern, but calls Update with the -migrate options.
        /// </summary>
        private int UpdateSchema()
        {
            var schemaAdapter = Backends.GetGenieBackend().GetSchemaAdapter();
            Assembly asm = Assembly.LoadFrom(toolProps.Assembly);
            try
            {
                return HandleProblems(schemaAdapter.Update(asm, toolProps.GetReferences(), schemaProps, schemaUpdateProps, null));
            }
            catch (AssemblyNotFoundException exc)
            {
                AssemblyNotFound(exc);
            }
            return 0;
        }

        /// <summary>
        /// Direct is set to true on the shared schemaProps before the script is passed to the
        /// adapter.
        /// </summary>
        private int ExecuteSql()
        {
            var schemaAdapter = Backends.GetGenieBackend().GetSchemaAdapter();
            Assembly asm = Assembly.LoadFrom(toolProps.Assembly);
            try
            {
                schemaProps.Direct = true;
                return HandleProblems(schemaAdapter.ExecuteScript(asm, toolProps.GetReferences(), schemaProps, executeProps, null));
            }
            catch (AssemblyNotFoundException exc)
            {
                AssemblyNotFound(exc);
            }
            return 0;
        }

        /// <summary>
        /// Direct is set to false here. Without -assembly, the tool's own assembly is handed to the
        /// adapter.
        /// </summary>
        private int DumpSchema()
        {
            var schemaAdapter = Backends.GetGenieBackend().GetSchemaAdapter();
            Assembly asm = toolProps.Assembly == null ? this.GetType().Assembly : Assembly.LoadFrom(toolProps.Assembly);
            try
            {
                schemaProps.Direct = false;
                return HandleProblems(schemaAdapter.DumpSchema(asm, toolProps.GetReferences(), schemaProps, dumpProps, null));
            }
            catch (AssemblyNotFoundException exc)
            {
                AssemblyNotFound(exc);
            }
            return 0;
        }

        /// <summary>
        /// Always throws. The hint is appended straight after exc.Message with no separator. When
        /// not in debug mode, RunCommandWithCatch maps this to exit code 2.
        /// </summary>
        private void AssemblyNotFound(AssemblyNotFoundException exc)
        {
            throw new Exception(exc.Message + "Please make sure that all assemblies referenced by " + toolProps.Assembly + " are passed with '-reference'");
        }

        private void ShowStartupMessage()
        {
            // The version shown is the one from this tool's own assembly.
            Version version = typeof(ILSchema).Assembly.GetName().Version;
            outStream.WriteLine("Telerik AD Telerik Data Access SchemaTool, Version " + version);
            outStream.WriteLine("Copyright (C) 1996-2015 Telerik AD");
        }

        private void PrintUsage()
        {
            outStream.WriteLine(UsageStringHead);
            String options = argParser.GetUsageText();
            outStream.WriteLine(options);
        }

        /// <summary>
        /// Printed above the option text produced by the parser.
        /// </summary>
        private const String UsageStringHead = "\nUsage: VSchema [options]";

        /// <summary>
        /// The array carries the seven property objects whose types Run registered, so Parse can
        /// write each option into its object.
        /// </summary>
        private void ScanArgs(String[] args)
        {
            Object[] varargs = new Object[7];
            varargs[0] = toolProps;
            varargs[1] = schemaProps;
            varargs[2] = schemaCreateProps;
            varargs[3] = schemaUpdateProps;
            varargs[4] = dbCreateProps;
            varargs[5] = executeProps;
            varargs[6] = dumpProps;
            argParser.Parse(args, varargs);
        }
    }

    /// <summary>
    /// Each property tagged with ArgumentAttribute is one general option. Booleans start false,
    /// Assembly starts null, and Reference starts as an empty list.
    /// </summary>
    internal class ILSchemaProperties
    {
        private bool debug = false;
        private bool dbCreate = false;
        private bool create = false;
        private bool migrate = false;
        private bool execute = false;
        private bool dumpschema = false;
        private bool help = false;
        private String assemblyFileName = null;
        /// <summary>
        /// Name of the assembly file
        /// </summary>
        [ArgumentAttribute("Assembly with persistent classes", "filename")]
        internal String Assembly
        {
            get { return assemblyFileName; }
            set { assemblyFileName = value; }
        }

        /// <summary>
        /// Create a new schema
        /// </summary>
        [ArgumentAttribute("Create a new schema", "")]
        internal bool Create
        {
            get { return create; }
            set { create = value; }
        }

        /// <summary>
        /// Migrate an existing schema
        /// </summary>
        [ArgumentAttribute("Migrate an existing schema", "")]
        internal bool Migrate
        {
            get { return migrate; }
            set { migrate = value; }
        }

        /// <summary>
        /// Execute SQL script file
        /// </summary>
        [ArgumentAttribute("Execute an SQL script file", "")]
        internal bool ExecuteSql
        {
            get { return execute; }
            set { execute = value; }
        }

        /// <summary>
        /// Dump schema
        /// </summary>
        [ArgumentAttribute("Dumps a database schema", "")]
        internal bool DumpSchema
        {
            get { return dumpschema; }
            set { dumpschema = value; }
        }

        /// <summary>
        /// Generate database
        /// </summary>
        [ArgumentAttribute("Generates a new database", "")]
        internal bool DatabaseCreate
        {
            get { return dbCreate; }
            set { dbCreate = value; }
        }

        /// <summary>
        /// Display this help
        /// </summary>
        [ArgumentAttribute("Display this help", "")]
        internal bool Help
        {
            get { return help; }
            set { help = value; }
        }

        /// <summary>
        /// Holds file names as untyped entries. GetReferences casts each one to String.
        /// </summary>
        private System.Collections.ArrayList referencedAssemblies = new System.Collections.ArrayList();

        /// <summary>
        /// Name of additional assemblies that should be searched for schema information
        /// </summary>
        [ArgumentAttribute("List of referenced assemblies", "filelist")]
        internal System.Collections.ArrayList Reference
        {
            get { return referencedAssemblies; }
            set { referencedAssemblies = value; }
        }

        /// <summary>
        /// Run this tool in debug mode (for troubleshooting)
        /// </summary>
        [ArgumentAttribute("Run this tool in debug mode (default: false)", true)]
        internal bool Debug
        {
            get { return debug; }
            set { debug = value; }
        }

        /// <summary>
        /// Returns a new typed list, so changes made by the adapter do not touch
        /// referencedAssemblies. A non-string entry makes the foreach cast throw
        /// InvalidCastException.
        /// </summary>
        public List<String> GetReferences()
        {
            List<String> list = new List<String>(referencedAssemblies.Count);
            foreach (String entry in referencedAssemblies)
                list.Add(entry);
            return list;
        }
    }
}
