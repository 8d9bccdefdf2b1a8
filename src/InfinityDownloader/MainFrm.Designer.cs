namespace InfinityDownloader {
    partial class MainFrm {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.grpLinks = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabTemplate = new System.Windows.Forms.TabPage();
            this.dgvTemplate = new System.Windows.Forms.DataGridView();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.btnToUp = new System.Windows.Forms.Button();
            this.btnToDownload = new System.Windows.Forms.Button();
            this.grpDownload = new System.Windows.Forms.GroupBox();
            this.dgvToDownload = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.btnCancelSelectedDownload = new System.Windows.Forms.Button();
            this.numMaxParalleleDownload = new System.Windows.Forms.NumericUpDown();
            this.btnCancelAll = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.btnDecPriority = new System.Windows.Forms.Button();
            this.btnIncPriority = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.grpLinks.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTemplate)).BeginInit();
            this.panel2.SuspendLayout();
            this.grpDownload.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvToDownload)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxParalleleDownload)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.grpLinks);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.grpDownload);
            this.splitContainer1.Size = new System.Drawing.Size(1027, 663);
            this.splitContainer1.SplitterDistance = 312;
            this.splitContainer1.TabIndex = 0;
            // 
            // grpLinks
            // 
            this.grpLinks.Controls.Add(this.tabControl1);
            this.grpLinks.Controls.Add(this.panel2);
            this.grpLinks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpLinks.Location = new System.Drawing.Point(0, 0);
            this.grpLinks.Name = "grpLinks";
            this.grpLinks.Size = new System.Drawing.Size(1027, 312);
            this.grpLinks.TabIndex = 0;
            this.grpLinks.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabTemplate);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ImageList = this.imageList2;
            this.tabControl1.Location = new System.Drawing.Point(3, 16);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1021, 261);
            this.tabControl1.TabIndex = 1;
            // 
            // tabTemplate
            // 
            this.tabTemplate.Controls.Add(this.dgvTemplate);
            this.tabTemplate.Location = new System.Drawing.Point(4, 23);
            this.tabTemplate.Name = "tabTemplate";
            this.tabTemplate.Padding = new System.Windows.Forms.Padding(3);
            this.tabTemplate.Size = new System.Drawing.Size(1013, 234);
            this.tabTemplate.TabIndex = 0;
            this.tabTemplate.Text = "tabTemplate";
            this.tabTemplate.UseVisualStyleBackColor = true;
            // 
            // dgvTemplate
            // 
            this.dgvTemplate.AllowUserToAddRows = false;
            this.dgvTemplate.AllowUserToDeleteRows = false;
            this.dgvTemplate.AllowUserToOrderColumns = true;
            this.dgvTemplate.AllowUserToResizeRows = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.Cornsilk;
            this.dgvTemplate.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvTemplate.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTemplate.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvTemplate.Location = new System.Drawing.Point(3, 3);
            this.dgvTemplate.Name = "dgvTemplate";
            this.dgvTemplate.RowHeadersWidth = 24;
            this.dgvTemplate.RowTemplate.Height = 18;
            this.dgvTemplate.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTemplate.Size = new System.Drawing.Size(1007, 228);
            this.dgvTemplate.TabIndex = 0;
            this.dgvTemplate.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTemplate_CellDoubleClick);
            this.dgvTemplate.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvMods_RowsAdded);
            // 
            // imageList2
            // 
            this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.btnToUp);
            this.panel2.Controls.Add(this.btnToDownload);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(3, 277);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1021, 32);
            this.panel2.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(943, 6);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnToUp
            // 
            this.btnToUp.Image = ((System.Drawing.Image)(resources.GetObject("btnToUp.Image")));
            this.btnToUp.Location = new System.Drawing.Point(511, 6);
            this.btnToUp.Name = "btnToUp";
            this.btnToUp.Size = new System.Drawing.Size(30, 23);
            this.btnToUp.TabIndex = 1;
            this.toolTip1.SetToolTip(this.btnToUp, "Selected mods (with Ctrl or Shift) in the bottom ToDownload grid will go to the u" +
        "pper grid");
            this.btnToUp.UseVisualStyleBackColor = true;
            this.btnToUp.Click += new System.EventHandler(this.btnToUp_Click);
            // 
            // btnToDownload
            // 
            this.btnToDownload.Image = ((System.Drawing.Image)(resources.GetObject("btnToDownload.Image")));
            this.btnToDownload.Location = new System.Drawing.Point(475, 6);
            this.btnToDownload.Name = "btnToDownload";
            this.btnToDownload.Size = new System.Drawing.Size(30, 23);
            this.btnToDownload.TabIndex = 0;
            this.toolTip1.SetToolTip(this.btnToDownload, "Selected mods (with Ctrl or Shift) in the upper grid will go to the bottom ToDown" +
        "load grid");
            this.btnToDownload.UseVisualStyleBackColor = true;
            this.btnToDownload.Click += new System.EventHandler(this.btnToDownload_Click);
            // 
            // grpDownload
            // 
            this.grpDownload.Controls.Add(this.dgvToDownload);
            this.grpDownload.Controls.Add(this.panel1);
            this.grpDownload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpDownload.Location = new System.Drawing.Point(0, 0);
            this.grpDownload.Name = "grpDownload";
            this.grpDownload.Size = new System.Drawing.Size(1027, 347);
            this.grpDownload.TabIndex = 0;
            this.grpDownload.TabStop = false;
            this.grpDownload.Text = "Download";
            // 
            // dgvToDownload
            // 
            this.dgvToDownload.AllowUserToAddRows = false;
            this.dgvToDownload.AllowUserToDeleteRows = false;
            this.dgvToDownload.AllowUserToOrderColumns = true;
            this.dgvToDownload.AllowUserToResizeRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.Cornsilk;
            this.dgvToDownload.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvToDownload.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvToDownload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvToDownload.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvToDownload.Location = new System.Drawing.Point(3, 16);
            this.dgvToDownload.Name = "dgvToDownload";
            this.dgvToDownload.RowHeadersWidth = 24;
            this.dgvToDownload.RowTemplate.Height = 18;
            this.dgvToDownload.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvToDownload.Size = new System.Drawing.Size(940, 328);
            this.dgvToDownload.TabIndex = 0;
            this.dgvToDownload.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvToDownload_CellDoubleClick);
            this.dgvToDownload.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvMods_RowsAdded);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.btnCancelSelectedDownload);
            this.panel1.Controls.Add(this.numMaxParalleleDownload);
            this.panel1.Controls.Add(this.btnCancelAll);
            this.panel1.Controls.Add(this.btnDownload);
            this.panel1.Controls.Add(this.btnDecPriority);
            this.panel1.Controls.Add(this.btnIncPriority);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(943, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(81, 328);
            this.panel1.TabIndex = 1;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(3, 189);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 6;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnCancelSelectedDownload
            // 
            this.btnCancelSelectedDownload.Location = new System.Drawing.Point(3, 58);
            this.btnCancelSelectedDownload.Name = "btnCancelSelectedDownload";
            this.btnCancelSelectedDownload.Size = new System.Drawing.Size(75, 23);
            this.btnCancelSelectedDownload.TabIndex = 2;
            this.btnCancelSelectedDownload.Text = "Cancel selected downloads";
            this.btnCancelSelectedDownload.UseVisualStyleBackColor = true;
            this.btnCancelSelectedDownload.Click += new System.EventHandler(this.btnCancelSelectedDownload_Click);
            // 
            // numMaxParalleleDownload
            // 
            this.numMaxParalleleDownload.Location = new System.Drawing.Point(3, 3);
            this.numMaxParalleleDownload.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numMaxParalleleDownload.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMaxParalleleDownload.Name = "numMaxParalleleDownload";
            this.numMaxParalleleDownload.Size = new System.Drawing.Size(75, 20);
            this.numMaxParalleleDownload.TabIndex = 0;
            this.toolTip1.SetToolTip(this.numMaxParalleleDownload, "# max of simultaneous downloads");
            this.numMaxParalleleDownload.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // btnCancelAll
            // 
            this.btnCancelAll.Location = new System.Drawing.Point(3, 87);
            this.btnCancelAll.Name = "btnCancelAll";
            this.btnCancelAll.Size = new System.Drawing.Size(75, 23);
            this.btnCancelAll.TabIndex = 3;
            this.btnCancelAll.Text = "Cancel All";
            this.btnCancelAll.UseVisualStyleBackColor = true;
            this.btnCancelAll.Click += new System.EventHandler(this.btnCancelAll_Click);
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(3, 29);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(75, 23);
            this.btnDownload.TabIndex = 1;
            this.btnDownload.Text = "Download";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // btnDecPriority
            // 
            this.btnDecPriority.Image = ((System.Drawing.Image)(resources.GetObject("btnDecPriority.Image")));
            this.btnDecPriority.Location = new System.Drawing.Point(3, 160);
            this.btnDecPriority.Name = "btnDecPriority";
            this.btnDecPriority.Size = new System.Drawing.Size(30, 23);
            this.btnDecPriority.TabIndex = 5;
            this.toolTip1.SetToolTip(this.btnDecPriority, "Decrease priority (download begin from the top of the grid)");
            this.btnDecPriority.UseVisualStyleBackColor = true;
            this.btnDecPriority.Click += new System.EventHandler(this.btnDecPriority_Click);
            // 
            // btnIncPriority
            // 
            this.btnIncPriority.Image = ((System.Drawing.Image)(resources.GetObject("btnIncPriority.Image")));
            this.btnIncPriority.Location = new System.Drawing.Point(3, 131);
            this.btnIncPriority.Name = "btnIncPriority";
            this.btnIncPriority.Size = new System.Drawing.Size(30, 23);
            this.btnIncPriority.TabIndex = 4;
            this.toolTip1.SetToolTip(this.btnIncPriority, "Increase priority (download begin from the top of the grid)");
            this.btnIncPriority.UseVisualStyleBackColor = true;
            this.btnIncPriority.Click += new System.EventHandler(this.btnIncPriority_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "transparent.gif");
            this.imageList1.Images.SetKeyName(1, "reload.png");
            this.imageList1.Images.SetKeyName(2, "download_Blue.png");
            this.imageList1.Images.SetKeyName(3, "cross.png");
            this.imageList1.Images.SetKeyName(4, "check_green.png");
            this.imageList1.Images.SetKeyName(5, "warning.png");
            this.imageList1.Images.SetKeyName(6, "warning.png");
            this.imageList1.Images.SetKeyName(7, "warning.png");
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "txt";
            this.openFileDialog1.Filter = "Text files|*.txt;*.*";
            this.openFileDialog1.InitialDirectory = "./";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "txt";
            this.saveFileDialog1.Filter = "Text files|*.txt;*.*";
            this.saveFileDialog1.InitialDirectory = "./";
            // 
            // MainFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1027, 663);
            this.Controls.Add(this.splitContainer1);
            this.KeyPreview = true;
            this.Name = "MainFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Infinity Downloader v0.04a";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainFrm_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.grpLinks.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabTemplate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTemplate)).EndInit();
            this.panel2.ResumeLayout(false);
            this.grpDownload.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvToDownload)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numMaxParalleleDownload)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox grpDownload;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnDecPriority;
        private System.Windows.Forms.Button btnIncPriority;
        private System.Windows.Forms.Button btnCancelAll;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.NumericUpDown numMaxParalleleDownload;
        private System.Windows.Forms.Button btnCancelSelectedDownload;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox grpLinks;
        private System.Windows.Forms.DataGridView dgvTemplate;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnToUp;
        private System.Windows.Forms.Button btnToDownload;
        private System.Windows.Forms.DataGridView dgvToDownload;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabTemplate;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ImageList imageList2;
    }
}
