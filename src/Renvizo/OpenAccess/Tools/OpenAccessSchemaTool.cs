/*
 * MSBuild task that creates or migrates a schema for one assembly. Its public properties are the
 * task parameters: four are stored in toolprops, and most of the others go straight into the
 * option objects held by impl, a SchemaTask. Execute checks the parameters and turns References
 * and ProjectReferences into absolute assembly paths. It then hands everything to impl, which may
 * run the job in a separate AppDomain. Finally it replays impl's buffered messages into the build
 * log through this class's IOutputAdapter methods. The task succeeds only if no error was logged.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Reflection;
using System.Diagnostics;

using Microsoft.Build;
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;

using OpenAccess.SPI;
using OpenAccess.SPI.Util;

namespace Renvizo.OpenAccess.Tools
{
    /// <summary>
    /// class to get hooked into the standard .net MSBuild
    /// </summary>
    public class OpenAccessSchemaTool : Task, IOutputAdapter
    {
        #region Commandline Arguments
        /// <summary>
        /// Help does not stop the task: Execute logs the parameter list and then goes on with
        /// normal validation.
        /// </summary>
        public bool Help
        {
            get { return toolprops.Help; }
            set { toolprops.Help = value; }
        }

        /// <summary>
        /// Execute requires this array to hold exactly one item, the entry assembly to process.
        /// </summary>
        [Required()]
        [Output()]
        public ITaskItem[] Assembly
        {
            get { return toprocess; }
            set { toprocess = value; }
        }

        /// <summary>
        /// Config and ConnectionId live in impl's shared schema properties, so they reach the
        /// adapter for both create and migrate.
        /// </summary>
        [Required()]
        public string Config
        {
            get { return impl.schemaProps.Config; }
            set { impl.schemaProps.Config = value; }
        }

        [Required()]
        public string ConnectionId
        {
            get { return impl.schemaProps.ConnectionId; }
            set { impl.schemaProps.ConnectionId = value; }
        }


        /// <summary>
        /// The next four parameters go to the create options, which SchemaTask uses only when
        /// Create is true.
        /// </summary>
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

        /// <summary>
        /// Output, OutputDir and Direct go to the shared schema properties used by both create and
        /// migrate.
        /// </summary>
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

        /// <summary>
        /// The Check* parameters go to the update options, used only when migrating. Several of
        /// these parameter names differ from the fields they set, e.g. CheckNull sets CheckNulls
        /// and CheckPrimaryKey sets CheckPK.
        /// </summary>
        public bool CheckConstraint
        {
            get { return impl.schemaUpdateProps.CheckConstraint; }
            set { impl.schemaUpdateProps.CheckConstraint = value; }
        }

        public bool CheckExtraColumn
        {
            get { return impl.schemaUpdateProps.CheckExtraColumns; }
            set { impl.schemaUpdateProps.CheckExtraColumns = value; }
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

        /// <summary>
        /// Combined with VerboseMode: above 90 Execute breaks into the debugger, and at 99 or more
        /// the job runs in the build's own domain.
        /// </summary>
        public bool Debug
        {
            get { return toolprops.Debug; }
            set { toolprops.Debug = value; }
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

        /// <summary>
        /// Above 1, the resolved assembly list is logged; higher values matter only together with
        /// Debug.
        /// </summary>
        public int VerboseMode
        {
            get { return verbose; }
            set { verbose = value; }
        }

        /// <summary>
        /// Read-only; Execute fills it from the version of the assembly that defines Backends.
        /// </summary>
        [Output()]
        public string Version
        {
            get { return versionInfo; }
        }

        /// <summary>
        /// Each item is turned into a file path by MakeAbsolutePath.
        /// </summary>
        public ITaskItem[] References
        {
            get
            {
                return references;
            }
            set
            {
                references = value;
            }
        }

        /// <summary>
        /// Each project is built through the build engine, and the outputs of its Build target are
        /// added as references.
        /// </summary>
        public ITaskItem[] ProjectReferences
        {
            get
            {
                return projrefs;
            }
            set
            {
                projrefs = value;
            }
        }

        /// <summary>
        /// The setter ensures a trailing separator because MakeAbsolutePath appends assembly names
        /// directly, so "C:\fw" becomes "C:\fw\".
        /// </summary>
        public string FWPath
        {
            get
            {
                return fwpath;
            }
            set
            {
                fwpath = value;
                if (!(fwpath.EndsWith("\\") || fwpath.EndsWith("/")))
                {
                    fwpath = fwpath + "\\";
                }
            }
        }

        [Output()]
        public string ScriptName
        {
            get
            {
                return scriptName;
            }
            set
            {
                scriptName = value;
            }
        }

        #endregion

        #region Ctor etc
        /// <summary>
        /// Reuses the command-line option holder; this task uses only its Help, Debug, Create and
        /// Migrate values.
        /// </summary>
        internal ILSchemaProperties toolprops;

        /// <summary>
        /// printMeta is never set in this class, so the metadata dumps in MakeAbsolutePath stay off
        /// even in debug mode.
        /// </summary>
        SchemaTask impl = new SchemaTask();
        static bool printMeta = false;

        public OpenAccessSchemaTool()
        {
            toolprops = new ILSchemaProperties();
            // The default framework path is the directory of the assembly that defines Int32.
            // MakeAbsolutePath looks there for references given only by identity.
            FWPath = GetPathOf(typeof(Int32).Assembly);
        }
        #endregion

        #region Task driver code

        /// <summary>
        /// Order: optional debugger break, version banner, optional help, parameter checks,
        /// reference resolution and run, then replay of messages. The return value is derived only
        /// from whether any error reached the log.
        /// </summary>
        public override bool Execute()
        {
            if (Debug)
            {
                if (VerboseMode > 90)
                {
                    Log.LogMessage(MessageImportance.High, Directory.GetCurrentDirectory());
                    Debugger.Break();
                }
            }
            const string coprighttext = ", Copyright (C) 1996-2006 Renvizo";

            // The reported version comes from the backend's assembly, not from this task's
            // assembly.
            Assembly ass = typeof(Backends).Assembly;

            AssemblyName an = ass.GetName();
            versionInfo = an.Version.ToString();

            string cp = "OpenAccess .NET SchemaTool, Version " + versionInfo + coprighttext;
            Log.LogMessage(MessageImportance.High, cp);

            if (Help)
            {
                Log.LogMessage(MessageImportance.Normal, "OpenAccessSchemaTool task help");
                Log.LogMessage(MessageImportance.Normal, "  Config=filename");
                Log.LogMessage(MessageImportance.Normal, "  ConnectionId=name");
                Log.LogMessage(MessageImportance.Normal, "  Assembly=filename");
                Log.LogMessage(MessageImportance.Normal, "  Debug=boolean");
                Log.LogMessage(MessageImportance.Normal, "  VerboseMode=integer");
                Log.LogMessage(MessageImportance.Normal, "  Output=filename");
                Log.LogMessage(MessageImportance.Normal, "  OutputDir=directory");
                Log.LogMessage(MessageImportance.Normal, "  Direct=boolean");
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
                Log.LogMessage(MessageImportance.Normal, "  Output attributes");
                Log.LogMessage(MessageImportance.Normal, "    Version (string)");
                Log.LogMessage(MessageImportance.Normal, "    ScriptName (string)");
            }

            if (toprocess == null || toprocess.Length != 1)
            {
                Log.LogError("Must specify exactly one (entry) assembly.");
                return false;
            }

            // XOR is true only when exactly one flag is set, so both true or both false is
            // rejected.
            if (!(Migrate ^ Create))
            {
                Log.LogError("Must specify either Create=true or Migrate=true");
                return false;
            }

            ITaskItem it = toprocess[0];
            try
            {
                // referencedAssemblies returns null after logging an error, for example when a
                // project reference fails to build. Execute then still returns false because an
                // error is already in the log.
                impl.Setup(Create, it.ItemSpec, referencedAssemblies());

                // The job runs in a separate domain unless Debug is set and VerboseMode is at
                // least 99. For example, Debug with VerboseMode 50 still crosses domains, while
                // Debug with VerboseMode 99 does not.
                bool appdomain = (!Debug || VerboseMode < 99);
                impl.Run(appdomain);
            }
            catch (Exception exc)
            {
                // Exceptions are added to impl's message buffer instead of the log directly, so
                // they come out through DoOutput in order after the job's own messages.
                impl.LogError("" + exc);
            }

            // DoOutput calls back into LogInfo, LogWarning and LogError below; any replayed error
            // makes HasLoggedErrors true, so the task returns false.
            impl.DoOutput(this);
            ScriptName = impl.outputName;
            return !Log.HasLoggedErrors;
        }
        #endregion

        #region Implementation methods
        /// <summary>
        /// Probes a candidate path: it returns the name only if the file exists and loads with
        /// LoadFrom, and returns null on a missing file or any load failure. A successful probe
        /// leaves the assembly loaded in the current domain.
        /// </summary>
        static string GetAssemblyName(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    System.Reflection.Assembly.LoadFrom(filename);
                    return filename;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        string MakeAbsolutePath(ITaskItem i)
        {
            string nam = i.ItemSpec;
            if (Debug && printMeta)
            {
                Log.LogMessage(MessageImportance.Normal, "*****" + nam + "<<<");
                foreach (string m in i.MetadataNames)
                {
                    string mt = "" + m + "=" + i.GetMetadata(m);
                    Log.LogMessage(MessageImportance.Normal, mt);
                }
            }
            if (!File.Exists(nam))
            {
                string path = i.GetMetadata("HintPath");
                if (path != null && path.Length > 0 && File.Exists(path))
                {
                    nam = path;
                }
                else
                {
                    string id = i.GetMetadata("Identity");
                    if (id != null && id.Length > 0)
                    {
                        string spec = i.GetMetadata("SpecificVersion");
                        bool sv = false;
                        if (spec != null && spec.Length > 0)
                        {
                            try
                            {
                                sv = bool.Parse(spec);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        if (sv)
                        {
                            nam = fwpath + id;
                        }
                        else
                        {
                            int firstc = id.IndexOf(", Version=");
                            if (firstc > 0)
                            {
                                id = id.Substring(0, firstc);
                            }
                            nam = fwpath + id;
                        }
                        nam = Path.GetFullPath(nam);
                        string res = GetAssemblyName(nam);
                        if (res != null && res.Length > 0)
                        {
                            nam = res;
                        }
                        else
                        {
                            string nam2 = nam + ".dll";
                            res = GetAssemblyName(nam2);
                            if (res != null && res.Length > 0)
                            {
                                nam = res;
                            }
                        }
                    }
                }
            }
            nam = Path.GetFullPath(nam);
            if (Debug && printMeta)
            {
                Log.LogMessage(MessageImportance.Normal, ">>>>>" + nam);
            }
            return nam;
        }

        /// <summary>
        /// CodeBase is a URI, and Uri.LocalPath turns it into a file path before the directory is
        /// taken.
        /// </summary>
        static string GetPathOf(Assembly ass)
        {
            return Path.GetDirectoryName(new Uri(ass.CodeBase).LocalPath);
        }

        /// <summary>
        /// Plain references are added first without a duplicate check; outputs of built projects
        /// are added only if not already present. The method returns null after logging an error
        /// when the build engine is missing, a project fails to build, or a build reports no target
        /// outputs.
        /// </summary>
        ArrayList referencedAssemblies()
        {
            ArrayList a = new ArrayList();
            if (references != null)
            {
                foreach (ITaskItem i in references)
                {
                    a.Add(MakeAbsolutePath(i));
                }
            }
            if (projrefs != null)
            {
                IBuildEngine be = BuildEngine;
                IDictionary pi = new Hashtable();
                IDictionary ti = new Hashtable();
                foreach (ITaskItem i in projrefs)
                {
                    if (be == null)
                    {
                        Log.LogError("BuildEngine not accessible");
                        return null;
                    }
                    string nam = i.ItemSpec;
                    // A null target list builds the project's default targets with no extra global
                    // properties; target outputs come back in ti, keyed by target name.
                    if (be.BuildProjectFile(nam, null, pi, ti))
                    {
                        if (ti.Count == 0)
                        {
                            Log.LogError("BuildProjectFile did not say what it did.");
                            return null;
                        }
                        ITaskItem[] built = (ITaskItem[])ti["Build"];
                        if (built == null)
                        {
                            Log.LogWarning("Build metadata not given");
                        }
                        else
                        {
                            foreach (ITaskItem item in built)
                            {
                                string nam2 = MakeAbsolutePath(item);
                                if (!a.Contains(nam2))
                                {
                                    a.Add(nam2);
                                }
                            }
                        }
                    }
                    else
                    {
                        Log.LogError("SubProject " + nam + " failed to build.");
                        return null;
                    }
                    // pi and ti are reused for every project, so they are emptied before the next
                    // build fills them.
                    ti.Clear();
                    pi.Clear();
                }
            }
            if (verbose > 1)
            {
                LogInfo("Assemblies given:");
                foreach (string s in a)
                {
                    LogInfo("  " + s);
                }
            }
            return a;
        }

        /// <summary>
        /// These three methods implement IOutputAdapter and are the target of impl.DoOutput,
        /// forwarding each buffered message to the MSBuild log at the matching level.
        /// </summary>
        public void LogInfo(string m)
        {
            Log.LogMessage(MessageImportance.Normal, m);
        }

        public void LogWarning(string m)
        {
            Log.LogWarning(m);
        }

        public void LogError(string m)
        {
            Log.LogError(m);
        }
        #endregion

        #region  Implementation fields
        private ITaskItem[] toprocess;
        private int verbose;
        private string versionInfo;
        private ITaskItem[] references;
        private ITaskItem[] projrefs;
        private string fwpath;
        private string scriptName;
        #endregion
    }
}
