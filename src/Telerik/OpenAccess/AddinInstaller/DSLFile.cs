/*
 * Installs, removes and checks the Visual Studio 2010 item templates and extension shortcuts for
 * the OpenAccess entity diagrams. CopyFile copies four template zips from the DSL directory into
 * the Visual Studio 2010 item template folders. It also creates two shell shortcuts pointing back
 * at the extension manifest and package definition in the DSL directory. DeleteFile removes
 * whichever of those six targets exist, and CheckFile100 reports whether all six are present. All
 * paths come from the InstallationPaths passed to the constructor and are joined by plain string
 * concatenation.
 */
using System;
using Microsoft.Win32;
using System.IO;
using IWshRuntimeLibrary;

namespace Telerik.OpenAccess.AddinInstaller
{
    class DSLFile
    {
        /// <summary>
        /// Destination paths have no leading separator, but source paths start with one. So
        /// VisualStudio100Directory must end with a separator and DslDirectory must not. For
        /// example, DslDirectory D:\Dsl gives the source
        /// D:\Dsl\vs2010\CSharp\1033\EntityDiagrams.zip.
        /// </summary>
        private const String CSDestPath = "ItemTemplates\\CSharp\\1033\\EntityDiagrams.zip"; 
        private const String VBDestPath = "ItemTemplates\\VisualBasic\\1033\\EntityDiagrams.zip"; 
        private const String CSSourcePath = "\\vs2010\\CSharp\\1033\\EntityDiagrams.zip"; 
        private const String VBSourcePath = "\\vs2010\\VisualBasic\\1033\\EntityDiagrams.zip";

        private const String CSRiaDestPath = "ItemTemplates\\CSharp\\1033\\RlinqDomainService.zip";
        private const String VBRiaDestPath = "ItemTemplates\\VisualBasic\\1033\\RlinqDomainService.zip";
        private const String CSRiaSourcePath = "\\vs2010\\CSharp\\1033\\RlinqDomainService.zip";
        private const String VBRiaSourcePath = "\\vs2010\\VisualBasic\\1033\\RlinqDomainService.zip";

        /// <summary>
        /// Both shortcut files are placed in this extension folder, which CopyFile creates before
        /// saving them.
        /// </summary>
        private const String ShortcutDirectory = "Extensions\\Telerik\\OpenAccess\\OpenAccessVSExtensionDir";
        private const String ShortcutManifest = "Extensions\\Telerik\\OpenAccess\\OpenAccessVSExtensionDir\\extension.vsixmanifest.lnk";
        private const String ManifestFile = "\\vs2010\\extension.vsixmanifest";
        private const String ShortcutPkgdef = "Extensions\\Telerik\\OpenAccess\\OpenAccessVSExtensionDir\\Telerik.Data.Dsl.DslPackage.pkgdef.lnk";
        private const String PkgdefFile = "\\vs2010\\Telerik.Data.Dsl.DslPackage.pkgdef";

        private InstallationPaths paths;
        public DSLFile(InstallationPaths paths)
        {
            this.paths = paths;
        }   

        /// <summary>
        /// InitSchema is called before any path is read. Nothing is done when no Visual Studio 2010
        /// directory is known. File.Copy overwrites existing targets, so a repeated install
        /// replaces the zips. A missing source file throws and stops the remaining copies and
        /// shortcuts.
        /// </summary>
        public void CopyFile()
        {
            paths.InitSchema();
            if( !String.IsNullOrEmpty(paths.VisualStudio100Directory))
            {
                System.IO.File.Copy(paths.DslDirectory + DSLFile.CSSourcePath, paths.VisualStudio100Directory + DSLFile.CSDestPath, true);
                System.IO.File.Copy(paths.DslDirectory + DSLFile.VBSourcePath, paths.VisualStudio100Directory + DSLFile.VBDestPath, true);
                System.IO.File.Copy(paths.DslDirectory + DSLFile.CSRiaSourcePath, paths.VisualStudio100Directory + DSLFile.CSRiaDestPath, true);
                System.IO.File.Copy(paths.DslDirectory + DSLFile.VBRiaSourcePath, paths.VisualStudio100Directory + DSLFile.VBRiaDestPath, true);

                // CreateDirectory does nothing when the folder already exists, so repeated
                // installs do not fail here.
                System.IO.Directory.CreateDirectory(paths.VisualStudio100Directory + DSLFile.ShortcutDirectory);
                // The shortcuts are made through the Windows Script Host COM object. Save writes
                // each .lnk file to the path given to CreateShortcut.
                WshShell shell = new WshShellClass();
                IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(paths.VisualStudio100Directory + DSLFile.ShortcutManifest);
                shortcut.TargetPath = paths.DslDirectory + DSLFile.ManifestFile;
                shortcut.Save();

                IWshShortcut shortcut2 = (IWshShortcut)shell.CreateShortcut(paths.VisualStudio100Directory + DSLFile.ShortcutPkgdef);
                shortcut2.TargetPath = paths.DslDirectory + DSLFile.PkgdefFile;
                shortcut2.Save();

            }
        }

        /// <summary>
        /// Each target is checked with File.Exists before it is deleted, so a partly installed set
        /// can be removed. The extension folder made by CopyFile is left in place.
        /// </summary>
        public void DeleteFile()
        {
            String destFile = paths.VisualStudio100Directory + DSLFile.CSDestPath;
            if( System.IO.File.Exists(destFile))
            {
                System.IO.File.Delete(destFile);
            }
            destFile = paths.VisualStudio100Directory + DSLFile.VBDestPath;
            if (System.IO.File.Exists(destFile))
            {
                System.IO.File.Delete(destFile);
            }
            destFile = paths.VisualStudio100Directory + DSLFile.CSRiaDestPath;
            if (System.IO.File.Exists(destFile))
            {
                System.IO.File.Delete(destFile);
            }
            destFile = paths.VisualStudio100Directory + DSLFile.VBRiaDestPath;
            if (System.IO.File.Exists(destFile))
            {
                System.IO.File.Delete(destFile);
            }
            destFile = paths.VisualStudio100Directory+ DSLFile.ShortcutManifest;
            if (System.IO.File.Exists(destFile))
            {
                System.IO.File.Delete(destFile);
            }
            destFile = paths.VisualStudio100Directory + DSLFile.ShortcutPkgdef;
            if (System.IO.File.Exists(destFile))
            {
                System.IO.File.Delete(destFile);
            }
        }

        /// <summary>
        /// The &amp;&amp; chain stops at the first missing file, so the result is true only when
        /// all four zips and both shortcuts exist.
        /// </summary>
        internal bool CheckFile100()
        {
            String destFile1 = paths.VisualStudio100Directory + DSLFile.CSDestPath;
            String destFile2 = paths.VisualStudio100Directory + DSLFile.VBDestPath;
            String destFile3 = paths.VisualStudio100Directory + DSLFile.CSRiaDestPath;
            String destFile4 = paths.VisualStudio100Directory + DSLFile.VBRiaDestPath;
            String destFile5 = paths.VisualStudio100Directory + DSLFile.ShortcutManifest;
            String destFile6 = paths.VisualStudio100Directory + DSLFile.ShortcutPkgdef;

            return (System.IO.File.Exists(destFile1) && System.IO.File.Exists(destFile2) && System.IO.File.Exists(destFile3) && System.IO.File.Exists(destFile4) && System.IO.File.Exists(destFile5) && System.IO.File.Exists(destFile6));
        }
    }
}
