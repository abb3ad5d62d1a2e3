/*
 * Runs as an MSBuild task that, for one entry assembly, creates, migrates or dumps a database
 * schema, creates a database, or executes an SQL script. Most task properties write straight into
 * the property objects held by impl and toolprops. Execute checks that the chosen mode flags fit
 * together, gathers reference paths from References and from building ProjectReferences, and hands
 * everything to impl.Setup and impl.Run. The DataDirectory value is placed in the current
 * AppDomain for the run and restored afterwards. Results come back through impl.DoOutput, which
 * gets this task as its output adapter, and through the ScriptName, DatabaseURL, Version and
 * CheckExistence outputs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Telerik.OpenAccess.SPI;

namespace Telerik.OpenAccess.Tools
{
    /// <summary>
    /// Deriving from AppDomainIsolatedTask lets MSBuild create the task in its own AppDomain, so
    /// the AppDomain data that Execute reads and writes belongs to that domain.
    /// </summary>
    public class OpenAccessSchemaTool : AppDomainIsolatedTask, IOutputAdapter
    {
        /// <summary>
        /// Holds the mode flags exposed as task properties (Help, Debug, Create, Migrate,
        /// DumpSchema, ExecuteSql); it is created in the constructor before MSBuild sets any
        /// property.
        /// </summary>
        internal ILSchemaProperties toolprops;
        /// <summary>
        /// Created with the task, so the properties MSBuild sets before Execute land directly in
        /// its property objects.
        /// </summary>
        private readonly SchemaTask impl = new SchemaTask();
        private const string taskName = "Telerik.OpenAccessSchemaTool";
        private const string category = "Telerik.OpenAccess Schema Tool";
        /// <summary>
        /// Set by every LogError overload here. They raise events through BuildEngine rather than
        /// Log, so Log.HasLoggedErrors does not count them, and Execute checks both.
        /// </summary>
        private bool hasLoggedErrors = false;
        private string dataDir;

        private ITaskItem[] toprocess = null;
        private bool interactive = false;
        /// <summary>
        /// Above 1, the resolved assembly paths are listed. With Debug, above 90 breaks into the
        /// debugger, and 99 or more runs without crossing domains.
        /// </summary>
        private int verbose = 0;

        private string versionInfo;
        private ITaskItem[] references;
        private ITaskItem[] projrefs;
        private string fwpath;
        private string scriptName;
        private string url;
        private bool dbCreate;

        /// <summary>
        /// Static switch that, together with Debug, makes MakeAbsolutePath log every metadata entry
        /// of each item and the path it resolved to.
        /// </summary>
        public static bool PrintMeta = false;

        public OpenAccessSchemaTool()
        {
            toolprops = new ILSchemaProperties();
            // Defaults to the directory of the assembly that defines int. The FWPath setter
            // appends a separator, so MakeAbsolutePath can form paths as fwpath + name.
            FWPath = GetPathOf(typeof (int).Assembly);
        }

        public override bool Execute()
        {
            // Logs the working directory and calls Debugger.Break before any work, so a debugger
            // can be attached at the start of the task.
            if (Debug && VerboseMode > 90)
            {
                Log.LogMessage(MessageImportance.High, Directory.GetCurrentDirectory());
                System.Diagnostics.Debugger.Break();
            }

            // Read before any check, so the Version output is filled even when Execute fails
            // below.
            Version vers = typeof(Backends).Assembly.GetName().Version;
            versionInfo = vers.ToString();
            // Only logs the parameter list and does not return, so the entry-assembly check below
            // still runs and fails if no assembly is given.
            if (Help)
            {
                Log.LogMessage(MessageImportance.Normal, "SchemaTool task help");
                Log.LogMessage(MessageImportance.Normal, "  Config=filename");
                Log.LogMessage(MessageImportance.Normal, "  ConnectionId=name");
                Log.LogMessage(MessageImportance.Normal, "  Assembly=filename");
                Log.LogMessage(MessageImportance.Normal, "  Debug=boolean");
                Log.LogMessage(MessageImportance.Normal, "  FWPath=directoryname");
                Log.LogMessage(MessageImportance.Normal, "  VerboseMode=integer");
                Log.LogMessage(MessageImportance.Normal, "  Output=filename");
                Log.LogMessage(MessageImportance.Normal, "  OutputDir=directory");
                Log.LogMessage(MessageImportance.Normal, "  References=<file items>");
                Log.LogMessage(MessageImportance.Normal, "  Direct=boolean");
                Log.LogMessage(MessageImportance.Normal, "  DumpSchema=boolean");
                Log.LogMessage(MessageImportance.Normal, "  DataDirectory=directory");
                Log.LogMessage(MessageImportance.Normal, "  Create=boolean");
                Log.LogMessage(MessageImportance.Normal, "    Comments=boolean");
                Log.LogMessage(MessageImportance.Normal, "    DropTables=boolean");
                Log.LogMessage(MessageImportance.Normal, "    Validate=boolean");
                Log.LogMessage(MessageImportance.Normal, "    LogEvents=string");
                Log.LogMessage(MessageImportance.Normal, "  Migrate=boolean");
                Log.LogMessage(MessageImportance.Normal, "    CheckConstraint=boolean");
                Log.LogMessage(MessageImportance.Normal, "    CheckExtraColumn=boolean");
                Log.LogMessage(MessageImportance.Normal, "    CheckIndex=boolean");
                Log.LogMessage(MessageImportance.Normal, "    CheckLength=boolean");
                Log.LogMessage(MessageImportance.Normal, "    CheckNull=boolean");
                Log.LogMessage(MessageImportance.Normal, "    CheckPrimaryKey=boolean");
                Log.LogMessage(MessageImportance.Normal, "    CheckScale=boolean");
                Log.LogMessage(MessageImportance.Normal, "    CheckType=boolean");
                Log.LogMessage(MessageImportance.Normal, "  DatabaseCreate=boolean");
                Log.LogMessage(MessageImportance.Normal, "    CheckExistence=boolean (input/output)");
                Log.LogMessage(MessageImportance.Normal, "  ExecuteSql=boolean");
                Log.LogMessage(MessageImportance.Normal, "    ScriptName=filename");
                Log.LogMessage(MessageImportance.Normal, "  Output attributes");
                Log.LogMessage(MessageImportance.Normal, "    Version (string)");
                Log.LogMessage(MessageImportance.Normal, "    ScriptName (string)");
                Log.LogMessage(MessageImportance.Normal, "    DatabaseURL (string)");
            }

            // Exactly one item is accepted because only toprocess[0] is used below; a null array
            // or two items both fail here.
            if (toprocess == null || toprocess.Length != 1)
            {
                LogError("Must specify exactly one (entry) assembly. (see Help=true)",
                         "EntryAssemblyMissing");
                return false;
            }

            // Mode checks go from the most exclusive flag down. ExecuteSql excludes all other
            // modes, DatabaseCreate excludes Create, Migrate and DumpSchema, and DumpSchema
            // excludes Create and Migrate. For example, DumpSchema=true with Create=true fails at
            // the DumpSchema branch.
            if (this.ExecuteSql)
            {
                if (Migrate || Create || DatabaseCreate || DumpSchema)
                {
                    LogError("Must specify either ExecuteSql=true or Create/Migrate/DatabaseCreate/DumpSchema=true.",
                         "ExecuteSqlOrCreateOrMigrateOrDatabaseCreate");
                    return false;
                }
                // The script must already exist. Its name becomes impl.outputName, which is copied
                // back into ScriptName after DoOutput.
                if (string.IsNullOrEmpty(ScriptName) || !System.IO.File.Exists(ScriptName))
                {
                    LogError("Must specify ScriptName=<filename> with the name of an existing sql script file.",
                         "NoSqlScriptFileName");
                    return false;
                }
                impl.outputName = ScriptName;
            }
            else if (DatabaseCreate)
            {
                if (Migrate || Create || DumpSchema)
                {
                    LogError("Must specify either DatabaseCreate=true or Create/Migrate/DumpSchema=true. (see Help=true)",
                         "DatabaseCreateOrCreateOrMigrate");
                    return false;
                }
            }
            else if (DumpSchema)
            {
                if (Migrate || Create)
                {
                    LogError("Must specify either DumpSchema=true or Create/Migrate=true. (see Help=true)",
                         "DatabaseCreateOrCreateOrMigrate");
                    return false;
                }
            }
            else if (Migrate == Create)
            {
                // Reached only when ExecuteSql, DatabaseCreate and DumpSchema are all false.
                // Migrate == Create holds when both are false or both are true, so exactly one of
                // the two must be set.
                LogError("Must specify either Create=true or Migrate=true. (see Help=true)",
                         "DatabaseCreateOrCreateOrMigrate");
                return false;
            }

            // Captured before anything changes it, so the finally block below can put the domain's
            // previous value back.
            object oldDataDir = AppDomain.CurrentDomain.GetData("DataDirectory");
            // A DataDirectory equal to the one already present is accepted. Any other value
            // conflicts, and so does any existing value that is not an equal string, since Equals
            // compares the string with an object.
            if (DataDirectory != null && oldDataDir != null && !DataDirectory.Equals(oldDataDir))
            {
                LogError("Must not specify DataDirectory as it is already given with '" + oldDataDir + "'.",
                         "DataDirectoryInconsistent");
                return false;
            }
            // DomainCrosser.CrossDomainRun reads this "DataDirectory" entry and copies it into the
            // child domain through SetDataDirectory.
            if (DataDirectory != null)
                SetDataDirectory(AppDomain.CurrentDomain, DataDirectory);

            ITaskItem entryAssemb = toprocess[0];
            try
            {
                // referencedAssemblies may build project references. When a step fails, it logs
                // through Log and returns null, and that null is passed on to Setup.
                impl.Setup(Create, Migrate, DatabaseCreate, ExecuteSql, DumpSchema, entryAssemb.ItemSpec,
                           referencedAssemblies(), Interactive);
                // Crosses domains unless Debug is on and VerboseMode is at least 99. For example,
                // Debug=true with VerboseMode=99 gives false, so the work runs in this domain
                // where a debugger can step into it.
                bool performCrossDomain = !Debug || VerboseMode < 99;
                impl.Run(performCrossDomain);
            }
            catch (System.Configuration.ConfigurationException e)
            {
                // Configuration errors keep the file name and line the exception carries, so the
                // build error points into the configuration file.
                LogError(e.Message, e.HelpLink, e.Filename, e.Line);
            }
            catch (Exception e)
            {
                // Any other failure is logged as the outer message plus the innermost exception
                // with its position parsed from the stack trace.
                LogError(e);
            }
            finally
            {
                // Restored only when this task set its own value. If the domain had no value
                // before, oldDataDir is null and null is stored back.
                if (DataDirectory != null)
                    AppDomain.CurrentDomain.SetData("DataDirectory", oldDataDir);
            }

            // Runs even after Setup or Run threw, because both exception paths are caught above,
            // so whatever impl gathered is still reported.
            impl.DoOutput(this);
            // Overwrites the ScriptName output with impl.outputName. In ExecuteSql mode that is
            // the input script name assigned earlier.
            ScriptName = impl.outputName;
            url = impl.dburl;
            // Must provide a warning event, not just a message.
            if (ScriptName != null && !ExecuteSql && !DumpSchema)
                base.BuildEngine.LogWarningEvent(
                    new BuildWarningEventArgs(category, "",
                    ScriptName, 1, 1, 0, 0, "SQL script file generated containing database schema migration statements",
                    "Schema Tool", taskName));

            // Fails when errors went through Log (as in referencedAssemblies) or through this
            // class's own LogError overloads, which only the hasLoggedErrors flag records.
            return !Log.HasLoggedErrors && !hasLoggedErrors;
        }

        internal static void SetDataDirectory(AppDomain domain, string datadir)
        {
            // The FileIOPermission for path discovery on the directory is the permission the
            // runtime demands when this value is later read with GetData.
            domain.SetData("DataDirectory", datadir, new FileIOPermission(FileIOPermissionAccess.PathDiscovery, datadir));
        }

        /// <summary>
        /// Used as a probe. It returns the filename unchanged when the file exists and
        /// Assembly.LoadFrom succeeds, and null when the file is missing or loading throws. A
        /// successful probe leaves the assembly loaded in the current domain.
        /// </summary>
        private static string GetAssemblyName(string filename)
        {
            try
            {
                if (!System.IO.File.Exists(filename))
                    return null;
                Assembly ass = System.Reflection.Assembly.LoadFrom(filename);
                GC.KeepAlive(ass);
                return filename;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Resolves a reference item in this order: the ItemSpec if it names an existing file, then
        /// an existing HintPath, then a path built from the Identity metadata under fwpath. The
        /// result is always made absolute.
        /// </summary>
        private string MakeAbsolutePath(ITaskItem i)
        {
            string v = i.ItemSpec;
            if (Debug && PrintMeta)
            {
                Log.LogMessage(MessageImportance.Normal, "*****" + v + "<<<");
                foreach (string s in i.MetadataNames)
                {
                    Log.LogMessage(MessageImportance.Normal, s + "=" + i.GetMetadata(s));
                }
            }

            if (!File.Exists(v))
            {
                string hp = i.GetMetadata("HintPath");
                if (!String.IsNullOrEmpty(hp) && File.Exists(hp))
                {
                    v = hp;
                }
                else
                {
                    string id = i.GetMetadata("Identity");
                    if (!String.IsNullOrEmpty(id))
                    {
                        // An empty or unparseable SpecificVersion counts as false, because the
                        // FormatException is swallowed.
                        string spv = i.GetMetadata("SpecificVersion");
                        bool spvbool = false;
                        if (!String.IsNullOrEmpty(spv))
                            try
                            {
                                spvbool = Boolean.Parse(spv);
                            }
                            catch (FormatException)
                            { }
                        if (spvbool)
                        {
                            v = fwpath + id;
                        }
                        else
                        {
                            int x = id.IndexOf(", Version=",
                                               StringComparison.Ordinal);
                            if (x > 0)
                                id = id.Substring(0, x);
                            // Append the path, even though no specific version was needed.
                            // The caller may have looked up the wrong one.
                            v = fwpath + id;
                        }
                        // Probes the bare path first, then the same path with ".dll" appended. If
                        // neither loads, v stays the fwpath-based path even though no file was
                        // found.
                        v = Path.GetFullPath(v);
                        string checkout = GetAssemblyName(v);
                        if (!String.IsNullOrEmpty(checkout))
                            v = checkout;
                        else
                        {
                            string withext = v + ".dll";
                            checkout = GetAssemblyName(withext);
                            if (!String.IsNullOrEmpty(checkout))
                                v = checkout;
                        }
                    }
                }
            }
            // An item with no usable HintPath or Identity keeps its ItemSpec, which is then made
            // absolute against the current directory.
            v = Path.GetFullPath(v);
            if (Debug && PrintMeta)
            {
                Log.LogMessage(MessageImportance.Normal, ">>>>>" + v);
            }
            return v;
        }

        private static string GetPathOf(Assembly ass)
        {
            // CodeBase is a file URI, so Uri.LocalPath turns it into a local path, UNC shares
            // included, before taking its directory.
            return Path.GetDirectoryName(new Uri(ass.CodeBase).LocalPath);
        }

        /// <summary>
        /// Paths from References are added without deduplication. Outputs of project references are
        /// added only when not already present. Returns null after logging an error if any project
        /// reference cannot be built or reports nothing.
        /// </summary>
        private List<string> referencedAssemblies()
        {
            List<string> assemblyPaths = new List<string>();
            // Add the locally referenced assemblies
            if (this.references != null)
            {
                foreach (ITaskItem i in references)
                    assemblyPaths.Add(MakeAbsolutePath(i));
            }

            // Add the assemblies built as a result of building the referenced projects
            if (projrefs != null)
            {
                IBuildEngine bm = base.BuildEngine;
                // Both dictionaries are reused and cleared after each project, so the Count check
                // and the "Build" lookup see only the current project's outputs.
                IDictionary globalProperties = new Hashtable();
                IDictionary targetOutputs = new Hashtable();
                foreach (ITaskItem i in projrefs)
                {
                    if (bm == null)
                    {
                        // Checked inside the loop, so a missing BuildEngine only matters when
                        // project references are given.
                        Log.LogError("BuildEngine not accessible", null, 0);
                        return null;
                    }
                    string bfile = i.ItemSpec;
                    // A null target list builds the project's default targets. targetOutputs is
                    // filled per target name, which is why the outputs are read under "Build".
                    if (!bm.BuildProjectFile(bfile, null, globalProperties, targetOutputs))
                    {
                        Log.LogError("SubProject " + bfile + " failed to build.", null, 0);
                        return null;
                    }
                    else if (targetOutputs.Count == 0)
                    {
                        Log.LogError("BuildProjectFile did not say what it did.", bfile, 0);
                        return null;
                    }
                    var tgt = (ITaskItem[]) targetOutputs["Build"];
                    if (tgt == null)
                        Log.LogWarning("Build metadata not given");
                    else
                        foreach (ITaskItem ft in tgt)
                        {
                            string fl = MakeAbsolutePath(ft);
                            // Avoids adding a project output twice when it is already listed by
                            // References or by an earlier project.
                            if (!assemblyPaths.Contains(fl))
                                assemblyPaths.Add(fl);
                        }
                    targetOutputs.Clear();
                    globalProperties.Clear();
                }
            }
            if (verbose > 1)
            {
                LogInfo("Assemblies given:");
                foreach (string path in assemblyPaths)
                    LogInfo("  " + path);
            }
            return assemblyPaths;
        }

        public void LogInfo(string msg)
        {
            // Sent straight to BuildEngine at Normal importance, tagged with the task's category
            // and name.
            BuildMessageEventArgs message = new BuildMessageEventArgs(msg, category, taskName,
                                                                      MessageImportance.Normal);
            base.BuildEngine.LogMessageEvent(message);
        }

        public void LogWarning(string msg, string hlp)
        {
            // Carries no file or line, so the build shows it without a source location.
            BuildWarningEventArgs warning = new BuildWarningEventArgs(category, null, null,
                                                                      0, 0, 0, 0, msg, hlp, taskName);
            base.BuildEngine.LogWarningEvent(warning);
        }

        public void LogError(string msg, string hlp)
        {
            LogError(msg, hlp, null, 0);
        }

        /// <summary>
        /// Logs the outer message, then the innermost exception with a parsed location. When e has
        /// no inner exception, GetBaseException returns e itself, so the same message appears
        /// twice, the second time with a position.
        /// </summary>
        public void LogError(Exception e)
        {
            LogError(e.Message, e.HelpLink, null, 0);
            Exception innerEx = e.GetBaseException();
            int ln = 0; string fn = null;
            CalculatePosition(innerEx, ref ln, ref fn);
            LogError(innerEx.Message, innerEx.HelpLink, fn, ln);
        }

        private static void CalculatePosition(Exception innerEx, ref int linenumber, ref string filename)
        {
            int x = innerEx.StackTrace.IndexOf("\r\n");
            if (x != -1)
            {
                string s1 = innerEx.StackTrace.Substring(0, x);
                x = s1.IndexOf(":line "); // Risky, language dependant
                if (x != -1)
                {
                    linenumber = Convert.ToInt32(s1.Substring(x + 6));
                    int y = s1.IndexOf(" in ");  // Risky, language dependant
                    if (y != -1)
                        filename = s1.Substring(y + 4, x - (y + 4));
                }
            }
        }

        public void LogError(string msg, string hlp, string file, int lineNumber)
        {
            BuildErrorEventArgs error = new BuildErrorEventArgs(category, null, file, lineNumber, 0,
                                                                0, 0, msg, hlp, taskName);
            base.BuildEngine.LogErrorEvent(error);
            // Recorded here because these errors bypass Log, so Execute's final
            // Log.HasLoggedErrors check alone would miss them.
            hasLoggedErrors = true;
        }

        // ------------------------------------------------------------------ Config properties
        public bool Help
        {
            get { return toolprops.Help; }
            set { toolprops.Help = value; }
        }

        public string DataDirectory
        {
            get { return dataDir; }
            set { dataDir = value; }
        }

        /// <summary>
        /// Marked Required and Output, but Execute still rejects any count other than one item.
        /// </summary>
        [Output, Required]
        public ITaskItem[] Assembly
        {
            get { return toprocess; }
            set { toprocess = value; }
        }

        [Required]
        public string Config
        {
            // Forwarded to impl.schemaProps, so no value is stored on the task itself.
            get { return impl.schemaProps.Config; }
            set { impl.schemaProps.Config = value; }
        }

        [Required]
        public string ConnectionId
        {
            get { return impl.schemaProps.ConnectionId; }
            set { impl.schemaProps.ConnectionId = value; }
        }

        public bool Comments
        {
            get { return impl.schemaCreateProps.Comments; }
            set { impl.schemaCreateProps.Comments = value; }
        }

        public bool DropTables
        {
            get { return impl.schemaCreateProps.DropTables; }
            set { impl.schemaCreateProps.DropTables = value; }
        }

        public bool Validate
        {
            get { return impl.schemaCreateProps.Validate; }
            set { impl.schemaCreateProps.Validate = value; }
        }

        public string LogEvents
        {
            get { return impl.schemaCreateProps.LogEvents; }
            set { impl.schemaCreateProps.LogEvents = value; }
        }

        public string Output
        {
            get { return impl.schemaProps.Out; }
            set { impl.schemaProps.Out = value; }
        }

        public string OutputDir
        {
            get { return impl.schemaProps.OutputDir; }
            set { impl.schemaProps.OutputDir = value; }
        }

        public bool Direct
        {
            get { return impl.schemaProps.Direct; }
            set { impl.schemaProps.Direct = value; }
        }

        public bool CheckConstraint
        {
            get { return impl.schemaUpdateProps.CheckConstraint; }
            set { impl.schemaUpdateProps.CheckConstraint = value; }
        }

        public bool CheckExtraColumn
        {
            // The task property name differs from the forwarded property name, and both refer to
            // the same setting.
            get { return impl.schemaUpdateProps.CheckExtraColumns; }
            set { impl.schemaUpdateProps.CheckExtraColumns = value; }
        }

        public bool CheckExtraIndex
        {
            get { return impl.schemaUpdateProps.CheckExtraIndexes; }
            set { impl.schemaUpdateProps.CheckExtraIndexes = value; }
        }

        public bool CheckIndex
        {
            get { return impl.schemaUpdateProps.CheckIndex; }
            set { impl.schemaUpdateProps.CheckIndex = value; }
        }

        public bool CheckLength
        {
            get { return impl.schemaUpdateProps.CheckLength; }
            set { impl.schemaUpdateProps.CheckLength = value; }
        }

        public bool CheckNull
        {
            get { return impl.schemaUpdateProps.CheckNulls; }
            set { impl.schemaUpdateProps.CheckNulls = value; }
        }

        public bool CheckPrimaryKey
        {
            get { return impl.schemaUpdateProps.CheckPK; }
            set { impl.schemaUpdateProps.CheckPK = value; }
        }

        public bool CheckScale
        {
            get { return impl.schemaUpdateProps.CheckScale; }
            set { impl.schemaUpdateProps.CheckScale = value; }
        }

        public bool CheckType
        {
            get { return impl.schemaUpdateProps.CheckType; }
            set { impl.schemaUpdateProps.CheckType = value; }
        }

        public bool Debug
        {
            get { return toolprops.Debug; }
            set { toolprops.Debug = value; }
        }

        public bool DumpSchema
        {
            get { return toolprops.DumpSchema; }
            set { toolprops.DumpSchema = value; }
        }

        public bool Create
        {
            get { return toolprops.Create; }
            set { toolprops.Create = value; }
        }

        public bool Migrate
        {
            get { return toolprops.Migrate; }
            set { toolprops.Migrate = value; }
        }

        public bool ExecuteSql
        {
            get { return toolprops.ExecuteSql; }
            set { toolprops.ExecuteSql = value; }
        }

        public bool Interactive
        {
            get { return interactive; }
            set { interactive = value; }
        }

        public int VerboseMode
        {
            get { return verbose; }
            set { verbose = value; }
        }

        [Output]
        public string Version
        {
            // Only filled once Execute has run, and has no setter, so MSBuild can only read it.
            get { return versionInfo; }
        }

        public ITaskItem[] References
        {
            get { return references; }
            set { references = value; }
        }

        public ITaskItem[] ProjectReferences
        {
            get { return projrefs; }
            set { projrefs = value; }
        }

        public string FWPath
        {
            get { return fwpath; }
            set
            {
                // Appends the platform separator unless the value already ends in a slash or
                // backslash. For example, "C:\fw" becomes "C:\fw\", so MakeAbsolutePath can
                // concatenate names directly.
                fwpath = value;
                if (!fwpath.EndsWith("\\") && !fwpath.EndsWith("/"))
                    fwpath += Path.DirectorySeparatorChar;
            }
        }

        [Output]
        public string ScriptName
        {
            get { return scriptName; }
            set { scriptName = value; }
        }

        [Output]
        public string DatabaseURL
        {
            get { return url; }
            set { url = value; }
        }

        public bool DatabaseCreate
        {
            get { return dbCreate; }
            set { dbCreate = value; }
        }

        [Output]
        public bool CheckExistence
        {
            get { return impl.dbCreateProps.DatabaseExisted; }
            set { impl.dbCreateProps.CheckOnly = value; }
        }
    }
}
