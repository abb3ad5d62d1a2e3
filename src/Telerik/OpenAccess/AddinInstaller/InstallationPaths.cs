/*
 * Locates the folders an installer needs: the folder of this class's assembly, its sibling bin and
 * dsl folders, an add-in folder beneath it, and the install folders of Visual Studio 8.0, 9.0 and
 * 10.0 read from the local-machine registry. Init fills them in one pass and logs each miss
 * through Logger. It throws if the SDK, bin or add-in folder is missing, but a missing dsl folder
 * is only logged. RegistryKeyHandling copies the properties when it is constructed, so Init must
 * run first. InitSchema is separate and builds on the SDK folder set by Init.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace Telerik.OpenAccess.AddinInstaller
{
   internal class InstallationPaths
   {
      /// <summary>
      /// Set by Init to an unnormalized path that keeps its trailing separator, e.g.
      /// "C:\Tool\sdk\..\bin\". Stays null when the marker assembly is absent.
      /// </summary>
      private string binDirectory;
      public string BinDirectory
      {
         get { return binDirectory; }
      }

      private string sdkDirectory;
      public string SdkDirectory
      {
         get { return sdkDirectory; }
      }
      
      private string dslDirectory;
      public string DslDirectory
      {
         get { return dslDirectory; }
      }

      /// <summary>
      /// Unlike the other folders, this one has no trailing separator, so a caller must add one
      /// before appending a file name.
      /// </summary>
      private string addinFileDirectory;
      public string AddinFileDirectory
      {
         get { return addinFileDirectory; }
      }

      /// <summary>
      /// Raw InstallDir registry values. Each is null when that version's key or value is absent.
      /// InitCommonPackageDirs appends "PrivateAssemblies\" to them directly.
      /// </summary>
      private string visualStudio80Directory;
      public string VisualStudio80Directory
      {
         get { return visualStudio80Directory; }
      }
      private string visualStudio90Directory;
      public string VisualStudio90Directory
      {
         get { return visualStudio90Directory; }
      }
      private string visualStudio100Directory;
      public string VisualStudio100Directory
      {
         get { return visualStudio100Directory; }
      }

      /// <summary>
      /// One folder per Visual Studio version for the shared package assembly. The SDK folder is
      /// the default, and a copy in that version's PrivateAssemblies wins.
      /// </summary>
      private string commonPackage80Directory;
      public string CommonPackage80Directory
      {
         get { return commonPackage80Directory; }
      }
      private string commonPackage90Directory;
      public string CommonPackage90Directory
      {
         get { return commonPackage90Directory; }
      }
      private string commonPackage100Directory;
      public string CommonPackage100Directory
      {
         get { return commonPackage100Directory; }
      }

      /// <summary>
      /// Only InitSchema or a caller using the setter assigns this; Init leaves it null.
      /// </summary>
      private string schemaFileDirectory;
      public string SchemaFileDirectory
      {
         get { return schemaFileDirectory; }
         set { schemaFileDirectory = value; }
      }

      /// <summary>
      /// Order matters: the Visual Studio folders are read first because InitCommonPackageDirs
      /// needs them. That last step runs only after the throw below has guaranteed a non-empty SDK
      /// folder. Each probe tests for a marker file but stores the folder, not the file.
      /// </summary>
      public void Init()
      {
         this.InitVisualStudioDirs();

         string appPath = this.GetType().Assembly.Location;
         if (appPath != null)
         {
            // Keeps the trailing separator so that file names can be appended directly:
            // "C:\Tool\sdk\x.dll" becomes "C:\Tool\sdk\", and "/opt/sdk/x.dll" becomes "/opt/sdk/".
            appPath = appPath.Substring(0, appPath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
         }

         string sdkpath = appPath + "Telerik.OpenAccess.SDK.dll";
         if (File.Exists(sdkpath))
         {
            this.sdkDirectory = appPath;
         }
         else
         {
            Logger.AddError(this, "SdkDirectory not found.");
         }

         // Checked relative to the SDK folder. With appPath "C:\Tool\sdk\" the stored value is
         // "C:\Tool\sdk\..\bin\".
         string binpath = appPath + @"..\bin\Telerik.OpenAccess.dll";
         if (File.Exists(binpath))
         {
            this.binDirectory = appPath + @"..\bin\";
         }
         else
         {
            Logger.AddError(this, "BinDirectory not found.");
         }

         // The marker sits in the vs2010 subfolder, but the stored folder is its parent "..\dsl\".
         string dslpath = appPath + @"..\dsl\vs2010\Telerik.Data.Dsl.dll";
         if (File.Exists(dslpath))
         {
            this.dslDirectory = appPath + @"..\dsl\";
         }
         else
         {
            Logger.AddError(this, "DslDirectory not found.");
         }

         string addinpath = appPath + @"IDEIntegrations\Microsoft Visual Studio 2005\addin";
         // A folder with .addin files is accepted, and so is an existing folder with none.
         // FindFile returns false both when nothing matches and when listing throws, so the Exists
         // check covers the empty case.
         if (this.FindFile(addinpath, "*.addin"))
         {
            this.addinFileDirectory = addinpath;
         }
         else if (Directory.Exists(addinpath))
         {
            this.addinFileDirectory = addinpath;
         }
         else
         {
            Logger.AddError(this, "AddinFile not found.");
         }

         // The dsl folder is left out of this check, so a missing dsl folder leaves DslDirectory
         // null without stopping Init.
         if (string.IsNullOrEmpty(this.sdkDirectory) || string.IsNullOrEmpty(this.binDirectory) || string.IsNullOrEmpty(this.addinFileDirectory))
         {
            throw new Exception("Directory not found, look into error messages for details");
         }

         this.InitCommonPackageDirs();
      }

      /// <summary>
      /// First sets all three versions to the SDK folder when the shared assembly sits there, then
      /// lets each version's PrivateAssemblies copy override it. Example: InstallDir
      /// "C:\VS9\Common7\IDE\" with the assembly present yields
      /// "C:\VS9\Common7\IDE\PrivateAssemblies\" for 9.0, while 8.0 and 10.0 keep the SDK folder.
      /// The concatenation assumes InstallDir ends with a separator.
      /// </summary>
      private void InitCommonPackageDirs()
      {
         if (File.Exists(this.sdkDirectory + "Telerik.CommonPackage.dll"))
         {
            this.commonPackage80Directory = this.sdkDirectory;
            this.commonPackage90Directory = this.sdkDirectory;
            this.commonPackage100Directory = this.sdkDirectory;
         }
         if (File.Exists(this.visualStudio80Directory + "PrivateAssemblies\\Telerik.CommonPackage.dll"))
         {
            this.commonPackage80Directory = this.visualStudio80Directory + "PrivateAssemblies\\";
         }
         if (File.Exists(this.visualStudio90Directory + "PrivateAssemblies\\Telerik.CommonPackage.dll"))
         {
            this.commonPackage90Directory = this.visualStudio90Directory + "PrivateAssemblies\\";
         }
         if (File.Exists(this.visualStudio100Directory + "PrivateAssemblies\\Telerik.CommonPackage.dll"))
         {
            this.commonPackage100Directory = this.visualStudio100Directory + "PrivateAssemblies\\";
         }
      }

      /// <summary>
      /// Repeats one lookup for 8.0, 9.0 and 10.0. The key is closed right after InstallDir is
      /// read. A missing key and a missing value both leave the folder null and log only a warning,
      /// since no version is required.
      /// </summary>
      private void InitVisualStudioDirs()
      {
         RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\8.0");
         if (rk != null)
         {
            object o = rk.GetValue("InstallDir");
            rk.Close();
            if (o != null)
            {
               this.visualStudio80Directory = o.ToString();
               Logger.AddInfo(this, "Visual Studio 8.0 install directory: [" + this.visualStudio80Directory + "]");
            }
            else
            {
               Logger.AddWarning(this, "Visual Studio 8.0 not installed.");
            }
         }
         else
         {
            Logger.AddWarning(this, "Visual Studio 8.0 not installed.");
         }

         rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\9.0");
         if (rk != null)
         {
            object o = rk.GetValue("InstallDir");
            rk.Close();
            if (o != null)
            {
               this.visualStudio90Directory = o.ToString();
               Logger.AddInfo(this, "Visual Studio 9.0 install directory: [" + this.visualStudio90Directory + "]");
            }
            else
            {
               Logger.AddWarning(this, "Visual Studio 9.0 not installed.");
            }
         }
         else
         {
            Logger.AddWarning(this, "Visual Studio 9.0 not installed.");
         }

         rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\10.0");
         if (rk != null)
         {
            object o = rk.GetValue("InstallDir");
            rk.Close();
            if (o != null)
            {
               this.visualStudio100Directory = o.ToString();
               Logger.AddInfo(this, "Visual Studio 10.0 install directory: [" + this.visualStudio100Directory + "]");
            }
            else
            {
               Logger.AddWarning(this, "Visual Studio 10.0 not installed.");
            }
         }
         else
         {
            Logger.AddWarning(this, "Visual Studio 10.0 not installed.");
         }
      }

      /// <summary>
      /// Any exception from listing, such as a missing or inaccessible folder, is logged as a
      /// warning and reported as no match instead of propagating.
      /// </summary>
      private bool FindFile(string path, string pattern)
      {
         try
         {
            return Directory.GetFiles(path, pattern).Length > 0;
         }
         catch (Exception)
         {
            Logger.AddWarning(this, "FindFile error [" + path + "#" + pattern + "]");
         }
         
         return false;
      }

      /// <summary>
      /// Must run after Init because it builds on sdkDirectory. The path is stored even when the
      /// folder does not exist; only an error is logged.
      /// </summary>
      internal void InitSchema()
      {
         string schemaDirectory = this.sdkDirectory + "\\IDEIntegrations\\Microsoft Visual Studio 2005\\schema\\";
         if (!Directory.Exists(schemaDirectory))
         {
            Logger.AddError(this, "Schema file directory ["+schemaDirectory+"] does not exists");
         }
         this.SchemaFileDirectory = schemaDirectory;
      }
    }
}
