/*
 * Writes, inspects and validates the Visual Studio add-in registration files for host versions
 * 8.0, 9.0 and 10.0 in the directory given by InstallationPaths. Each template is an XML string
 * with an __ASSEMBLY__ placeholder. At write time that placeholder is replaced with the SDK
 * directory plus the add-in DLL name. The check methods rebuild the same assembly element and
 * search the file for it case-insensitively, so writing and checking must build the path the same
 * way. Enabled and disabled templates differ only in their LoadBehavior value (5 versus 4), and
 * IsEnabled looks only at the 9.0 file.
 */
namespace Telerik.OpenAccess.AddinInstaller
{
    using System;
    using System.IO;

    internal class AddinFile
    {
        /// <summary>
        /// Every method below joins each of these file names to AddinFileDirectory with a
        /// backslash; the three names give one file per host version.
        /// </summary>
        private const string Filename80 = "OpenAccessAddin80.addin";

        /// <summary>
        /// Enabled template for host version 8.0 with LoadBehavior 5, the value IsEnabled looks
        /// for; the private CreateOrPatchFile fills in __ASSEMBLY__ before writing.
        /// </summary>
        private const string Filecontent80 =
            "<?xml version=\"1.0\"?>\r\n" +
            "<Extensibility xmlns=\"http://schemas.microsoft.com/AutomationExtensibility\">\r\n" +
            "\t<HostApplication>\r\n" +
            "\t\t<Name>Microsoft Visual Studio</Name>\r\n" +
            "\t\t<Version>8.0</Version>\r\n" +
            "\t</HostApplication>\r\n" +
            "\t<Addin>\r\n" +
            "\t\t<FriendlyName>Telerik OpenAccess</FriendlyName>\r\n" +
            "\t\t<Description>Build and deploy database solution</Description>\r\n" +
            "\t\t<Assembly>__ASSEMBLY__</Assembly>\r\n" +
            "\t\t<FullClassName>Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80</FullClassName>\r\n" +
            "\t\t<LoadBehavior>5</LoadBehavior>\r\n" +
            "\t\t<CommandPreload>1</CommandPreload>\r\n" +
            "\t\t<CommandLineSafe>1</CommandLineSafe>\r\n" +
            "\t</Addin>\r\n" +
            "</Extensibility>\r\n";

        private const string Filename90 = "OpenAccessAddin90.addin";

        private const string Filecontent90 =
            "<?xml version=\"1.0\"?>\r\n" +
            "<Extensibility xmlns=\"http://schemas.microsoft.com/AutomationExtensibility\">\r\n" +
            "\t<HostApplication>\r\n" +
            "\t\t<Name>Microsoft Visual Studio</Name>\r\n" +
            "\t\t<Version>9.0</Version>\r\n" +
            "\t</HostApplication>\r\n" +
            "\t<Addin>\r\n" +
            "\t\t<FriendlyName>Telerik OpenAccess</FriendlyName>\r\n" +
            "\t\t<Description>Build and deploy database solution</Description>\r\n" +
            "\t\t<Assembly>__ASSEMBLY__</Assembly>\r\n" +
            "\t\t<FullClassName>Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80</FullClassName>\r\n" +
            "\t\t<LoadBehavior>5</LoadBehavior>\r\n" +
            "\t\t<CommandPreload>1</CommandPreload>\r\n" +
            "\t\t<CommandLineSafe>1</CommandLineSafe>\r\n" +
            "\t</Addin>\r\n" +
            "</Extensibility>\r\n";

        private const string Filename100 = "OpenAccessAddin100.addin";

        private const string Filecontent100 =
            "<?xml version=\"1.0\"?>\r\n" +
            "<Extensibility xmlns=\"http://schemas.microsoft.com/AutomationExtensibility\">\r\n" +
            "\t<HostApplication>\r\n" +
            "\t\t<Name>Microsoft Visual Studio</Name>\r\n" +
            "\t\t<Version>10.0</Version>\r\n" +
            "\t</HostApplication>\r\n" +
            "\t<Addin>\r\n" +
            "\t\t<FriendlyName>Telerik OpenAccess</FriendlyName>\r\n" +
            "\t\t<Description>Build and deploy database solution</Description>\r\n" +
            "\t\t<Assembly>__ASSEMBLY__</Assembly>\r\n" +
            "\t\t<FullClassName>Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80</FullClassName>\r\n" +
            "\t\t<LoadBehavior>5</LoadBehavior>\r\n" +
            "\t\t<CommandPreload>1</CommandPreload>\r\n" +
            "\t\t<CommandLineSafe>1</CommandLineSafe>\r\n" +
            "\t</Addin>\r\n" +
            "</Extensibility>\r\n";

