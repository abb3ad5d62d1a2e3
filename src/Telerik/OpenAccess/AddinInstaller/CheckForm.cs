/*
 * Shows a read-only grid of installation checks for the OpenAccess add-in and lets the user
 * install, uninstall or open the log. Check builds a fresh list of CheckGridBinding rows from
 * InstallationPaths, AddinFile, RegistryKeyHandling, SchemaFile and DSLFile and binds that list to
 * the grid. The grid's columns read the Info, ImagePos and Value properties of each row. The
 * constructor runs Check once, and the Install and Uninstall handlers call it again after their
 * steps so the grid shows the new state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Configuration.Install;
using System.Drawing;

namespace Telerik.OpenAccess.AddinInstaller
{
    public class CheckForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.BindingSource checkGridBindingBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn infoDataGridViewTextBoxColumn;
        /// <summary>
        /// Image column bound to ImagePos, so it shows the bitmap chosen from each row's Status.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn statusDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Value;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonInstall;
        private System.Windows.Forms.Button buttonUninstall;
        private System.Windows.Forms.Button buttonShowLog;

        /// <summary>
        /// The controls must exist before Check runs, because Check writes straight into
        /// dataGridView1.
        /// </summary>
        public CheckForm()
        {
            this.InitializeComponent();
            this.Check();
        }

        /// <summary>
        /// Builds the rows in a fixed order: three Visual Studio directories, three OpenAccess
        /// directories, three add-in availability rows, up to three content rows, one registry row,
        /// three schema rows and one DSL row. That gives between 14 and 17 rows.
        /// </summary>
        private void Check()
        {
            List<CheckGridBinding> bindings = new List<CheckGridBinding>();

            // A new InstallationPaths is created and initialised on each call; no instance is kept
            // between refreshes.
            InstallationPaths paths = new InstallationPaths();
            paths.Init();

            CheckGridBinding binding = new CheckGridBinding();
            binding.Info = "Visual Studio 2005 installed";
            binding.Value = paths.VisualStudio80Directory;
            // Null and empty both count as missing. For example, a null VisualStudio80Directory
            // gives Status false and a blank Value cell, while a found directory shows its path.
            if (String.IsNullOrEmpty(paths.VisualStudio80Directory))
            {
                binding.Status = false;
            }
            else
            {
                binding.Status = true;
            }
            bindings.Add(binding);

            binding = new CheckGridBinding();
            binding.Info = "Visual Studio 2008 installed";
            binding.Value = paths.VisualStudio90Directory;
            if (String.IsNullOrEmpty(paths.VisualStudio90Directory))
            {
                binding.Status = false;
            }
            else
            {
                binding.Status = true;
            }
            bindings.Add(binding);

            binding = new CheckGridBinding();
            binding.Info = "Visual Studio 2010 installed";
            binding.Value = paths.VisualStudio100Directory;
            if (String.IsNullOrEmpty(paths.VisualStudio100Directory))
            {
                binding.Status = false;
            }
            else
            {
                binding.Status = true;
            }
            bindings.Add(binding);

            binding = new CheckGridBinding();
            binding.Info = "OpenAccess bin directory";
            binding.Value = paths.BinDirectory;
            if (String.IsNullOrEmpty(paths.BinDirectory))
            {
                binding.Status = false;
            }
            else
            {
                binding.Status = true;
            }
            bindings.Add(binding);

            binding = new CheckGridBinding();
            binding.Info = "OpenAccess sdk directory";
            binding.Value = paths.SdkDirectory;
            if (String.IsNullOrEmpty(paths.SdkDirectory))
            {
                binding.Status = false;
            }
            else
            {
                binding.Status = true;
            }
            bindings.Add(binding);

            binding = new CheckGridBinding();
            binding.Info = "OpenAccess addin directory";
            binding.Value = paths.AddinFileDirectory;
            if (String.IsNullOrEmpty(paths.AddinFileDirectory))
            {
                binding.Status = false;
            }
            else
            {
                binding.Status = true;
            }
            bindings.Add(binding);

            // Availability rows never set Value, so their Value cell stays blank whether they pass
            // or fail.
            AddinFile addinFile = new AddinFile(paths);

            binding = new CheckGridBinding();
            binding.Info = "OpenAccess addin file for Visual Studio 2005 available";
            binding.Status = addinFile.Is80Available();
            bindings.Add(binding);

            binding = new CheckGridBinding();
            binding.Info = "OpenAccess addin file for Visual Studio 2008 available";
            binding.Status = addinFile.Is90Available();
            bindings.Add(binding);

            binding = new CheckGridBinding();
            binding.Info = "OpenAccess addin file for Visual Studio 2010 available";
            binding.Status = addinFile.Is100Available();
            bindings.Add(binding);

            // A content row is added only when the matching add-in file is available. A failing
            // content row shows what Content80 returns.
            if (addinFile.Is80Available())
            {
                binding = new CheckGridBinding();
                binding.Info = "OpenAccess addin file for Visual Studio 2005 content check";
                binding.Status = addinFile.Is80Ok();
                if (!binding.Status)
                {
                    binding.Value = addinFile.Content80();
                }
                bindings.Add(binding);
            }
            if (addinFile.Is90Available())
            {
                binding = new CheckGridBinding();
                binding.Info = "OpenAccess addin file for Visual Studio 2008 content check";
                binding.Status = addinFile.Is90Ok();
                if (!binding.Status)
                {
                    binding.Value = addinFile.Content90();
                }
                bindings.Add(binding);
            }
            if (addinFile.Is100Available())
            {
                binding = new CheckGridBinding();
                binding.Info = "OpenAccess addin file for Visual Studio 2010 content check";
                binding.Status = addinFile.Is100Ok();
                if (!binding.Status)
                {
                    binding.Value = addinFile.Content100();
                }
                bindings.Add(binding);
            }

            // Init is called before CheckKeys here and in both button handlers. This check passes
            // false, while the install handler passes true to the same method.
            RegistryKeyHandling keyHandling = new RegistryKeyHandling(paths);
            keyHandling.Init();

            binding = new CheckGridBinding();
            binding.Info = "OpenAccess addin and package registry keys check";
            binding.Status = keyHandling.CheckKeys(false);
            if (!binding.Status)
            {
                binding.Value = "Check log for more info";
            }
            bindings.Add(binding);

            // Schema rows are listed in the order 9.0, 8.0, 10.0. Failing rows from here on point
            // to the log instead of giving a value.
            SchemaFile schemaFile = new SchemaFile(paths);

            binding = new CheckGridBinding();
            binding.Info = "OpenAccess config schema file for Visual Studio 9.0";
            binding.Status = schemaFile.CheckFile90();
            if (!binding.Status)
            {
                binding.Value = "Check log for more info";
            }
            bindings.Add(binding);

            binding = new CheckGridBinding();
            binding.Info = "OpenAccess config schema file for Visual Studio 8.0";
            binding.Status = schemaFile.CheckFile80();
            if (!binding.Status)
            {
                binding.Value = "Check log for more info";
            }
            bindings.Add(binding);

            binding = new CheckGridBinding();
            binding.Info = "OpenAccess config schema file for Visual Studio 10.0";
            binding.Status = schemaFile.CheckFile100();
            if (!binding.Status)
            {
                binding.Value = "Check log for more info";
            }
            bindings.Add(binding);

            DSLFile dslFile = new DSLFile(paths);

            binding = new CheckGridBinding();
            binding.Info = "OpenAccess DSL zip file for Visual Studio 10.0";
            binding.Status = dslFile.CheckFile100();
            if (!binding.Status)
            {
                binding.Value = "Check log for more info";
            }
            bindings.Add(binding);

            // The plain List replaces the BindingSource set in InitializeComponent. A List raises
            // no change events, so every refresh has to build and assign a new list.
            this.dataGridView1.DataSource = bindings;
            // Sizing is set after binding so the column widths fit the new cell contents.
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        }

        /// <summary>
        /// Runs the install steps in order: copy the schema file, create or patch the add-in file,
        /// copy the DSL files, then handle the registry keys. An exception skips all later steps
        /// and is passed to Logger.AddError. The grid is refreshed in either case.
        /// </summary>
        private void buttonInstall_Click(object sender, EventArgs e)
        {
            try
            {
                InstallationPaths paths = new InstallationPaths();
                paths.Init();
                SchemaFile schemaFile = new SchemaFile(paths);
                schemaFile.CopyFile();

                AddinFile addinFile = new AddinFile(paths);
                addinFile.CreateOrPatchFile();

                DSLFile dslFile = new DSLFile(paths);
                dslFile.CopyFile();

                RegistryKeyHandling keyHandling = new RegistryKeyHandling(paths);
                keyHandling.Init();
                keyHandling.CheckKeys(true);
            }
            catch (Exception ex)
            {
                Logger.AddError(this.GetType(), "Install error: " + ex);
            }

            this.Check();
        }

        /// <summary>
        /// Removes the registry keys first, then the schema file, then the DSL files. As with
        /// install, the first exception ends the sequence and is logged, and the grid is refreshed
        /// anyway.
        /// </summary>
        private void buttonUninstall_Click(object sender, EventArgs e)
        {
            try
            {
                InstallationPaths paths = new InstallationPaths();
                paths.Init();

                SchemaFile schemaFile = new SchemaFile(paths);
                AddinFile addinFile = new AddinFile(paths);

                RegistryKeyHandling keyHandling = new RegistryKeyHandling(paths);
                keyHandling.Init();
                keyHandling.RemoveKeys();

                schemaFile = new SchemaFile(paths);
                schemaFile.DeleteFile();

                DSLFile dslFile = new DSLFile(paths);
                dslFile.DeleteFile();
            }
            catch (Exception ex)
            {
                Logger.AddError(this.GetType(), "Install error: " + ex);
            }

            this.Check();
        }

        /// <summary>
        /// Shows the log modally; the grid is not refreshed when it closes.
        /// </summary>
        private void buttonShowLog_Click(object sender, EventArgs e)
        {
            ShowLog log = new ShowLog();
            log.ShowDialog();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The components container, which owns the BindingSource, is disposed only on an explicit
        /// Dispose call, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Automatic column generation is off, so only the three declared columns appear. Each is
        /// bound by DataPropertyName to Info, ImagePos or Value. The grid is anchored on all sides
        /// and the buttons to the bottom, so resizing the form stretches the grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            this.dataGridView1 = new DataGridView();
            this.Value = new DataGridViewTextBoxColumn();
            this.buttonClose = new Button();
            this.buttonInstall = new Button();
            this.buttonUninstall = new Button();
            this.buttonShowLog = new Button();
            this.infoDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.statusDataGridViewCheckBoxColumn = new DataGridViewImageColumn();
            this.checkGridBindingBindingSource = new BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkGridBindingBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.AutoGenerateColumns = false;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
                this.infoDataGridViewTextBoxColumn,
                this.statusDataGridViewCheckBoxColumn,
                this.Value});
            this.dataGridView1.DataSource = this.checkGridBindingBindingSource;
            defaultStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultStyle.BackColor = SystemColors.Window;
            defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            defaultStyle.ForeColor = SystemColors.ControlText;
            defaultStyle.SelectionBackColor = SystemColors.Highlight;
            defaultStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultStyle.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = defaultStyle;
            this.dataGridView1.Location = new Point(12, 12);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dataGridView1.Size = new Size(732, 338);
            this.dataGridView1.TabIndex = 0;
            // 
            // Value
            // 
            this.Value.DataPropertyName = "Value";
            this.Value.HeaderText = "Value";
            this.Value.Name = "Value";
            this.Value.ReadOnly = true;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.DialogResult = DialogResult.OK;
            this.buttonClose.Location = new Point(669, 356);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // 
            // buttonInstall
            // 
            this.buttonInstall.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonInstall.Location = new Point(12, 356);
            this.buttonInstall.Name = "buttonInstall";
            this.buttonInstall.Size = new Size(75, 23);
            this.buttonInstall.TabIndex = 2;
            this.buttonInstall.Text = "Install";
            this.buttonInstall.UseVisualStyleBackColor = true;
            this.buttonInstall.Click += new EventHandler(this.buttonInstall_Click);
            // 
            // buttonUninstall
            // 
            this.buttonUninstall.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonUninstall.Location = new Point(93, 356);
            this.buttonUninstall.Name = "buttonUninstall";
            this.buttonUninstall.Size = new Size(75, 23);
            this.buttonUninstall.TabIndex = 3;
            this.buttonUninstall.Text = "Uninstall";
            this.buttonUninstall.UseVisualStyleBackColor = true;
            this.buttonUninstall.Click += new EventHandler(this.buttonUninstall_Click);
            // 
            // buttonShowLog
            // 
            this.buttonShowLog.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonShowLog.Location = new Point(174, 356);
            this.buttonShowLog.Name = "buttonShowLog";
            this.buttonShowLog.Size = new Size(75, 23);
            this.buttonShowLog.TabIndex = 4;
            this.buttonShowLog.Text = "Show Log";
            this.buttonShowLog.UseVisualStyleBackColor = true;
            this.buttonShowLog.Click += new EventHandler(this.buttonShowLog_Click);
            // 
            // infoDataGridViewTextBoxColumn
            // 
            this.infoDataGridViewTextBoxColumn.DataPropertyName = "Info";
            this.infoDataGridViewTextBoxColumn.HeaderText = "Info";
            this.infoDataGridViewTextBoxColumn.Name = "infoDataGridViewTextBoxColumn";
            this.infoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // statusDataGridViewCheckBoxColumn
            // 
            this.statusDataGridViewCheckBoxColumn.DataPropertyName = "ImagePos";
            this.statusDataGridViewCheckBoxColumn.HeaderText = "Status";
            this.statusDataGridViewCheckBoxColumn.Image = global::Telerik.OpenAccess.AddinInstaller.Properties.Resources.Critical;
            this.statusDataGridViewCheckBoxColumn.Name = "statusDataGridViewCheckBoxColumn";
            this.statusDataGridViewCheckBoxColumn.ReadOnly = true;
            this.statusDataGridViewCheckBoxColumn.Resizable = DataGridViewTriState.True;
            // 
            // checkGridBindingBindingSource
            // 
            this.checkGridBindingBindingSource.DataSource = typeof(CheckGridBinding);
            // 
            // CheckForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(756, 391);
            this.Controls.Add(this.buttonShowLog);
            this.Controls.Add(this.buttonUninstall);
            this.Controls.Add(this.buttonInstall);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.dataGridView1);
            this.Name = "CheckForm";
            this.Text = "CheckForm";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkGridBindingBindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }



    /// <summary>
    /// One grid row. Info is the label, Status is pass or fail, and Value holds optional detail
    /// such as a path, file content or a pointer to the log.
    /// </summary>
    class CheckGridBinding
    {
        public string Info { get; set;}
        public bool Status { get; set;}
        public string Value { get; set; }

        /// <summary>
        /// These are static, so all rows share two bitmaps. They are loaded on the first ImagePos
        /// read and then reused.
        /// </summary>
        static System.Drawing.Bitmap ok;
        static System.Drawing.Bitmap failure;

        /// <summary>
        /// On first use, loads both embedded bitmaps and makes their magenta pixels transparent. It
        /// then returns the failure image when Status is false and the OK image otherwise.
        /// </summary>
        public Image ImagePos
        {
            get {
                
                
            if (failure == null)
            {
                System.IO.Stream stream = this.GetType().Assembly.GetManifestResourceStream("Telerik.OpenAccess.AddinInstaller.Resources.Critical.bmp");
                CheckGridBinding.failure = new System.Drawing.Bitmap(stream);
                CheckGridBinding.failure.MakeTransparent(Color.Magenta);
            }
            if( ok == null)
            {
                System.IO.Stream stream = this.GetType().Assembly.GetManifestResourceStream("Telerik.OpenAccess.AddinInstaller.Resources.OK.bmp");
                CheckGridBinding.ok = new System.Drawing.Bitmap(stream);
                CheckGridBinding.ok.MakeTransparent(Color.Magenta);
            }
            
            if( !this.Status)
            {
                return failure;
            }
            return ok;

            }
        }
    }
}
