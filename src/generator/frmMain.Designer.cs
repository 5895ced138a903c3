namespace Generator
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.label1 = new System.Windows.Forms.Label();
            this.cbGetAll = new System.Windows.Forms.CheckBox();
            this.cbGetByF = new System.Windows.Forms.CheckBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.cboDatabaseList = new System.Windows.Forms.ComboBox();
            this.grbSPType = new System.Windows.Forms.GroupBox();
            this.cbUpdate = new System.Windows.Forms.CheckBox();
            this.cbDelete = new System.Windows.Forms.CheckBox();
            this.cbInsert = new System.Windows.Forms.CheckBox();
            this.cbGetByIndex = new System.Windows.Forms.CheckBox();
            this.progressMain = new System.Windows.Forms.ProgressBar();
            this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.clbTables = new System.Windows.Forms.CheckedListBox();
            this.cbSelectAll = new System.Windows.Forms.CheckBox();
            this.grbTables = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnPath = new System.Windows.Forms.Button();
            this.lblAddress = new System.Windows.Forms.Label();
            this.txtFolderPath = new System.Windows.Forms.TextBox();
            this.btnExe = new System.Windows.Forms.Button();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.grbSPType.SuspendLayout();
            this.grbTables.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Database Name :";
            // 
            // cbGetAll
            // 
            this.cbGetAll.AutoSize = true;
            this.cbGetAll.Checked = true;
            this.cbGetAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGetAll.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.cbGetAll.Location = new System.Drawing.Point(24, 34);
            this.cbGetAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbGetAll.Name = "cbGetAll";
            this.cbGetAll.Size = new System.Drawing.Size(64, 20);
            this.cbGetAll.TabIndex = 4;
            this.cbGetAll.Text = "Get All";
            this.cbGetAll.UseVisualStyleBackColor = true;
            // 
            // cbGetByF
            // 
            this.cbGetByF.AutoSize = true;
            this.cbGetByF.Checked = true;
            this.cbGetByF.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGetByF.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.cbGetByF.Location = new System.Drawing.Point(24, 62);
            this.cbGetByF.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cbGetByF.Name = "cbGetByF";
            this.cbGetByF.Size = new System.Drawing.Size(135, 20);
            this.cbGetByF.TabIndex = 5;
            this.cbGetByF.Text = "Get By Foriegnkeys";
            this.cbGetByF.UseVisualStyleBackColor = true;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRefresh.Location = new System.Drawing.Point(388, 33);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(123, 34);
            this.btnRefresh.TabIndex = 9;
            this.btnRefresh.Text = "Show Tables";
            this.btnRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // cboDatabaseList
            // 
            this.cboDatabaseList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(253)))), ((int)(((byte)(193)))));
            this.cboDatabaseList.FormattingEnabled = true;
            this.cboDatabaseList.Location = new System.Drawing.Point(134, 33);
            this.cboDatabaseList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cboDatabaseList.Name = "cboDatabaseList";
            this.cboDatabaseList.Size = new System.Drawing.Size(238, 24);
            this.cboDatabaseList.TabIndex = 10;
            this.cboDatabaseList.SelectedIndexChanged += new System.EventHandler(this.cboDatabaseList_SelectedIndexChanged);
            // 
            // grbSPType
            // 
            this.grbSPType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grbSPType.Controls.Add(this.cbUpdate);
            this.grbSPType.Controls.Add(this.cbDelete);
            this.grbSPType.Controls.Add(this.cbInsert);
            this.grbSPType.Controls.Add(this.cbGetByIndex);
            this.grbSPType.Controls.Add(this.cbGetAll);
            this.grbSPType.Controls.Add(this.cbGetByF);
            this.grbSPType.Location = new System.Drawing.Point(541, 76);
            this.grbSPType.Name = "grbSPType";
            this.grbSPType.Size = new System.Drawing.Size(225, 210);
            this.grbSPType.TabIndex = 11;
            this.grbSPType.TabStop = false;
            this.grbSPType.Text = "StoredProcedure Type";
            // 
            // cbUpdate
            // 
            this.cbUpdate.AutoSize = true;
            this.cbUpdate.Checked = true;
            this.cbUpdate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUpdate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.cbUpdate.Location = new System.Drawing.Point(24, 171);
            this.cbUpdate.Name = "cbUpdate";
            this.cbUpdate.Size = new System.Drawing.Size(67, 20);
            this.cbUpdate.TabIndex = 9;
            this.cbUpdate.Text = "Update";
            this.cbUpdate.UseVisualStyleBackColor = true;
            // 
            // cbDelete
            // 
            this.cbDelete.AutoSize = true;
            this.cbDelete.Checked = true;
            this.cbDelete.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDelete.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.cbDelete.Location = new System.Drawing.Point(24, 144);
            this.cbDelete.Name = "cbDelete";
            this.cbDelete.Size = new System.Drawing.Size(63, 20);
            this.cbDelete.TabIndex = 8;
            this.cbDelete.Text = "Delete";
            this.cbDelete.UseVisualStyleBackColor = true;
            // 
            // cbInsert
            // 
            this.cbInsert.AutoSize = true;
            this.cbInsert.Checked = true;
            this.cbInsert.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbInsert.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.cbInsert.Location = new System.Drawing.Point(24, 117);
            this.cbInsert.Name = "cbInsert";
            this.cbInsert.Size = new System.Drawing.Size(60, 20);
            this.cbInsert.TabIndex = 7;
            this.cbInsert.Text = "Insert";
            this.cbInsert.UseVisualStyleBackColor = true;
            // 
            // cbGetByIndex
            // 
            this.cbGetByIndex.AutoSize = true;
            this.cbGetByIndex.Checked = true;
            this.cbGetByIndex.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGetByIndex.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.cbGetByIndex.Location = new System.Drawing.Point(24, 90);
            this.cbGetByIndex.Name = "cbGetByIndex";
            this.cbGetByIndex.Size = new System.Drawing.Size(111, 20);
            this.cbGetByIndex.TabIndex = 6;
            this.cbGetByIndex.Text = "Get By Indexes";
            this.cbGetByIndex.UseVisualStyleBackColor = true;
            // 
            // progressMain
            // 
            this.progressMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(253)))), ((int)(((byte)(193)))));
            this.progressMain.Location = new System.Drawing.Point(13, 446);
            this.progressMain.Name = "progressMain";
            this.progressMain.Size = new System.Drawing.Size(753, 23);
            this.progressMain.TabIndex = 14;
            // 
            // clbTables
            // 
            this.clbTables.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(253)))), ((int)(((byte)(193)))));
            this.clbTables.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.clbTables.ForeColor = System.Drawing.Color.Maroon;
            this.clbTables.FormattingEnabled = true;
            this.clbTables.Location = new System.Drawing.Point(76, 45);
            this.clbTables.Name = "clbTables";
            this.clbTables.Size = new System.Drawing.Size(340, 238);
            this.clbTables.TabIndex = 17;
            // 
            // cbSelectAll
            // 
            this.cbSelectAll.AutoSize = true;
            this.cbSelectAll.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.cbSelectAll.Location = new System.Drawing.Point(76, 22);
            this.cbSelectAll.Name = "cbSelectAll";
            this.cbSelectAll.Size = new System.Drawing.Size(119, 17);
            this.cbSelectAll.TabIndex = 18;
            this.cbSelectAll.Text = "Select / deselect All";
            this.cbSelectAll.UseVisualStyleBackColor = true;
            this.cbSelectAll.CheckedChanged += new System.EventHandler(this.cbSelectAll_CheckedChanged);
            // 
            // grbTables
            // 
            this.grbTables.Controls.Add(this.clbTables);
            this.grbTables.Controls.Add(this.cbSelectAll);
            this.grbTables.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.grbTables.Location = new System.Drawing.Point(13, 74);
            this.grbTables.Name = "grbTables";
            this.grbTables.Size = new System.Drawing.Size(498, 292);
            this.grbTables.TabIndex = 19;
            this.grbTables.TabStop = false;
            this.grbTables.Text = "Table Names   ";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnPath);
            this.groupBox1.Controls.Add(this.lblAddress);
            this.groupBox1.Controls.Add(this.txtFolderPath);
            this.groupBox1.Location = new System.Drawing.Point(13, 372);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(753, 58);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Setting ";
            // 
            // btnPath
            // 
            this.btnPath.Location = new System.Drawing.Point(525, 22);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(75, 23);
            this.btnPath.TabIndex = 21;
            this.btnPath.Text = "Browse";
            this.btnPath.UseVisualStyleBackColor = true;
            this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(131, 22);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(90, 16);
            this.lblAddress.TabIndex = 19;
            this.lblAddress.Text = "Folder Path :";
            // 
            // txtFolderPath
            // 
            this.txtFolderPath.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(253)))), ((int)(((byte)(193)))));
            this.txtFolderPath.Location = new System.Drawing.Point(252, 22);
            this.txtFolderPath.Name = "txtFolderPath";
            this.txtFolderPath.Size = new System.Drawing.Size(267, 23);
            this.txtFolderPath.TabIndex = 18;
            // 
            // btnExe
            // 
            this.btnExe.Enabled = false;
            this.btnExe.Location = new System.Drawing.Point(541, 337);
            this.btnExe.Name = "btnExe";
            this.btnExe.Size = new System.Drawing.Size(225, 27);
            this.btnExe.TabIndex = 22;
            this.btnExe.Text = "Execute";
            this.btnExe.UseVisualStyleBackColor = true;
            this.btnExe.Click += new System.EventHandler(this.btnExe_Click);
            // 
            // btnGenerate
            // 
            this.btnGenerate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(239)))), ((int)(((byte)(214)))));
            this.btnGenerate.Image = ((System.Drawing.Image)(resources.GetObject("btnGenerate.Image")));
            this.btnGenerate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGenerate.Location = new System.Drawing.Point(541, 302);
            this.btnGenerate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(225, 28);
            this.btnGenerate.TabIndex = 21;
            this.btnGenerate.Text = "Generate";
            this.btnGenerate.UseVisualStyleBackColor = false;
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(697, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(94, 126);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 23;
            this.pictureBox1.TabStop = false;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(190)))), ((int)(((byte)(88)))));
            this.ClientSize = new System.Drawing.Size(803, 491);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnExe);
            this.Controls.Add(this.btnGenerate);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grbTables);
            this.Controls.Add(this.progressMain);
            this.Controls.Add(this.grbSPType);
            this.Controls.Add(this.cboDatabaseList);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rabbit.SPGen";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.grbSPType.ResumeLayout(false);
            this.grbSPType.PerformLayout();
            this.grbTables.ResumeLayout(false);
            this.grbTables.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbGetAll;
        private System.Windows.Forms.CheckBox cbGetByF;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.ComboBox cboDatabaseList;
        private System.Windows.Forms.GroupBox grbSPType;
        private System.Windows.Forms.CheckBox cbGetByIndex;
        private System.Windows.Forms.CheckBox cbDelete;
        private System.Windows.Forms.CheckBox cbInsert;
        private System.Windows.Forms.CheckBox cbUpdate;
        private System.Windows.Forms.ProgressBar progressMain;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser;
        private System.Windows.Forms.CheckedListBox clbTables;
        private System.Windows.Forms.CheckBox cbSelectAll;
        private System.Windows.Forms.GroupBox grbTables;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnPath;
        private System.Windows.Forms.Label lblAddress;
        public System.Windows.Forms.TextBox txtFolderPath;
        private System.Windows.Forms.Button btnExe;
        private System.Windows.Forms.Button btnGenerate;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
