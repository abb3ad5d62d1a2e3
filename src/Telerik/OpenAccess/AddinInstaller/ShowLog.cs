/*
 * Builds a fixed log window when the form is constructed. There is one tab per kind of entry, and
 * each tab holds a read-only, non-wrapping text box filled with Logger's text at that moment.
 * Entries logged after the form is built therefore do not appear.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.OpenAccess.AddinInstaller
{
    /// <summary>
    /// Shows what Logger collected: everything, then the errors, warnings and infos on their own
    /// tabs.
    /// </summary>
    public class ShowLog : Form
    {
        private readonly TabControl tabs = new TabControl();
        private readonly Button buttonClose = new Button();

        public ShowLog()
        {
            // The tabs appear in the order they are added here, so "All" comes first.
            this.AddPage("All", Logger.GetAll());
            this.AddPage("Errors", Logger.GetErrors());
            this.AddPage("Warnings", Logger.GetWarnings());
            this.AddPage("Infos", Logger.GetInfos());
            // Anchoring on all four sides lets the tabs grow with the form, while the button,
            // anchored bottom-right, stays in its corner.
            this.tabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabs.Location = new Point(12, 12);
            this.tabs.Size = new Size(732, 338);
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // With DialogResult OK, and as the AcceptButton, either a click or Enter closes the
            // form when it is shown with ShowDialog.
            this.buttonClose.DialogResult = DialogResult.OK;
            this.buttonClose.Location = new Point(669, 356);
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.Text = "Close";
            this.ClientSize = new Size(756, 391);
            this.Controls.Add(this.tabs);
            this.Controls.Add(this.buttonClose);
            this.AcceptButton = this.buttonClose;
            this.Text = "Log";
        }

        private void AddPage(string title, string text)
        {
            // Dock Fill makes the box fill its page, and turning word wrap off with both scroll
            // bars keeps each log line on one row.
            var box = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = text };
            var page = new TabPage(title);
            page.Controls.Add(box);
            this.tabs.TabPages.Add(page);
        }
    }
}
