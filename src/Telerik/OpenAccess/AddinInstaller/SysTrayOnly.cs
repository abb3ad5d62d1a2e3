/*
 * Runs a message loop with no main window, only a tray icon and its menu. The constructor resolves
 * the installation paths once and shares one AddinFile among all the menu handlers. The enabled
 * state is read from AddinFile again whenever the menu opens and after each action, so the check
 * mark follows the files rather than remembering its own state. Exit hides the icon and ends the
 * loop, and Dispose releases the icon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.OpenAccess.AddinInstaller
{
    /// <summary>
    /// Tray-only mode: an icon whose menu shows whether the add-in files are enabled and switches
    /// them on and off, opens the check dialog, and exits.
    /// </summary>
    public class SysTrayOnly : ApplicationContext
    {
        private readonly NotifyIcon trayIcon = new NotifyIcon();
        private readonly ToolStripMenuItem enabledItem;
        private readonly AddinFile addinFile;

        public SysTrayOnly()
        {
            InstallationPaths paths = new InstallationPaths();
            // Init fills the paths before they are handed to AddinFile, which every handler below
            // then reuses.
            paths.Init();
            this.addinFile = new AddinFile(paths);

            this.enabledItem = new ToolStripMenuItem("OpenAccess add-in enabled", null, this.enabledItem_Click);
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(this.enabledItem);
            menu.Items.Add("Check installation...", null, this.checkItem_Click);
            menu.Items.Add("Exit", null, this.exitItem_Click);
            // Reading the state on each opening keeps the check mark right even if the files
            // changed while the menu was closed.
            menu.Opening += (sender, e) => this.ShowState();

            this.trayIcon.Icon = SystemIcons.Application;
            this.trayIcon.Text = "Telerik OpenAccess add-in";
            this.trayIcon.ContextMenuStrip = menu;
            this.trayIcon.Visible = true;
            this.ShowState();
        }

        private void ShowState()
        {
            this.enabledItem.Checked = this.addinFile.IsEnabled();
        }

        /// <summary>
        /// Rewrites the add-in files in the other state: LoadBehavior 4 (off) or 5 (on).
        /// </summary>
        private void enabledItem_Click(object sender, EventArgs e)
        {
            // The state is read from the files again instead of from the check mark, so the click
            // toggles what is actually on disk.
            if (this.addinFile.IsEnabled())
            {
                this.addinFile.CreateOrPatchAllFileDisabled();
            }
            else
            {
                this.addinFile.CreateOrPatchFile();
            }
            this.ShowState();
        }

        private void checkItem_Click(object sender, EventArgs e)
        {
            using (CheckForm form = new CheckForm())
            {
                form.ShowDialog();
            }
            // The state is refreshed after the dialog closes, in case the files changed while it
            // was open.
            this.ShowState();
        }

        private void exitItem_Click(object sender, EventArgs e)
        {
            // Hiding the icon before ending the loop removes it from the tray straight away
            // instead of leaving it behind.
            this.trayIcon.Visible = false;
            this.ExitThread();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.trayIcon.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
