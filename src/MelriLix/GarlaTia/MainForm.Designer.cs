namespace MelriLix.GarlaTia
{
    partial class MainForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btFileSelectCsv = new System.Windows.Forms.Button();
            this.btFileSelectPbc = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tbFileNameCsv = new System.Windows.Forms.TextBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.progressBarCsv = new System.Windows.Forms.ProgressBar();
            this.btCsvToPbc = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.nudSplitMinutesCsv = new System.Windows.Forms.NumericUpDown();
            this.cbSplitFlightsCsv = new System.Windows.Forms.CheckBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.nudSplitMinutesPbc = new System.Windows.Forms.NumericUpDown();
            this.cbSplitFlightsPbc = new System.Windows.Forms.CheckBox();
            this.tbFileNamePbc = new System.Windows.Forms.TextBox();
            this.progressBarPbc = new System.Windows.Forms.ProgressBar();
            this.cbDropNoneFixPbc = new System.Windows.Forms.CheckBox();
            this.btPbcToGpx = new System.Windows.Forms.Button();
            this.btPbcToCsv = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSplitMinutesCsv)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSplitMinutesPbc)).BeginInit();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btFileSelectCsv);
            this.panel1.Controls.Add(this.btFileSelectPbc);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(737, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(48, 246);
            this.panel1.TabIndex = 5;
            // 
            // btFileSelectCsv
            // 
            this.btFileSelectCsv.Location = new System.Drawing.Point(-1, 158);
            this.btFileSelectCsv.Name = "btFileSelectCsv";
            this.btFileSelectCsv.Size = new System.Drawing.Size(37, 21);
            this.btFileSelectCsv.TabIndex = 5;
            this.btFileSelectCsv.Text = "...";
            this.btFileSelectCsv.UseVisualStyleBackColor = true;
            this.btFileSelectCsv.Click += new System.EventHandler(this.btFileSelectCsv_Click);
            // 
            // btFileSelectPbc
            // 
            this.btFileSelectPbc.Location = new System.Drawing.Point(-1, 26);
            this.btFileSelectPbc.Name = "btFileSelectPbc";
            this.btFileSelectPbc.Size = new System.Drawing.Size(37, 21);
            this.btFileSelectPbc.TabIndex = 4;
            this.btFileSelectPbc.Text = "...";
            this.btFileSelectPbc.UseVisualStyleBackColor = true;
            this.btFileSelectPbc.Click += new System.EventHandler(this.btFileSelectPbc_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.panel7);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(12, 10);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.panel2.Size = new System.Drawing.Size(725, 246);
            this.panel2.TabIndex = 6;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tbFileNameCsv);
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.progressBarCsv);
            this.panel4.Controls.Add(this.btCsvToPbc);
            this.panel4.Controls.Add(this.label2);
            this.panel4.Controls.Add(this.nudSplitMinutesCsv);
            this.panel4.Controls.Add(this.cbSplitFlightsCsv);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 122);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this.panel4.Size = new System.Drawing.Size(725, 119);
            this.panel4.TabIndex = 12;
            // 
            // tbFileNameCsv
            // 
            this.tbFileNameCsv.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbFileNameCsv.Location = new System.Drawing.Point(0, 37);
            this.tbFileNameCsv.Name = "tbFileNameCsv";
            this.tbFileNameCsv.Size = new System.Drawing.Size(725, 20);
            this.tbFileNameCsv.TabIndex = 15;
            this.tbFileNameCsv.TextChanged += new System.EventHandler(this.tbFileNameCsv_TextChanged);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.label3);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 10);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(725, 27);
            this.panel6.TabIndex = 14;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "CSV Breadcrumb file";
            // 
            // progressBarCsv
            // 
            this.progressBarCsv.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarCsv.Location = new System.Drawing.Point(0, 86);
            this.progressBarCsv.Name = "progressBarCsv";
            this.progressBarCsv.Size = new System.Drawing.Size(725, 23);
            this.progressBarCsv.TabIndex = 12;
            this.progressBarCsv.Visible = false;
            // 
            // btCsvToPbc
            // 
            this.btCsvToPbc.Location = new System.Drawing.Point(0, 86);
            this.btCsvToPbc.Name = "btCsvToPbc";
            this.btCsvToPbc.Size = new System.Drawing.Size(136, 23);
            this.btCsvToPbc.TabIndex = 8;
            this.btCsvToPbc.Text = "Import CSV";
            this.btCsvToPbc.UseVisualStyleBackColor = true;
            this.btCsvToPbc.Click += new System.EventHandler(this.btCsvToPbc_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(174, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "minutes break.";
            // 
            // nudSplitMinutesCsv
            // 
            this.nudSplitMinutesCsv.Location = new System.Drawing.Point(125, 62);
            this.nudSplitMinutesCsv.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.nudSplitMinutesCsv.Name = "nudSplitMinutesCsv";
            this.nudSplitMinutesCsv.Size = new System.Drawing.Size(47, 20);
            this.nudSplitMinutesCsv.TabIndex = 9;
            this.nudSplitMinutesCsv.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudSplitMinutesCsv.ValueChanged += new System.EventHandler(this.nudSplitMinutesCsv_ValueChanged);
            // 
            // cbSplitFlightsCsv
            // 
            this.cbSplitFlightsCsv.AutoSize = true;
            this.cbSplitFlightsCsv.Location = new System.Drawing.Point(3, 63);
            this.cbSplitFlightsCsv.Name = "cbSplitFlightsCsv";
            this.cbSplitFlightsCsv.Size = new System.Drawing.Size(125, 17);
            this.cbSplitFlightsCsv.TabIndex = 8;
            this.cbSplitFlightsCsv.Text = "CSV split flights after ";
            this.cbSplitFlightsCsv.UseVisualStyleBackColor = true;
            this.cbSplitFlightsCsv.CheckedChanged += new System.EventHandler(this.cbSplitFlightsCsv_CheckedChanged);
            // 
            // panel7
            // 
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(0, 120);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(725, 2);
            this.panel7.TabIndex = 7;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.nudSplitMinutesPbc);
            this.panel3.Controls.Add(this.cbSplitFlightsPbc);
            this.panel3.Controls.Add(this.tbFileNamePbc);
            this.panel3.Controls.Add(this.progressBarPbc);
            this.panel3.Controls.Add(this.cbDropNoneFixPbc);
            this.panel3.Controls.Add(this.btPbcToGpx);
            this.panel3.Controls.Add(this.btPbcToCsv);
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.panel3.Size = new System.Drawing.Size(725, 120);
            this.panel3.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(174, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "minutes break.";
            // 
            // nudSplitMinutesPbc
            // 
            this.nudSplitMinutesPbc.Location = new System.Drawing.Point(125, 52);
            this.nudSplitMinutesPbc.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.nudSplitMinutesPbc.Name = "nudSplitMinutesPbc";
            this.nudSplitMinutesPbc.Size = new System.Drawing.Size(47, 20);
            this.nudSplitMinutesPbc.TabIndex = 15;
            this.nudSplitMinutesPbc.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudSplitMinutesPbc.ValueChanged += new System.EventHandler(this.nudSplitMinutesPbc_ValueChanged);
            // 
            // cbSplitFlightsPbc
            // 
            this.cbSplitFlightsPbc.AutoSize = true;
            this.cbSplitFlightsPbc.Location = new System.Drawing.Point(3, 53);
            this.cbSplitFlightsPbc.Name = "cbSplitFlightsPbc";
            this.cbSplitFlightsPbc.Size = new System.Drawing.Size(125, 17);
            this.cbSplitFlightsPbc.TabIndex = 14;
            this.cbSplitFlightsPbc.Text = "CSV split flights after ";
            this.cbSplitFlightsPbc.UseVisualStyleBackColor = true;
            this.cbSplitFlightsPbc.CheckedChanged += new System.EventHandler(this.cbSplitFlightsPbc_CheckedChanged);
            // 
            // tbFileNamePbc
            // 
            this.tbFileNamePbc.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbFileNamePbc.Location = new System.Drawing.Point(0, 27);
            this.tbFileNamePbc.Name = "tbFileNamePbc";
            this.tbFileNamePbc.Size = new System.Drawing.Size(725, 20);
            this.tbFileNamePbc.TabIndex = 13;
            this.tbFileNamePbc.TextChanged += new System.EventHandler(this.tbFileNamePbc_TextChanged);
            // 
            // progressBarPbc
            // 
            this.progressBarPbc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarPbc.Location = new System.Drawing.Point(0, 78);
            this.progressBarPbc.Name = "progressBarPbc";
            this.progressBarPbc.Size = new System.Drawing.Size(725, 22);
            this.progressBarPbc.TabIndex = 11;
            this.progressBarPbc.Visible = false;
            // 
            // cbDropNoneFixPbc
            // 
            this.cbDropNoneFixPbc.AutoSize = true;
            this.cbDropNoneFixPbc.Location = new System.Drawing.Point(311, 53);
            this.cbDropNoneFixPbc.Name = "cbDropNoneFixPbc";
            this.cbDropNoneFixPbc.Size = new System.Drawing.Size(141, 17);
            this.cbDropNoneFixPbc.TabIndex = 9;
            this.cbDropNoneFixPbc.Text = "Drop no-fix-breadcrumbs";
            this.cbDropNoneFixPbc.UseVisualStyleBackColor = true;
            this.cbDropNoneFixPbc.CheckedChanged += new System.EventHandler(this.cbDropNoneFixPbc_CheckedChanged);
            // 
            // btPbcToGpx
            // 
            this.btPbcToGpx.Location = new System.Drawing.Point(142, 77);
            this.btPbcToGpx.Name = "btPbcToGpx";
            this.btPbcToGpx.Size = new System.Drawing.Size(136, 23);
            this.btPbcToGpx.TabIndex = 5;
            this.btPbcToGpx.Text = "Export GPX";
            this.btPbcToGpx.UseVisualStyleBackColor = true;
            this.btPbcToGpx.Click += new System.EventHandler(this.btPbcToGpx_Click);
            // 
            // btPbcToCsv
            // 
            this.btPbcToCsv.Location = new System.Drawing.Point(0, 77);
            this.btPbcToCsv.Name = "btPbcToCsv";
            this.btPbcToCsv.Size = new System.Drawing.Size(136, 23);
            this.btPbcToCsv.TabIndex = 7;
            this.btPbcToCsv.Text = "Export CSV";
            this.btPbcToCsv.UseVisualStyleBackColor = true;
            this.btPbcToCsv.Click += new System.EventHandler(this.btPbcToCsv_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.label1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(725, 27);
            this.panel5.TabIndex = 12;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-3, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(139, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "MelriLix Breadcrumb file";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(785, 256);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(12, 10, 0, 0);
            this.Text = "MelriLix Breadcrumbs Converter v1.3.2b3";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSplitMinutesCsv)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSplitMinutesPbc)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btFileSelectPbc;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btPbcToCsv;
        private System.Windows.Forms.Button btCsvToPbc;
        private System.Windows.Forms.CheckBox cbDropNoneFixPbc;
        private System.Windows.Forms.Button btFileSelectCsv;
        private System.Windows.Forms.ProgressBar progressBarPbc;
        private System.Windows.Forms.TextBox tbFileNamePbc;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TextBox tbFileNameCsv;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ProgressBar progressBarCsv;
        private System.Windows.Forms.Button btPbcToGpx;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudSplitMinutesCsv;
        private System.Windows.Forms.CheckBox cbSplitFlightsCsv;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudSplitMinutesPbc;
        private System.Windows.Forms.CheckBox cbSplitFlightsPbc;
    }
}
