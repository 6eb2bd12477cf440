namespace Updater
{
    partial class Distributor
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

        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.m_ColumnCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.m_ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_ColumnIPAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_ColumnVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_ColumnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_lblCurrentVersionTitle = new System.Windows.Forms.Label();
            this.m_lblCurrentVersion = new System.Windows.Forms.Label();
            this.m_lblSelectFile = new System.Windows.Forms.Label();
            this.m_textBoxFilePath = new System.Windows.Forms.TextBox();
            this.m_btnSelectFilePath = new System.Windows.Forms.Button();
            this.m_btnSelectedItemUpdate = new System.Windows.Forms.Button();
            this.m_btnAutoScan = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_ColumnCheck,
            this.m_ColumnType,
            this.m_ColumnIPAddress,
            this.m_ColumnVersion,
            this.m_ColumnStatus});
            this.dataGridView1.Location = new System.Drawing.Point(9, 107);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(602, 337);
            this.dataGridView1.TabIndex = 0;
            // 
            // m_ColumnCheck
            // 
            this.m_ColumnCheck.HeaderText = "";
            this.m_ColumnCheck.Name = "m_ColumnCheck";
            // 
            // m_ColumnType
            // 
            this.m_ColumnType.HeaderText = "타입";
            this.m_ColumnType.Name = "m_ColumnType";
            // 
            // m_ColumnIPAddress
            // 
            this.m_ColumnIPAddress.HeaderText = "IP 주소";
            this.m_ColumnIPAddress.Name = "m_ColumnIPAddress";
            // 
            // m_ColumnVersion
            // 
            this.m_ColumnVersion.HeaderText = "버전";
            this.m_ColumnVersion.Name = "m_ColumnVersion";
            // 
            // m_ColumnStatus
            // 
            this.m_ColumnStatus.HeaderText = "상태";
            this.m_ColumnStatus.Name = "m_ColumnStatus";
            // 
            // m_lblCurrentVersionTitle
            // 
            this.m_lblCurrentVersionTitle.AutoSize = true;
            this.m_lblCurrentVersionTitle.Location = new System.Drawing.Point(6, 9);
            this.m_lblCurrentVersionTitle.Name = "m_lblCurrentVersionTitle";
            this.m_lblCurrentVersionTitle.Size = new System.Drawing.Size(55, 14);
            this.m_lblCurrentVersionTitle.TabIndex = 1;
            this.m_lblCurrentVersionTitle.Text = "현재버전";
            // 
            // m_lblCurrentVersion
            // 
            this.m_lblCurrentVersion.AutoSize = true;
            this.m_lblCurrentVersion.Location = new System.Drawing.Point(72, 9);
            this.m_lblCurrentVersion.Name = "m_lblCurrentVersion";
            this.m_lblCurrentVersion.Size = new System.Drawing.Size(144, 14);
            this.m_lblCurrentVersion.TabIndex = 2;
            this.m_lblCurrentVersion.Text = "__CURRENT_VERSION__";
            // 
            // m_lblSelectFile
            // 
            this.m_lblSelectFile.AutoSize = true;
            this.m_lblSelectFile.Location = new System.Drawing.Point(6, 37);
            this.m_lblSelectFile.Name = "m_lblSelectFile";
            this.m_lblSelectFile.Size = new System.Drawing.Size(59, 14);
            this.m_lblSelectFile.TabIndex = 3;
            this.m_lblSelectFile.Text = "파일 선택";
            // 
            // m_textBoxFilePath
            // 
            this.m_textBoxFilePath.Location = new System.Drawing.Point(75, 34);
            this.m_textBoxFilePath.Name = "m_textBoxFilePath";
            this.m_textBoxFilePath.ReadOnly = true;
            this.m_textBoxFilePath.Size = new System.Drawing.Size(443, 22);
            this.m_textBoxFilePath.TabIndex = 4;
            // 
            // m_btnSelectFilePath
            // 
            this.m_btnSelectFilePath.Location = new System.Drawing.Point(524, 31);
            this.m_btnSelectFilePath.Name = "m_btnSelectFilePath";
            this.m_btnSelectFilePath.Size = new System.Drawing.Size(40, 27);
            this.m_btnSelectFilePath.TabIndex = 5;
            this.m_btnSelectFilePath.Text = "...";
            this.m_btnSelectFilePath.UseVisualStyleBackColor = true;
            this.m_btnSelectFilePath.Click += new System.EventHandler(this.m_btnSelectFilePath_Click);
            // 
            // m_btnSelectedItemUpdate
            // 
            this.m_btnSelectedItemUpdate.Location = new System.Drawing.Point(489, 450);
            this.m_btnSelectedItemUpdate.Name = "m_btnSelectedItemUpdate";
            this.m_btnSelectedItemUpdate.Size = new System.Drawing.Size(122, 23);
            this.m_btnSelectedItemUpdate.TabIndex = 6;
            this.m_btnSelectedItemUpdate.Text = "선택항목 업데이트";
            this.m_btnSelectedItemUpdate.UseVisualStyleBackColor = true;
            this.m_btnSelectedItemUpdate.Click += new System.EventHandler(this.m_btnSelectedItemUpdate_Click);
            // 
            // m_btnAutoScan
            // 
            this.m_btnAutoScan.Location = new System.Drawing.Point(9, 78);
            this.m_btnAutoScan.Name = "m_btnAutoScan";
            this.m_btnAutoScan.Size = new System.Drawing.Size(75, 23);
            this.m_btnAutoScan.TabIndex = 7;
            this.m_btnAutoScan.Text = "자동 검색";
            this.m_btnAutoScan.UseVisualStyleBackColor = true;
            this.m_btnAutoScan.Click += new System.EventHandler(this.m_btnAutoScan_Click);
            // 
            // Distributor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(626, 479);
            this.Controls.Add(this.m_btnAutoScan);
            this.Controls.Add(this.m_btnSelectedItemUpdate);
            this.Controls.Add(this.m_btnSelectFilePath);
            this.Controls.Add(this.m_textBoxFilePath);
            this.Controls.Add(this.m_lblSelectFile);
            this.Controls.Add(this.m_lblCurrentVersion);
            this.Controls.Add(this.m_lblCurrentVersionTitle);
            this.Controls.Add(this.dataGridView1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.Name = "Distributor";
            this.Text = "Updater 패치파일 배포용 EXE";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Distributor_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label m_lblCurrentVersionTitle;
        private System.Windows.Forms.Label m_lblCurrentVersion;
        private System.Windows.Forms.Label m_lblSelectFile;
        private System.Windows.Forms.TextBox m_textBoxFilePath;
        private System.Windows.Forms.Button m_btnSelectFilePath;
        private System.Windows.Forms.DataGridViewCheckBoxColumn m_ColumnCheck;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_ColumnType;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_ColumnIPAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_ColumnVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_ColumnStatus;
        private System.Windows.Forms.Button m_btnSelectedItemUpdate;
        private System.Windows.Forms.Button m_btnAutoScan;
    }
}
