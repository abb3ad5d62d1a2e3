/*
 * Builds a list of registry entries, each a key path, value name, value kind and data, covering
 * Visual Studio packages, a file extension, assembly folders and COM classes. It then checks,
 * repairs or removes them as one set. The constructor copies folders from an InstallationPaths
 * that has already run Init, Init fills the list, and CheckKeys and RemoveKeys only walk it.
 * Before Init both work on an empty list, and calling Init twice queues every entry twice. Key
 * paths are full strings that start with the hive name, not opened RegistryKey objects.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;

namespace Telerik.OpenAccess.AddinInstaller
{
  internal class RegistryKeyHandling
  {
    /// <summary>
    /// Concatenating a RegistryKey uses its ToString, which gives the hive name such as
    /// HKEY_LOCAL_MACHINE, so these roots are full textual paths.
    /// </summary>
    private readonly string vs80Root = Registry.LocalMachine + "\\Software\\Microsoft\\VisualStudio\\8.0";
    private readonly string vs90Root = Registry.LocalMachine + "\\Software\\Microsoft\\VisualStudio\\9.0";
    private readonly string vs100Root = Registry.LocalMachine + "\\Software\\Microsoft\\VisualStudio\\10.0";
    /// <summary>
    /// Suffixes that AddPackage appends to one of the Visual Studio roots.
    /// </summary>
    private const string vsLookInFoldersRoot = "\\AutomationOptions\\LookInFolders";
    private const string vsSafeImportsRoot = "\\MSBuild\\SafeImports";
    private readonly string oaInstallDir = Registry.LocalMachine + "\\Software\\\\Telerik\\OpenAccess\\5.0\\";
    private readonly string vsAssemblyFolderRoot = Registry.LocalMachine + "\\Software\\Microsoft\\.NETFramework\\AssemblyFolders\\OpenAccess .NET";
    private readonly string dotnetAssemblyFolderExBin = Registry.LocalMachine + "\\Software\\Microsoft\\.NETFramework\\v2.0.50727\\AssemblyFoldersEx\\OpenAccess";
    private readonly string dotnetAssemblyFolderExSdk = Registry.LocalMachine + "\\Software\\Microsoft\\.NETFramework\\v2.0.50727\\AssemblyFoldersEx\\OpenAccessSdk";
    /// <summary>
    /// The extender's class name and ProgID are the same string; the add-in below uses a shorter
    /// ProgID.
    /// </summary>
    private const string OpenAccessProjectExtender = "Telerik.OpenAccess.Sdk.Addin.Extender.OpenAccessProjectExtender";
    private const string OpenAccessProjectExtenderProgId = "Telerik.OpenAccess.Sdk.Addin.Extender.OpenAccessProjectExtender";
    private const string OpenAccessProjectExtenderGuid = "{0A8011C8-DF6B-41A3-A9EA-847173FCB164}";
    private const string OpenAccessAddin80 = "Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80";
    private const string OpenAccessAddin80ProgId = "OpenAccessAddin80";
    private const string OpenAccessAddin80Guid = "{0A8083C0-70CB-44E3-AF55-04CFCA5341B5}";
    /// <summary>
    /// Values copied from InstallationPaths at construction; later changes to that object are not
    /// seen here.
    /// </summary>
    private readonly string sdkdirectory;
    private readonly string bindirectory;
    private readonly string dsldirectory;
    private readonly string addindirectory;
    private readonly string commonPackageDir80;
    private readonly string commonPackageDir90;
    private readonly string commonPackageDir100;
    private readonly string vs90dir;
    /// <summary>
    /// Set by Init before any package entries are built, because AddPackage reads it.
    /// </summary>
    private string msbuilddirectory;
    /// <summary>
    /// Every entry queued by Init. One Init call adds 124, within the initial capacity of 200.
    /// </summary>
    private readonly List<OpenAccessRegistryKey> packagekeys;

    /// <summary>
    /// Reads the paths at once, so a null property here stays null in every entry built from it.
    /// </summary>
    public RegistryKeyHandling(InstallationPaths paths)
    {
      this.packagekeys = new List<OpenAccessRegistryKey>(200);
      this.sdkdirectory = paths.SdkDirectory;
      this.bindirectory = paths.BinDirectory;
      this.dsldirectory = paths.DslDirectory;
      this.addindirectory = paths.AddinFileDirectory;
      this.commonPackageDir80 = paths.CommonPackage80Directory;
      this.commonPackageDir90 = paths.CommonPackage90Directory;
      this.commonPackageDir100 = paths.CommonPackage100Directory;
      this.vs90dir = paths.VisualStudio90Directory;
    }

    /// <summary>
    /// msbuilddirectory must be set before AddPackage, whose SafeImports entry uses it. Every
    /// Visual Studio root gets package and shared-package entries whether or not that version was
    /// found. Each shared package points at the per-version folder chosen by InstallationPaths. The
    /// three assembly-folder entries store their folder in the default value, named by the empty
    /// string.
    /// </summary>
    public void Init()
    {
      this.msbuilddirectory = this.GetMsBuildDir();
      this.AddRlinqFile();
      this.AddPackage(this.vs80Root);
      this.AddPackage(this.vs90Root);
      this.AddPackage(this.vs100Root);
      this.AddCommonPackage(this.vs80Root, this.commonPackageDir80);
      this.AddCommonPackage(this.vs90Root, this.commonPackageDir90);
      this.AddCommonPackage(this.vs100Root, this.commonPackageDir100);
      this.packagekeys.Add(new OpenAccessRegistryKey(this.vsAssemblyFolderRoot, "", RegistryValueKind.String, this.bindirectory));
      this.packagekeys.Add(new OpenAccessRegistryKey(this.dotnetAssemblyFolderExBin, "", RegistryValueKind.String, this.bindirectory));
      this.packagekeys.Add(new OpenAccessRegistryKey(this.dotnetAssemblyFolderExSdk, "", RegistryValueKind.String, this.sdkdirectory));
      this.AddAddinComKeys(OpenAccessProjectExtender, OpenAccessProjectExtenderProgId, OpenAccessProjectExtenderGuid);
      this.AddAddinComKeys(OpenAccessAddin80, OpenAccessAddin80ProgId, OpenAccessAddin80Guid);
    }

    /// <summary>
    /// Writes a .NET COM registration by hand. The ProgID maps to the class name and to the CLSID,
    /// and the CLSID maps back to the class name and ProgID. An InprocServer32 key names
    /// mscoree.dll, with the class, assembly, runtime version and CodeBase it loads. CodeBase
    /// relies on sdkdirectory ending with a separator: "C:\Tool\sdk\" plus the add-in assembly's
    /// file name.
    /// </summary>
    private void AddAddinComKeys(string className, string progid, string guid)
    {
      this.packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot.Name + "\\" + progid, "", RegistryValueKind.String, className));
      this.packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot.Name + "\\" + progid + "\\CLSID", "", RegistryValueKind.String, guid));
      this.packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot.Name + "\\CLSID\\" + guid, "", RegistryValueKind.String, className));
      // Shared by the six entries below, which all sit under this one key.
      string inprocServerKey = Registry.ClassesRoot.Name + "\\CLSID\\" + guid + "\\InprocServer32";
      this.packagekeys.Add(new OpenAccessRegistryKey(inprocServerKey, "", RegistryValueKind.String, "mscoree.dll"));
      this.packagekeys.Add(new OpenAccessRegistryKey(inprocServerKey, "ThreadingModel", RegistryValueKind.String, "Both"));
      this.packagekeys.Add(new OpenAccessRegistryKey(inprocServerKey, "Class", RegistryValueKind.String, className));
      this.packagekeys.Add(new OpenAccessRegistryKey(inprocServerKey, "Assembly", RegistryValueKind.String, "Telerik.OpenAccess.SDK.AddIn"));
      this.packagekeys.Add(new OpenAccessRegistryKey(inprocServerKey, "RuntimeVersion", RegistryValueKind.String, "v2.0.50727"));
      this.packagekeys.Add(new OpenAccessRegistryKey(inprocServerKey, "CodeBase", RegistryValueKind.String, this.sdkdirectory + "Telerik.OpenAccess.SDK.AddIn.dll"));
      this.packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot.Name + "\\CLSID\\" + guid + "\\ProgId", "", RegistryValueKind.String, progid));
      this.packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot.Name + "\\CLSID\\" + guid + "\\Implemented Categories\\{62C8FE65-4EBB-45E7-B440-6E39B2CDBF29}", "", RegistryValueKind.String, ""));
    }

    /// <summary>
    /// Returns the path even when the folder is missing and only logs an error, so the SafeImports
    /// entry is still queued.
    /// </summary>
    private string GetMsBuildDir()
    {
      string s = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\msbuild";
      if (!Directory.Exists(s))
        Logger.AddError(this, "MsBuild Directory not found: [" + s + "]");
      return s;
    }

    /// <summary>
    /// Registers the install-folder value and the .rlinq extension. The install folder is the dsl
    /// folder plus "..\", one level above it. With appPath "C:\Tool\sdk\", the dsl folder
    /// "C:\Tool\sdk\..\dsl\" resolves to "C:\Tool\dsl\", so the value resolves to "C:\Tool\".
    /// </summary>
    private void AddRlinqFile()
    {
      this.packagekeys.Add(new OpenAccessRegistryKey(this.oaInstallDir, "OPENACCESSINSTALLDIR", RegistryValueKind.String, this.dsldirectory + "\\..\\"));
      this.packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + "\\.rlinq", "", RegistryValueKind.String, "rlinq.1.0"));
      this.packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + "\\.rlinq.1.0", "", RegistryValueKind.String, "Visual Designer for OpenAccess File"));
      this.packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + "\\.rlinq.1.0", "AlwaysShowExt", RegistryValueKind.String, "1"));
      this.packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + "\\.rlinq.1.0\\DefaultIcon", "", RegistryValueKind.String, this.dsldirectory + "\\vs2010\\Telerik.Data.Dsl.DslPackage.dll,0"));
      // The Open verb uses DDE: the command passes /dde with the file path, and the ddeexec keys
      // below give the message, the application and the topic.
      this.packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + "\\.rlinq.1.0\\shell\\Open\\Command", "", RegistryValueKind.String, "\"[VS2010DEVENV]\" /dde \"%1\""));
      this.packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + "\\.rlinq.1.0\\shell\\Open\\ddeexec", "", RegistryValueKind.String, "Open(\"%1\")"));
      this.packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + "\\.rlinq.1.0\\shell\\Open\\ddeexec\\Application", "", RegistryValueKind.String, "VisualStudio.10.0"));
      this.packagekeys.Add(new OpenAccessRegistryKey(Registry.ClassesRoot + "\\.rlinq.1.0\\shell\\Open\\ddeexec\\Topic", "", RegistryValueKind.String, "system"));
    }

    /// <summary>
    /// Queues the same 17 entries under one Visual Studio root. They form an InstalledProducts
    /// entry and a Packages entry keyed by the package GUID, whose CodeBase is the SDK folder plus
    /// the package assembly name. DWord data is given as decimal text.
    /// </summary>
    private void AddPackage(string vsRoot)
    {
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\InstalledProducts\\Telerik OpenAccess ORM", "", RegistryValueKind.String, "100"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\InstalledProducts\\Telerik OpenAccess ORM", "LogoID", RegistryValueKind.DWord, "400"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\InstalledProducts\\Telerik OpenAccess ORM", "Package", RegistryValueKind.String, "{0ADD78A1-1057-4ce2-ABB4-F7154F228E50}"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\InstalledProducts\\Telerik OpenAccess ORM", "PID", RegistryValueKind.String, "2008.03"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\InstalledProducts\\Telerik OpenAccess ORM", "ProductDetails", RegistryValueKind.DWord, "102"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\InstalledProducts\\Telerik OpenAccess ORM", "UseInterface", RegistryValueKind.String, "1"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{0ADD78A1-1057-4ce2-ABB4-F7154F228E50}", "ID", RegistryValueKind.DWord, "151"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{0ADD78A1-1057-4ce2-ABB4-F7154F228E50}", "MinEdition", RegistryValueKind.String, "Standard"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{0ADD78A1-1057-4ce2-ABB4-F7154F228E50}", "ProductVersion", RegistryValueKind.String, "2008.03"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{0ADD78A1-1057-4ce2-ABB4-F7154F228E50}", "ProductName", RegistryValueKind.String, "Telerik OpenAccess ORM"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{0ADD78A1-1057-4ce2-ABB4-F7154F228E50}", "CompanyName", RegistryValueKind.String, "Telerik Corporation"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{0ADD78A1-1057-4ce2-ABB4-F7154F228E50}", "", RegistryValueKind.String, "Telerik.OpenAccess.Sdk.Addin.VSPackage.VsPackage"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{0ADD78A1-1057-4ce2-ABB4-F7154F228E50}", "InprocServer32", RegistryValueKind.String, "mscoree.dll"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{0ADD78A1-1057-4ce2-ABB4-F7154F228E50}", "Class", RegistryValueKind.String, "Telerik.OpenAccess.Sdk.Addin.VSPackage.VsPackage"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{0ADD78A1-1057-4ce2-ABB4-F7154F228E50}", "CodeBase", RegistryValueKind.String, this.sdkdirectory + "Telerik.OpenAccess.SDK.VSPackage.dll"));
      // Here the add-in folder is the value name and the data is empty, unlike the other entries.
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsLookInFoldersRoot, this.addindirectory, RegistryValueKind.String, ""));
      // The targets path is the Program Files msbuild folder from GetMsBuildDir plus the targets
      // file name.
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + vsSafeImportsRoot, "OpenAccess1", RegistryValueKind.String, this.msbuilddirectory + "\\OpenAccess.targets"));
    }

    /// <summary>
    /// Like AddPackage, but for the shared package, with CodeBase built from packageLocation, which
    /// InstallationPaths ends with a separator. The default value names the type with a fixed
    /// assembly version and public key token. Auto-load and menu entries are added as well.
    /// </summary>
    private void AddCommonPackage(string vsRoot, string packageLocation)
    {
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\InstalledProducts\\Telerik_CommonPackagePackage", "Package", RegistryValueKind.String, "{d4f5086c-54b9-4b07-bd22-af72d5b9228f}"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\InstalledProducts\\Telerik_CommonPackagePackage", "UseInterface", RegistryValueKind.String, "1"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{d4f5086c-54b9-4b07-bd22-af72d5b9228f}", "InprocServer32", RegistryValueKind.String, "mscoree.dll"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{d4f5086c-54b9-4b07-bd22-af72d5b9228f}", "Class", RegistryValueKind.String, "Telerik.CommonPackage.Telerik_CommonPackagePackage"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{d4f5086c-54b9-4b07-bd22-af72d5b9228f}", "CodeBase", RegistryValueKind.String, packageLocation + "Telerik.CommonPackage.dll"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{d4f5086c-54b9-4b07-bd22-af72d5b9228f}", "ID", RegistryValueKind.DWord, "1"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{d4f5086c-54b9-4b07-bd22-af72d5b9228f}", "MinEdition", RegistryValueKind.String, "Standard"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{d4f5086c-54b9-4b07-bd22-af72d5b9228f}", "ProductVersion", RegistryValueKind.String, "1.0"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{d4f5086c-54b9-4b07-bd22-af72d5b9228f}", "ProductName", RegistryValueKind.String, "Telerik Common VsPackage"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{d4f5086c-54b9-4b07-bd22-af72d5b9228f}", "CompanyName", RegistryValueKind.String, "Telerik"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Packages\\{d4f5086c-54b9-4b07-bd22-af72d5b9228f}", "", RegistryValueKind.String, "Telerik.CommonPackage.Telerik_CommonPackagePackage, Telerik.CommonPackage, Version=1.0.5.0, Culture=neutral, PublicKeyToken=d63abc9583eb6f32"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\AutoLoadPackages\\{d4f5086c-54b9-4b07-bd22-af72d5b9228f}", "{d4f5086c-54b9-4b07-bd22-af72d5b9228f}", RegistryValueKind.DWord, "0"));
      this.packagekeys.Add(new OpenAccessRegistryKey(vsRoot + "\\Menus", "{d4f5086c-54b9-4b07-bd22-af72d5b9228f}", RegistryValueKind.String, ", 1000, 1"));
    }

    /// <summary>
    /// Calls Remove(false) on every queued entry in list order; before Init it does nothing.
    /// </summary>
    public void RemoveKeys()
    {
      foreach (OpenAccessRegistryKey openAccessRegistryKey in this.packagekeys)
        openAccessRegistryKey.Remove(false);
    }

    /// <summary>
    /// Keeps going after a failure, so every entry still gets its CheckKey call with fix. Returns
    /// true only if every call returned true, which includes an empty list.
    /// </summary>
    public bool CheckKeys(bool fix)
    {
      bool allKeysOk = true;
      foreach (OpenAccessRegistryKey key in this.packagekeys)
      {
        if (!key.CheckKey(fix))
          allKeysOk = false;
      }
      return allKeysOk;
    }
  }
}
