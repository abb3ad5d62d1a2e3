/*
 * Tests the add-in installer in two ways: in this process, by loading its assembly, creating its
 * forms by type name and reaching their private controls through reflection, and as separate
 * processes started through start.sh. InstallFixture builds one temporary SDK and Visual Studio
 * tree for the whole class and points MONO_REGISTRY_PATH and tmp at it, so the loaded installer
 * reads and writes that tree. The in-process tests share this tree, so whatever one leaves
 * installed or toggled is what the next one sees. The setup-host and argument tests lay out roots
 * of their own.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A temporary SDK and Visual Studio install laid out by stubs/InstallerHost/start.sh, with the
    /// installer loaded from its sdk folder; the process's Mono registry is the layout's.
    /// </summary>
    public class InstallFixture
    {
        /// <summary>
        /// Climbs four folders from the test output folder to the one that holds stubs, so it
        /// depends on how deep the build puts the test assembly.
        /// </summary>
        public static readonly string Script = Path.GetFullPath(Path.Combine(Helpers.Bin, "../../../../stubs/InstallerHost/start.sh"));
        public readonly string Root = Helpers.TempDir();
        public readonly Assembly Installer;

        public InstallFixture()
        {
            string output;
            // start.sh with --layout fills Root; its output becomes the failure message.
            Assert.True(Helpers.Run(Root, "bash", out output, Script, Root, "--layout") == 0, output);
            // These are set for the whole process before the installer assembly is loaded; child
            // processes started later by Helpers.Run inherit them as well.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("tmp", Path.Combine(Root, "tmp"));
            // Loading from the sdk folder lets the assembly's dependencies be found beside it.
            Installer = Assembly.LoadFrom(Path.Combine(Root, "sdk", "Telerik.OpenAccess.AddinInstaller.exe"));
        }

        public string AddinFile90
        {
            // The file is read anew on each access, so a test sees it as it is after each click.
            get { return File.ReadAllText(Path.Combine(Root, "sdk/IDEIntegrations/Microsoft Visual Studio 2005/addin/OpenAccessAddin90.addin")); }
        }
    }

    public class InstallerTests : IClassFixture<InstallFixture>
    {
        private readonly InstallFixture fixture;

        public InstallerTests(InstallFixture fixture)
        {
            this.fixture = fixture;
        }

        private static T Field<T>(object owner, string name)
        {
            // GetField gives null for a wrong name, and GetValue on that null then throws, so a
            // renamed control fails the test here.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Info and Status of each row the check dialog lists.
        /// </summary>
        private static string[] Rows(Form form)
        {
            // Rows come from the grid's bound list, not from its displayed rows; each item's Info
            // and Status properties are read by name and joined as Info=Status, for example Visual
            // Studio 2010 installed=True.
            var grid = Field<DataGridView>(form, "dataGridView1");
            return ((IEnumerable)grid.DataSource).Cast<object>()
                .Select(b => b.GetType().GetProperty("Info").GetValue(b) + "=" + b.GetType().GetProperty("Status").GetValue(b)).ToArray();
        }

        [Fact]
        public void CheckDialogListsEveryCheckAndInstallAndUninstallRefreshIt()
        {
            using (var form = (Form)Activator.CreateInstance(fixture.Installer.GetType("Telerik.OpenAccess.AddinInstaller.CheckForm")))
            {
                form.Show();
                // DoEvents runs the messages queued by Show, so whatever the form does on showing
                // has run before the grid is read.
                Application.DoEvents();
                var grid = Field<DataGridView>(form, "dataGridView1");
                // The grid must show one row per bound item, and every row must hold an Image in
                // its second cell.
                Assert.Equal(Rows(form).Length, grid.Rows.Count);
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), row => Assert.IsAssignableFrom<System.Drawing.Image>(row.Cells[1].Value));
                Assert.Contains("Visual Studio 2010 installed=True", Rows(form));

                Field<Button>(form, "buttonInstall").PerformClick();
                // After Install the list has 17 checks, and every one reports True.
                Assert.Equal(17, Rows(form).Length);
                Assert.All(Rows(form), row => Assert.EndsWith("=True", row));
                Assert.True(File.Exists(Path.Combine(fixture.Root, "vs9.0/Xml/Schemas/OpenAccessConfiguration.xsd")));
                Assert.Contains("TargetPath=", File.ReadAllText(Path.Combine(fixture.Root, "vs10.0/Common7/IDE/Extensions/Telerik/OpenAccess/OpenAccessVSExtensionDir/extension.vsixmanifest.lnk")));

                Field<Button>(form, "buttonUninstall").PerformClick();
                string[] rows = Rows(form);
                // After Uninstall these checks report False, while the test still expects the 2008
                // add-in file to be reported as available.
                Assert.Contains("OpenAccess addin and package registry keys check=False", rows);
                Assert.Contains("OpenAccess config schema file for Visual Studio 8.0=False", rows);
                Assert.Contains("OpenAccess DSL zip file for Visual Studio 10.0=False", rows);
                Assert.Contains("OpenAccess addin file for Visual Studio 2008 available=True", rows);
                form.Close();
            }
        }

        [Fact]
        public void ShowLogShowsWhatLoggerCollected()
        {
            using (var form = (Form)Activator.CreateInstance(fixture.Installer.GetType("Telerik.OpenAccess.AddinInstaller.CheckForm")))
            using (var timer = new Timer { Interval = 200 })
            {
                string shown = null;
                // A Windows Forms timer ticks on this thread's message loop, so it can run while
                // PerformClick is inside the ShowLog window's loop; the tick reads the window and
                // closes it, which lets the click return with shown filled in.
                timer.Tick += (sender, e) =>
                {
                    Form log = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "ShowLog");
                    // Ticks that come before the ShowLog window exists do nothing and wait 200 ms
                    // for the next one.
                    if (log == null) return;
                    // Each tab becomes its Text, a colon and the text of its first control, one
                    // tab per line; the All tab must hold the install directory message, and a
                    // Warnings tab must exist.
                    shown = string.Join("\n", log.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(p => p.Text + ":" + p.Controls[0].Text));
                    log.Close();
                };
                form.Show();
                timer.Start();
                Field<Button>(form, "buttonShowLog").PerformClick();
                Assert.Contains("All:Info in [Telerik.OpenAccess.AddinInstaller.InstallationPaths]: Visual Studio 8.0 install directory", shown);
                Assert.Contains("Warnings:", shown);
                form.Close();
            }
        }

        [Fact]
        public void TrayModeSwitchesTheAddinFilesOffAndOn()
        {
            using (var tray = (ApplicationContext)Activator.CreateInstance(fixture.Installer.GetType("Telerik.OpenAccess.AddinInstaller.SysTrayOnly")))
            {
                // Clicking enabledItem flips Checked and rewrites LoadBehavior in the 2008 add-in
                // file. Starting checked, one click gives unchecked and 4, and the second click
                // gives checked and 5. The two clicks leave the shared tree as they found it.
                var item = Field<ToolStripMenuItem>(tray, "enabledItem");
                bool enabled = item.Checked;
                item.PerformClick();
                Assert.Equal(!enabled, item.Checked);
                Assert.Contains(enabled ? "<LoadBehavior>4</LoadBehavior>" : "<LoadBehavior>5</LoadBehavior>", fixture.AddinFile90);
                item.PerformClick();
                Assert.Equal(enabled, item.Checked);
                Assert.Contains(enabled ? "<LoadBehavior>5</LoadBehavior>" : "<LoadBehavior>4</LoadBehavior>", fixture.AddinFile90);
            }
        }

        [Fact]
        public void CustomActionInstallsCommitsRollsBackAndUninstallsThroughTheSetupHost()
        {
            // A root of its own, so these installs never touch the fixture's tree; the Visual
            // Studio 8.0 schema file is what the assertions below take as the sign of an install.
            string root = Helpers.TempDir(), output, schema = Path.Combine(root, "vs8.0/Xml/Schemas/OpenAccessConfiguration.xsd");
            // The key's values are read straight from the file the Mono registry keeps for them,
            // and the assertions look for LogoID there.
            string registryValue = Path.Combine(root, "registry/LocalMachine/software/microsoft/visualstudio/9.0/installedproducts/telerik openaccess orm/values.xml");
            Assert.True(Helpers.Run(root, "bash", out output, InstallFixture.Script, root, "--setup", "install") == 0, output);
            Assert.True(File.Exists(schema));
            Assert.Contains("Registry value written.", output);
            Assert.Contains("LogoID", File.ReadAllText(registryValue));
            Assert.True(File.Exists(Path.Combine(root, "sdk/IDEIntegrations/Microsoft Visual Studio 2005/addin/OpenAccessAddin80.addin")));

            // Rollback after a completed install removes the schema file and the LogoID value.
            Assert.True(Helpers.Run(root, "bash", out output, InstallFixture.Script, root, "--setup", "rollback") == 0, output);
            Assert.False(File.Exists(schema));
            Assert.DoesNotContain("LogoID", File.ReadAllText(registryValue));

            // This reinstall's exit code is not checked; the uninstall after it must succeed and
            // remove the schema and the C# EntityDiagrams template.
            Helpers.Run(root, "bash", out output, InstallFixture.Script, root, "--setup", "install");
            Assert.True(Helpers.Run(root, "bash", out output, InstallFixture.Script, root, "--setup", "uninstall") == 0, output);
            Assert.False(File.Exists(schema));
            Assert.False(File.Exists(Path.Combine(root, "vs10.0/Common7/IDE/ItemTemplates/CSharp/1033/EntityDiagrams.zip")));

            // Without the VisualBasic item template folder the install must fail, print its
            // exception message and leave no schema file, because the setup host rolls back a
            // failing Install before rethrowing.
            Directory.Delete(Path.Combine(root, "vs10.0/Common7/IDE/ItemTemplates/VisualBasic"), true);
            Assert.NotEqual(0, Helpers.Run(root, "bash", out output, InstallFixture.Script, root, "--setup", "install"));
            Assert.Contains("Install Task throws exception", output);
            Assert.False(File.Exists(schema));
        }

        [Fact]
        public void WrongArgumentsAndMissingFoldersAreReportedAndTheLogIsWritten()
        {
            string root = Helpers.TempDir(), output;
            // The exit code is not checked; the output must name the bad argument and the log path
            // under root/tmp.
            Helpers.Run(root, "bash", out output, InstallFixture.Script, root, "-bogus");
            Assert.Contains("Wrong argument: -bogus", output);
            Assert.Contains(Path.Combine(root, "tmp", "AddinInstaller.log"), output);

            // alone gets a copy of the installer's build output with no SDK layout around it; like
            // Script, build is reached four folders up from the test output.
            string alone = Helpers.TempDir(), build = Path.Combine(Helpers.Bin, "../../../../src/Telerik/OpenAccess/AddinInstaller/bin/Debug/net48");
            foreach (string file in Directory.GetFiles(build))
                File.Copy(file, Path.Combine(alone, Path.GetFileName(file)));
            // bash -c sets tmp for this one command only, so the log is written into alone itself.
            Helpers.Run(alone, "bash", out output, "-c", "tmp=" + alone + " mono Telerik.OpenAccess.AddinInstaller.exe -showDialog");
            Assert.Contains("Directory not found, look into error messages for details", output);
            Assert.Contains("Error in [Telerik.OpenAccess.AddinInstaller.InstallationPaths]: SdkDirectory not found.", File.ReadAllText(Path.Combine(alone, "AddinInstaller.log")));
        }
    }
}
