/*
 * Entry point that picks a window from the first argument: "-sysTray" runs SysTrayOnly,
 * "-showDialog" or no argument runs CheckForm, and any other value throws. Exceptions from setup
 * or from the running form are printed to the console. The finally block always writes the log and
 * prints its path or text.
 */
using System;
using System.Windows.Forms;

namespace Telerik.OpenAccess.AddinInstaller
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)  
        {
           try
           {
              string mode = "-showDialog";
              // Only the first argument is read; any extra ones are ignored.
              if (args.Length > 0)
              {
                 mode = args[0];
              }
              switch (mode)
              {
                 case "-sysTray":
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new SysTrayOnly());
                    break;
                 case "-showDialog":
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new CheckForm());
                    break;
                 default:
                    throw new Exception("Wrong argument: " + mode);
              }
           }
           catch (Exception e)
           {
              Console.WriteLine(e);
              Console.WriteLine();
           }
           finally
           {
              Console.WriteLine(Logger.WriteToFile());
           }
        }
    }
}
