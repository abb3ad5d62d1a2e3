using System;
using System.IO;

namespace Telerik.OpenAccess.AddinInstaller
{
   /// <summary>
   /// Puts the configuration schema file from paths.SchemaFileDirectory into the XML schema folder
   /// of each installed Visual Studio, removes it again, and checks it per version.
   /// </summary>
   internal class SchemaFile
   {
      private const string FileName = "OpenAccessConfiguration.xsd";

      /// <summary>
      /// InstallDir is "...\Common7\IDE\"; the schemas live in "...\Xml\Schemas\".
      /// </summary>
      private const string SchemasFromInstallDir = @"..\..\Xml\Schemas\";

      private readonly InstallationPaths paths;

      public SchemaFile(InstallationPaths paths)
      {
         this.paths = paths;
      }

      /// <summary>
      /// Copies the file for every installed version, replacing an older copy.
      /// </summary>
      public void CopyFile()
      {
         if (this.paths.SchemaFileDirectory == null)
         {
            this.paths.InitSchema();
         }
         foreach (string installDir in this.InstallDirs())
         {
            File.Copy(this.paths.SchemaFileDirectory + FileName, installDir + SchemasFromInstallDir + FileName, true);
            Logger.AddInfo(this, "Config schema file copied to [" + installDir + SchemasFromInstallDir + "]");
         }
      }

      public void DeleteFile()
      {
         foreach (string installDir in this.InstallDirs())
         {
            if (File.Exists(installDir + SchemasFromInstallDir + FileName))
            {
               File.Delete(installDir + SchemasFromInstallDir + FileName);
            }
         }
      }

      public bool CheckFile80()
      {
         return this.CheckFile(this.paths.VisualStudio80Directory, "8.0");
      }

      public bool CheckFile90()
      {
         return this.CheckFile(this.paths.VisualStudio90Directory, "9.0");
      }

      public bool CheckFile100()
      {
         return this.CheckFile(this.paths.VisualStudio100Directory, "10.0");
      }

      /// <summary>
      /// False, with a log entry, when the version is not installed or the file is not in place.
      /// </summary>
      private bool CheckFile(string installDir, string version)
      {
         if (string.IsNullOrEmpty(installDir))
         {
            Logger.AddWarning(this, "Visual Studio " + version + " not installed, no config schema file.");
            return false;
         }
         if (!File.Exists(installDir + SchemasFromInstallDir + FileName))
         {
            Logger.AddError(this, "Config schema file for Visual Studio " + version + " not found in [" + installDir + SchemasFromInstallDir + "]");
            return false;
         }
         return true;
      }

      private string[] InstallDirs()
      {
         return Array.FindAll(new[] { this.paths.VisualStudio80Directory, this.paths.VisualStudio90Directory, this.paths.VisualStudio100Directory }, d => !string.IsNullOrEmpty(d));
      }
   }
}