        /// <summary>
        /// The disabled templates match their enabled counterparts except that LoadBehavior is 4.
        /// After CreateOrPatchAllFileDisabled has run, IsEnabled therefore reports false while
        /// Is90Ok still reports true for the same SdkDirectory.
        /// </summary>
        private const string Filecontent90Disabled =
            "<?xml version=\"1.0\"?>\r\n" +
            "<Extensibility xmlns=\"http://schemas.microsoft.com/AutomationExtensibility\">\r\n" +
            "\t<HostApplication>\r\n" +
            "\t\t<Name>Microsoft Visual Studio</Name>\r\n" +
            "\t\t<Version>9.0</Version>\r\n" +
            "\t</HostApplication>\r\n" +
            "\t<Addin>\r\n" +
            "\t\t<FriendlyName>Telerik OpenAccess</FriendlyName>\r\n" +
            "\t\t<Description>Build and deploy database solution</Description>\r\n" +
            "\t\t<Assembly>__ASSEMBLY__</Assembly>\r\n" +
            "\t\t<FullClassName>Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80</FullClassName>\r\n" +
            "\t\t<LoadBehavior>4</LoadBehavior>\r\n" +
            "\t\t<CommandPreload>1</CommandPreload>\r\n" +
            "\t\t<CommandLineSafe>1</CommandLineSafe>\r\n" +
            "\t</Addin>\r\n" +
            "</Extensibility>\r\n";

        private const string Filecontent80Disabled =
            "<?xml version=\"1.0\"?>\r\n" +
            "<Extensibility xmlns=\"http://schemas.microsoft.com/AutomationExtensibility\">\r\n" +
            "\t<HostApplication>\r\n" +
            "\t\t<Name>Microsoft Visual Studio</Name>\r\n" +
            "\t\t<Version>8.0</Version>\r\n" +
            "\t</HostApplication>\r\n" +
            "\t<Addin>\r\n" +
            "\t\t<FriendlyName>Telerik OpenAccess</FriendlyName>\r\n" +
            "\t\t<Description>Build and deploy database solution</Description>\r\n" +
            "\t\t<Assembly>__ASSEMBLY__</Assembly>\r\n" +
            "\t\t<FullClassName>Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80</FullClassName>\r\n" +
            "\t\t<LoadBehavior>4</LoadBehavior>\r\n" +
            "\t\t<CommandPreload>1</CommandPreload>\r\n" +
            "\t\t<CommandLineSafe>1</CommandLineSafe>\r\n" +
            "\t</Addin>\r\n" +
            "</Extensibility>\r\n";

        private const string Filecontent100Disabled =
            "<?xml version=\"1.0\"?>\r\n" +
            "<Extensibility xmlns=\"http://schemas.microsoft.com/AutomationExtensibility\">\r\n" +
            "\t<HostApplication>\r\n" +
            "\t\t<Name>Microsoft Visual Studio</Name>\r\n" +
            "\t\t<Version>10.0</Version>\r\n" +
            "\t</HostApplication>\r\n" +
            "\t<Addin>\r\n" +
            "\t\t<FriendlyName>Telerik OpenAccess</FriendlyName>\r\n" +
            "\t\t<Description>Build and deploy database solution</Description>\r\n" +
            "\t\t<Assembly>__ASSEMBLY__</Assembly>\r\n" +
            "\t\t<FullClassName>Telerik.OpenAccess.Sdk.Addin.VSAddin.OpenAccessAddin80</FullClassName>\r\n" +
            "\t\t<LoadBehavior>4</LoadBehavior>\r\n" +
            "\t\t<CommandPreload>1</CommandPreload>\r\n" +
            "\t\t<CommandLineSafe>1</CommandLineSafe>\r\n" +
            "\t</Addin>\r\n" +
            "</Extensibility>\r\n";

        /// <summary>
        /// Supplies AddinFileDirectory, where the files go, and SdkDirectory, the assembly path
        /// written into them; both are read again on every call rather than cached here.
        /// </summary>
        private readonly InstallationPaths paths;

        public AddinFile(InstallationPaths paths)
        {
            this.paths = paths;
        }

