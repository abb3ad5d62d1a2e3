using System;
using System.Collections;
using System.IO;
using System.Security;
using System.Security.Policy;
using System.Security.Permissions;

namespace Telerik.OpenAccess.Tools
{
    /// <summary>
    /// Runs Perform either in this domain or in a fresh child AppDomain; serializable so it can be
    /// copied into the child, with results coming back through a static table in the parent.
    /// </summary>
    [Serializable]
    public abstract class DomainCrosser
    {
        private AppDomain parentDomain;
        private int myId;

        protected abstract void Perform();
        [Serializable]
        public sealed class Result
        {
            internal object result;
            internal int id;

            internal Result(object o, int i)
            {
                result = o; id  = i;
            }

            public void PushResult()
            {
                DomainCrosser.Push(this);
            }
        }

        protected virtual object StoreResult()
        {
            return null;
        }

        protected virtual void LoadResult(object o)
        { }

        protected virtual void AfterDomainClosed()
        { }

        public void Run(bool cross)
        {
            if(cross)
                CrossDomainRun();
            else
                Perform();
        }

        /// <summary>
        /// Runs inside the child domain; the result is stored and sent back even when Perform
        /// throws, so the parent still gets partial output.
        /// </summary>
        public void InAnotherDomain()
        {
            try
            {
                Perform();
            }
            finally
            {
                object result = StoreResult();
                if(result != null)
                {
                    var r = new Result(result, myId);
                    // The callback runs in the parent domain, so Push writes into the parent's
                    // static table and not into the child's copy.
                    parentDomain.DoCallBack(r.PushResult);
                }
            }
        }

        private static readonly Hashtable results = new Hashtable();
        private static int cnt = 1;

        /// <summary>
        /// Turns the CodeBase URI into the local path of its directory, UNC shares included.
        /// </summary>
        private string ObtainApplicationBase()
        {
            return Path.GetDirectoryName(new Uri(GetType().Assembly.CodeBase).LocalPath);
        }

        private void CrossDomainRun()
        {
            // We cannot just use the DataDirectory variable directly, since
            // it is not serializable (even when we mark it serializable as
            // well; the data may be to large for a data transfer):
            parentDomain = AppDomain.CurrentDomain;
            var oldDataDir = parentDomain.GetData("DataDirectory") as string;

            // The id pairs this run with its result in the shared table, keeping concurrent runs
            // apart.
            myId = ResultID();
            var setup = new AppDomainSetup();
            // A single-domain loader keeps assemblies loaded by the child from being shared with
            // the build process.
            setup.LoaderOptimization = LoaderOptimization.SingleDomain;
            setup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            setup.ApplicationBase = ObtainApplicationBase();
            var childDomain = AppDomain.CreateDomain("SchemaToolDomain",  null, setup);
            // The DataDirectory is passed on as a string, because the child domain does not
            // inherit the parent's domain data.
            if (oldDataDir != null)
                OpenAccessSchemaTool.SetDataDirectory(childDomain, oldDataDir);
            ResolveEventHandler o = ResolveAssemblyEventHandler;
            try
            {
                // While the callback runs, the parent must resolve this tool's assembly, which it
                // may have loaded from a location outside its probing path.
                AppDomain.CurrentDomain.AssemblyResolve += o;
                childDomain.DoCallBack(InAnotherDomain);
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= o;
                // The child is unloaded before the result is read, so assemblies it loaded are
                // released first.
                AppDomain.Unload(childDomain);
                LoadResult(Pop(myId));
                AfterDomainClosed();
            }
        }

        // We want to be able to remote some class that is 
        // loaded from another location (another repleacement
        // for LoaderOptimization(LoaderOptimization.MultiDomainHost)
        // and also does not affect the log location).
        public System.Reflection.Assembly ResolveAssemblyEventHandler(object sender,
                                                          ResolveEventArgs args)
        {
            // Only the simple name is compared, so any version or culture of this assembly's name
            // is satisfied with the loaded copy.
            var req = args.Name;
            int x = req.IndexOf(',');
            if(x > 0)
                req = req.Substring(0, x);
            System.Reflection.Assembly us =GetType().Assembly;
            if(us.GetName().Name == req)
                return us;

            return null;
        }

        internal static void Push(Result r)
        {
            lock (results)
            {
                results[r.id] = r;
            }
        }

        internal static object Pop(int i)
        {
            lock (results)
            {
                if (results.ContainsKey(i))
                {
                    var r = (Result) results[i];
                    results.Remove(i);
                    return r.result;
                } 
            }
            return null;
        }

        /// <summary>
        /// Ids start at 2 and are incremented under the same lock as the table.
        /// </summary>
        private static int ResultID()
        {
            lock(results)
            {
                return ++cnt;
            }
        }
    }

    // Serializable class for messages to be sent ahead, to simplify the 
    // processing and avoid processing logic level to understand too much of its structure.
    [Serializable]
    internal sealed class Msg
    {
        public string val;
        public int kind;
        public string help;

        /// <summary>
        /// Kind is stored as given; its values are interpreted by the code that reads the message.
        /// </summary>
        internal Msg(string s, int k, string h)
        {
            val = s;
            kind = k;
            help = h;
        }
    }
}
