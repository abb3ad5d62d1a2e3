/*
 * Collects messages in process-wide static lists and renders them as text. Each Add method appends
 * a line to the combined list, prefixed with the level and the module's ToString(), and adds the
 * bare message to that level's own list. Program calls WriteToFile once at exit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Telerik.OpenAccess.AddinInstaller
{
   internal class Logger
   {
      private readonly static List<string> all = new List<string>();
      private readonly static List<string> errors = new List<string>();
      private readonly static List<string> warnings = new List<string>();
      private readonly static List<string> infos = new List<string>();

      public static void AddError(object module, string error)
      {
         all.Add("Error in [" + module + "]: " + error);
         errors.Add(error);
      }

      internal static void AddInfo(object module, string info)
      {
         all.Add("Info in [" + module + "]: " + info);
         infos.Add(info);
      }

      internal static void AddWarning(object module, string warning)
      {
         all.Add("Warning in [" + module + "]: " + warning);
         warnings.Add(warning);
      }

      internal static string GetAll()
      {
         return Get(all);
      }

      internal static string GetErrors()
      {
         return Get(errors);
      }

      internal static string GetWarnings()
      {
         return Get(warnings);
      }
      internal static string GetInfos()
      {
         return Get(infos);
      }

      /// <summary>
      /// Ends every item with CRLF, including the last; an empty list yields an empty string.
      /// </summary>
      private static string Get(IEnumerable<string> items)
      {
         StringBuilder sb = new StringBuilder();
         foreach (string s in items)
         {
            sb.Append(s).Append("\r\n");
         }
         return sb.ToString();
      }

      /// <summary>
      /// Returns the log file's path on success and the log text itself if anything throws, so the
      /// caller can print either one. The tmp variable is tried before temp, and an existing file
      /// is overwritten.
      /// </summary>
      internal static string WriteToFile()
      {
         string result = GetAll();

         try
         {
            string tempPath = Environment.GetEnvironmentVariable("tmp");
            if (string.IsNullOrEmpty(tempPath))
            {
               tempPath = Environment.GetEnvironmentVariable("temp");
            }
            tempPath += Path.DirectorySeparatorChar + "AddinInstaller.log";
            StreamWriter sw = File.CreateText(tempPath);
            sw.Write(result);
            sw.Close();
            return tempPath;
         }
         catch (Exception)
         {
            return result;
         }
      }
   }
}