        /// <summary>
        /// Overwrites all three files with the enabled templates in order 8.0, 9.0, 10.0; if one
        /// write throws, the files after it are left as they were.
        /// </summary>
        public void CreateOrPatchFile()
        {
            CreateOrPatchFile(paths.AddinFileDirectory + @"\" + Filename80, Filecontent80);
            CreateOrPatchFile(paths.AddinFileDirectory + @"\" + Filename90, Filecontent90);
            CreateOrPatchFile(paths.AddinFileDirectory + @"\" + Filename100, Filecontent100);
        }

        /// <summary>
        /// Same three files and order as CreateOrPatchFile, but with the LoadBehavior 4 templates.
        /// </summary>
        public void CreateOrPatchAllFileDisabled()
        {
            CreateOrPatchFile(paths.AddinFileDirectory + @"\" + Filename80, Filecontent80Disabled);
            CreateOrPatchFile(paths.AddinFileDirectory + @"\" + Filename90, Filecontent90Disabled);
            CreateOrPatchFile(paths.AddinFileDirectory + @"\" + Filename100, Filecontent100Disabled);
        }

        /// <summary>
        /// Deleting any existing file first and then writing the whole filled-in template means
        /// none of the old contents survive.
        /// </summary>
        private void CreateOrPatchFile(string filename, string filecontent)
        {
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }

            // The DLL name is appended with no separator, so SdkDirectory is expected to end in
            // one; for example, SdkDirectory C:\Sdk\ gives
            // <Assembly>C:\Sdk\Telerik.OpenAccess.SDK.Addin.dll</Assembly>.
            filecontent = filecontent.Replace("__ASSEMBLY__", paths.SdkDirectory + "Telerik.OpenAccess.SDK.Addin.dll");

            // File.CreateText writes UTF-8 text and replaces any file already at that path.
            var w = File.CreateText(filename);
            w.Write(filecontent);
            w.Close();
        }

        /// <summary>
        /// Reports only that the file exists, not that its contents point at the current SDK;
        /// Is80Ok checks that.
        /// </summary>
        public bool Is80Available()
        {
            return (File.Exists(paths.AddinFileDirectory + @"\" + Filename80));
        }

        public bool Is90Available()
        {
            return (File.Exists(paths.AddinFileDirectory + @"\" + Filename90));
        }

        public bool Is100Available()
        {
            return (File.Exists(paths.AddinFileDirectory + @"\" + Filename100));
        }

        /// <summary>
        /// File.ReadAllText throws when the file is missing. The IsXXOk methods call these readers
        /// without checking the matching Available method first, so a missing file surfaces as an
        /// exception from them.
        /// </summary>
        public string Content80()
        {
            return File.ReadAllText(paths.AddinFileDirectory + @"\" + Filename80);
        }

        public string Content90()
        {
            return File.ReadAllText(paths.AddinFileDirectory + @"\" + Filename90);
        }

        public string Content100()
        {
            return File.ReadAllText(paths.AddinFileDirectory + @"\" + Filename100);
        }

        public bool Is80Ok()
        {
            var current = Content80();
            // Built the same way the private CreateOrPatchFile fills the placeholder, but with a
            // lowercase tag. Both sides are lowercased before the search, so case in the tag and
            // path is ignored: <Assembly>C:\Sdk\Telerik.OpenAccess.SDK.Addin.dll</Assembly> in the
            // file matches.
            var template = @"<assembly>" + paths.SdkDirectory + "Telerik.OpenAccess.SDK.Addin.dll</assembly>";

            // A file written for a different SdkDirectory fails this test even though it exists
            // and is otherwise well formed.
            if (current.ToLower().Contains(template.ToLower()))
            {
                return true;
            }

            return false;
        }

        public bool Is90Ok()
        {
            var current = Content90();
            var template = @"<assembly>" + paths.SdkDirectory + "Telerik.OpenAccess.SDK.Addin.dll</assembly>";

            if (current.ToLower().Contains(template.ToLower()))
            {
                return true;
            }

            return false;
        }

        public bool Is100Ok()
        {
            var current = Content100();
            var template = @"<assembly>" + paths.SdkDirectory + "Telerik.OpenAccess.SDK.Addin.dll</assembly>";

            if (current.ToLower().Contains(template.ToLower()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Judges the add-in enabled from the 9.0 file alone: the file must name the current SDK
        /// assembly and contain LoadBehavior 5. The 8.0 and 10.0 files are not consulted.
        /// </summary>
        internal bool IsEnabled()
        {
            bool enabled = false;

            try
            {
                var current = Content90();
                var template = @"<assembly>" + paths.SdkDirectory + "Telerik.OpenAccess.SDK.Addin.dll</assembly>";
                var templateload = @"<LoadBehavior>5</LoadBehavior>";

                if (current.ToLower().Contains(template.ToLower())
                    && current.ToLower().Contains(templateload.ToLower()))
                {
                    enabled = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as Content90 throwing because the 9.0 file is missing, is
                // logged and the method returns false instead of throwing.
                Logger.AddError(this.GetType(), "IsEnabled error: " + ex);
            }

            return enabled;
        }
    }
}
