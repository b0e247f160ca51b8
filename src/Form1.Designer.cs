namespace IW7300Tool
{
    partial class Form1
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.portComboBox = new System.Windows.Forms.ComboBox();
            this.connectButton = new System.Windows.Forms.Button();
            this.readButton = new System.Windows.Forms.Button();
            this.logButton = new System.Windows.Forms.Button();
            this.valuesLabel = new System.Windows.Forms.Label();
            this.calibrationGridView = new System.Windows.Forms.DataGridView();
            this.bColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.r0Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.r1Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.calibrationGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // portComboBox
            // 
            this.portComboBox.FormattingEnabled = true;
            this.portComboBox.Location = new System.Drawing.Point(12, 13);
            this.portComboBox.Name = "portComboBox";
            this.portComboBox.Size = new System.Drawing.Size(160, 20);
            this.portComboBox.TabIndex = 0;
            // 
            // connectButton
            // 
            this.connectButton.Location = new System.Drawing.Point(178, 11);
            this.connectButton.Name = "connectButton";
            this.connectButton.Size = new System.Drawing.Size(90, 23);
            this.connectButton.TabIndex = 1;
            this.connectButton.Text = "Connect";
            this.connectButton.UseVisualStyleBackColor = true;
            this.connectButton.Click += new System.EventHandler(this.connectButton_Click);
            // 
            // readButton
            // 
            this.readButton.Enabled = false;
            this.readButton.Location = new System.Drawing.Point(274, 11);
            this.readButton.Name = "readButton";
            this.readButton.Size = new System.Drawing.Size(75, 23);
            this.readButton.TabIndex = 2;
            this.readButton.Text = "Read";
            this.readButton.UseVisualStyleBackColor = true;
            this.readButton.Click += new System.EventHandler(this.readButton_Click);
            // 
            // logButton
            // 
            this.logButton.Enabled = false;
            this.logButton.Location = new System.Drawing.Point(355, 11);
            this.logButton.Name = "logButton";
            this.logButton.Size = new System.Drawing.Size(75, 23);
            this.logButton.TabIndex = 3;
            this.logButton.Text = "Start log";
            this.logButton.UseVisualStyleBackColor = true;
            this.logButton.Click += new System.EventHandler(this.logButton_Click);
            // 
            // valuesLabel
            // 
            this.valuesLabel.AutoSize = true;
            this.valuesLabel.Location = new System.Drawing.Point(12, 46);
            this.valuesLabel.Name = "valuesLabel";
            this.valuesLabel.Size = new System.Drawing.Size(0, 12);
            this.valuesLabel.TabIndex = 4;
            // 
            // calibrationGridView
            // 
            this.calibrationGridView.AllowUserToAddRows = false;
            this.calibrationGridView.AllowUserToDeleteRows = false;
            this.calibrationGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.calibrationGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.bColumn,
            this.r0Column,
            this.r1Column});
            this.calibrationGridView.Location = new System.Drawing.Point(12, 84);
            this.calibrationGridView.Name = "calibrationGridView";
            this.calibrationGridView.RowHeadersWidth = 50;
            this.calibrationGridView.RowTemplate.Height = 21;
            this.calibrationGridView.Size = new System.Drawing.Size(360, 96);
            this.calibrationGridView.TabIndex = 5;
            this.calibrationGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.calibrationGridView_CellEndEdit);
            this.calibrationGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.calibrationGridView_DataError);
            // 
            // bColumn
            // 
            this.bColumn.HeaderText = "B";
            this.bColumn.Name = "bColumn";
            // 
            // r0Column
            // 
            this.r0Column.HeaderText = "R0";
            this.r0Column.Name = "r0Column";
            // 
            // r1Column
            // 
            this.r1Column.HeaderText = "R1";
            this.r1Column.Name = "r1Column";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "csv";
            this.saveFileDialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 192);
            this.Controls.Add(this.calibrationGridView);
            this.Controls.Add(this.valuesLabel);
            this.Controls.Add(this.logButton);
            this.Controls.Add(this.readButton);
            this.Controls.Add(this.connectButton);
            this.Controls.Add(this.portComboBox);
            this.Name = "Form1";
            this.Text = "Measuring board";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.calibrationGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox portComboBox;
        private System.Windows.Forms.Button connectButton;
        private System.Windows.Forms.Button readButton;
        private System.Windows.Forms.Button logButton;
        private System.Windows.Forms.Label valuesLabel;
        private System.Windows.Forms.DataGridView calibrationGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn bColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn r0Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn r1Column;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
    }
}
