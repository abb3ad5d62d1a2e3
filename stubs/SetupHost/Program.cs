// Stand-in: the setup engine that runs an assembly's installer custom actions (Mono's installutil
// leaves Installer.Context null and calls Install even for /u). Usage:
//   mono SetupHost.exe install|uninstall|rollback <assembly>
// install runs Install then Commit, or Rollback when Install fails; the state Install saves is kept
// in <assembly>.InstallState for a later uninstall or rollback.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace SetupHost
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2 || !new[] { "install", "uninstall", "rollback" }.Contains(args[0]))
            {
                Console.Error.WriteLine("Usage: SetupHost install|uninstall|rollback <assembly>");
                return 1;
            }
            string path = Path.GetFullPath(args[1]), stateFile = path + ".InstallState";
            IDictionary state = File.Exists(stateFile) ? (IDictionary)Load(stateFile) : new Hashtable();
            foreach (Type type in Assembly.LoadFrom(path).GetTypes().Where(t => typeof(Installer).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                if (run == null || !run.RunInstaller) continue;
                var installer = (Installer)Activator.CreateInstance(type);
                installer.Context = new InstallContext(null, new[] { "/assemblypath=" + path, "LogToConsole=true" });
                Console.WriteLine(args[0] + ": " + type.FullName);
                if (args[0] == "install")
                {
                    try
                    {
                        installer.Install(state);
                    }
                    catch
                    {
                        installer.Rollback(state);
                        throw;
                    }
                    installer.Commit(state);
                }
                else if (args[0] == "uninstall")
                    installer.Uninstall(state);
                else
                    installer.Rollback(state);
            }
            if (args[0] == "install")
                using (Stream stream = File.Create(stateFile))
                    new BinaryFormatter().Serialize(stream, state);
            else
                File.Delete(stateFile);
            return 0;
        }

        private static object Load(string stateFile)
        {
            using (Stream stream = File.OpenRead(stateFile))
                return new BinaryFormatter().Deserialize(stream);
        }
    }
}
