namespace Updater
{
    partial class Updater
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        private void InitializeComponent()
        {
            this.m_lblInstalledList = new System.Windows.Forms.Label();
            this.m_cmBoxWeekly = new System.Windows.Forms.ComboBox();
            this.m_dateTimePickerTime = new System.Windows.Forms.DateTimePicker();
            this.m_cmboxSelectCycle = new System.Windows.Forms.ComboBox();
            this.m_numericUpDownSelectMonthly = new System.Windows.Forms.NumericUpDown();
            this.m_chkBoxUseAutoUpdate = new System.Windows.Forms.CheckBox();
            this.headerCheckedDatagridView1 = new PostReviewBoard.HeaderCheckedDatagridView();
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownSelectMonthly)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblInstalledList
            // 
            this.m_lblInstalledList.AutoSize = true;
            this.m_lblInstalledList.Location = new System.Drawing.Point(4, 5);
            this.m_lblInstalledList.Name = "m_lblInstalledList";
            this.m_lblInstalledList.Size = new System.Drawing.Size(105, 14);
            this.m_lblInstalledList.TabIndex = 14;
            this.m_lblInstalledList.Text = "이거_안보입니다_";
            // 
            // m_cmBoxWeekly
            // 
            this.m_cmBoxWeekly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cmBoxWeekly.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmBoxWeekly.FormattingEnabled = true;
            this.m_cmBoxWeekly.Location = new System.Drawing.Point(160, 219);
            this.m_cmBoxWeekly.Name = "m_cmBoxWeekly";
            this.m_cmBoxWeekly.Size = new System.Drawing.Size(85, 22);
            this.m_cmBoxWeekly.TabIndex = 12;
            this.m_cmBoxWeekly.DropDown += new System.EventHandler(this.ComboBoxWeekly_DropDown);
            this.m_cmBoxWeekly.SelectedValueChanged += new System.EventHandler(this.ComboBoxWeekly_SelectedValueChanged);
            // 
            // m_dateTimePickerTime
            // 
            this.m_dateTimePickerTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_dateTimePickerTime.CustomFormat = "HH:mm";
            this.m_dateTimePickerTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_dateTimePickerTime.Location = new System.Drawing.Point(251, 219);
            this.m_dateTimePickerTime.Name = "m_dateTimePickerTime";
            this.m_dateTimePickerTime.ShowUpDown = true;
            this.m_dateTimePickerTime.Size = new System.Drawing.Size(92, 22);
            this.m_dateTimePickerTime.TabIndex = 11;
            this.m_dateTimePickerTime.ValueChanged += new System.EventHandler(this.DateTimePicker_ValueChanged);
            this.m_dateTimePickerTime.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DateTimePicker_Keyup);
            // 
            // m_cmboxSelectCycle
            // 
            this.m_cmboxSelectCycle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cmboxSelectCycle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmboxSelectCycle.FormattingEnabled = true;
            this.m_cmboxSelectCycle.Location = new System.Drawing.Point(14, 220);
            this.m_cmboxSelectCycle.Name = "m_cmboxSelectCycle";
            this.m_cmboxSelectCycle.Size = new System.Drawing.Size(84, 22);
            this.m_cmboxSelectCycle.TabIndex = 10;
            this.m_cmboxSelectCycle.DropDown += new System.EventHandler(this.ComboBoxSelectCycle_DropDown);
            this.m_cmboxSelectCycle.SelectedValueChanged += new System.EventHandler(this.ComboBoxSelectCycle_SelectedValueChanged);
            // 
            // m_numericUpDownSelectMonthly
            // 
            this.m_numericUpDownSelectMonthly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_numericUpDownSelectMonthly.Location = new System.Drawing.Point(104, 220);
            this.m_numericUpDownSelectMonthly.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.m_numericUpDownSelectMonthly.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericUpDownSelectMonthly.Name = "m_numericUpDownSelectMonthly";
            this.m_numericUpDownSelectMonthly.Size = new System.Drawing.Size(50, 22);
            this.m_numericUpDownSelectMonthly.TabIndex = 9;
            this.m_numericUpDownSelectMonthly.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_numericUpDownSelectMonthly.ValueChanged += new System.EventHandler(this.SelectMonthly_ValueChanged);
            this.m_numericUpDownSelectMonthly.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SelectMonthly_Keyup);
            // 
            // m_chkBoxUseAutoUpdate
            // 
            this.m_chkBoxUseAutoUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_chkBoxUseAutoUpdate.AutoSize = true;
            this.m_chkBoxUseAutoUpdate.Location = new System.Drawing.Point(3, 199);
            this.m_chkBoxUseAutoUpdate.Name = "m_chkBoxUseAutoUpdate";
            this.m_chkBoxUseAutoUpdate.Size = new System.Drawing.Size(186, 18);
            this.m_chkBoxUseAutoUpdate.TabIndex = 8;
            this.m_chkBoxUseAutoUpdate.Text = "선택 항목 자동 업데이트 사용";
            this.m_chkBoxUseAutoUpdate.UseVisualStyleBackColor = true;
            this.m_chkBoxUseAutoUpdate.CheckedChanged += new System.EventHandler(this.ChkBoxUseAutoUpdate_CheckedChanged);
            // 
            // headerCheckedDatagridView1
            // 
            this.headerCheckedDatagridView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.headerCheckedDatagridView1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.headerCheckedDatagridView1.Location = new System.Drawing.Point(7, 23);
            this.headerCheckedDatagridView1.Name = "headerCheckedDatagridView1";
            this.headerCheckedDatagridView1.Size = new System.Drawing.Size(384, 170);
            this.headerCheckedDatagridView1.TabIndex = 17;
            // 
            // Updater
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(396, 252);
            this.Controls.Add(this.headerCheckedDatagridView1);
            this.Controls.Add(this.m_lblInstalledList);
            this.Controls.Add(this.m_cmBoxWeekly);
            this.Controls.Add(this.m_dateTimePickerTime);
            this.Controls.Add(this.m_cmboxSelectCycle);
            this.Controls.Add(this.m_numericUpDownSelectMonthly);
            this.Controls.Add(this.m_chkBoxUseAutoUpdate);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Updater";
            this.Text = "updater";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Updater_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDownSelectMonthly)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label m_lblInstalledList;
        private System.Windows.Forms.ComboBox m_cmBoxWeekly;
        private System.Windows.Forms.DateTimePicker m_dateTimePickerTime;
        private System.Windows.Forms.ComboBox m_cmboxSelectCycle;
        private System.Windows.Forms.NumericUpDown m_numericUpDownSelectMonthly;
        private System.Windows.Forms.CheckBox m_chkBoxUseAutoUpdate;
        private PostReviewBoard.HeaderCheckedDatagridView headerCheckedDatagridView1;
    }
}
