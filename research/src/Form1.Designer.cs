namespace research
{
    partial class Form1
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tabPageFindCandidateStaff = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pctFindStaff = new System.Windows.Forms.PictureBox();
            this.tabPageOriginal = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pctBoxOriginal = new System.Windows.Forms.PictureBox();
            this.tab1 = new System.Windows.Forms.TabControl();
            this.tabPageDP = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pctDP = new System.Windows.Forms.PictureBox();
            this.tabDPInterPolation = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pctDPInterPolation = new System.Windows.Forms.PictureBox();
            this.trkBarThreshould = new System.Windows.Forms.TrackBar();
            this.txtThreshould = new System.Windows.Forms.TextBox();
            this.btnFindStaff = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.tabPageFindCandidateStaff.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctFindStaff)).BeginInit();
            this.tabPageOriginal.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxOriginal)).BeginInit();
            this.tab1.SuspendLayout();
            this.tabPageDP.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctDP)).BeginInit();
            this.tabDPInterPolation.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctDPInterPolation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkBarThreshould)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(16, 12);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.Size = new System.Drawing.Size(381, 19);
            this.txtFilePath.TabIndex = 1;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(404, 12);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "参照(&S)";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // tabPageFindCandidateStaff
            // 
            this.tabPageFindCandidateStaff.Controls.Add(this.panel2);
            this.tabPageFindCandidateStaff.Location = new System.Drawing.Point(4, 22);
            this.tabPageFindCandidateStaff.Name = "tabPageFindCandidateStaff";
            this.tabPageFindCandidateStaff.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageFindCandidateStaff.Size = new System.Drawing.Size(876, 652);
            this.tabPageFindCandidateStaff.TabIndex = 1;
            this.tabPageFindCandidateStaff.Text = "五線候補点検出";
            this.tabPageFindCandidateStaff.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panel2.Controls.Add(this.pctFindStaff);
            this.panel2.Location = new System.Drawing.Point(6, 6);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(867, 643);
            this.panel2.TabIndex = 0;
            // 
            // pctFindStaff
            // 
            this.pctFindStaff.BackColor = System.Drawing.Color.LightCyan;
            this.pctFindStaff.Location = new System.Drawing.Point(0, 0);
            this.pctFindStaff.Name = "pctFindStaff";
            this.pctFindStaff.Size = new System.Drawing.Size(852, 626);
            this.pctFindStaff.TabIndex = 0;
            this.pctFindStaff.TabStop = false;
            // 
            // tabPageOriginal
            // 
            this.tabPageOriginal.Controls.Add(this.panel1);
            this.tabPageOriginal.Location = new System.Drawing.Point(4, 22);
            this.tabPageOriginal.Name = "tabPageOriginal";
            this.tabPageOriginal.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOriginal.Size = new System.Drawing.Size(876, 652);
            this.tabPageOriginal.TabIndex = 0;
            this.tabPageOriginal.Text = "初期画像";
            this.tabPageOriginal.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.panel1.Controls.Add(this.pctBoxOriginal);
            this.panel1.Location = new System.Drawing.Point(7, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(863, 639);
            this.panel1.TabIndex = 1;
            // 
            // pctBoxOriginal
            // 
            this.pctBoxOriginal.BackColor = System.Drawing.Color.LightCyan;
            this.pctBoxOriginal.Location = new System.Drawing.Point(-10, 0);
            this.pctBoxOriginal.Name = "pctBoxOriginal";
            this.pctBoxOriginal.Size = new System.Drawing.Size(860, 636);
            this.pctBoxOriginal.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pctBoxOriginal.TabIndex = 0;
            this.pctBoxOriginal.TabStop = false;
            // 
            // tab1
            // 
            this.tab1.Controls.Add(this.tabPageOriginal);
            this.tab1.Controls.Add(this.tabPageFindCandidateStaff);
            this.tab1.Controls.Add(this.tabPageDP);
            this.tab1.Controls.Add(this.tabDPInterPolation);
            this.tab1.Location = new System.Drawing.Point(12, 44);
            this.tab1.Name = "tab1";
            this.tab1.SelectedIndex = 0;
            this.tab1.Size = new System.Drawing.Size(884, 678);
            this.tab1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tab1.TabIndex = 0;
            // 
            // tabPageDP
            // 
            this.tabPageDP.Controls.Add(this.panel3);
            this.tabPageDP.Location = new System.Drawing.Point(4, 22);
            this.tabPageDP.Name = "tabPageDP";
            this.tabPageDP.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDP.Size = new System.Drawing.Size(876, 652);
            this.tabPageDP.TabIndex = 2;
            this.tabPageDP.Text = "DPマッチング(1)";
            this.tabPageDP.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.BackColor = System.Drawing.Color.LightBlue;
            this.panel3.Controls.Add(this.pctDP);
            this.panel3.Location = new System.Drawing.Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(867, 643);
            this.panel3.TabIndex = 0;
            // 
            // pctDP
            // 
            this.pctDP.BackColor = System.Drawing.Color.LightCyan;
            this.pctDP.Location = new System.Drawing.Point(0, 0);
            this.pctDP.Name = "pctDP";
            this.pctDP.Size = new System.Drawing.Size(844, 640);
            this.pctDP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pctDP.TabIndex = 0;
            this.pctDP.TabStop = false;
            // 
            // tabDPInterPolation
            // 
            this.tabDPInterPolation.Controls.Add(this.panel4);
            this.tabDPInterPolation.Location = new System.Drawing.Point(4, 22);
            this.tabDPInterPolation.Name = "tabDPInterPolation";
            this.tabDPInterPolation.Padding = new System.Windows.Forms.Padding(3);
            this.tabDPInterPolation.Size = new System.Drawing.Size(876, 652);
            this.tabDPInterPolation.TabIndex = 3;
            this.tabDPInterPolation.Text = "DP（２）[補間]";
            this.tabDPInterPolation.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.AutoScroll = true;
            this.panel4.AutoSize = true;
            this.panel4.BackColor = System.Drawing.Color.LightBlue;
            this.panel4.Controls.Add(this.pctDPInterPolation);
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(873, 652);
            this.panel4.TabIndex = 0;
            // 
            // pctDPInterPolation
            // 
            this.pctDPInterPolation.BackColor = System.Drawing.Color.LightCyan;
            this.pctDPInterPolation.Location = new System.Drawing.Point(0, 0);
            this.pctDPInterPolation.Name = "pctDPInterPolation";
            this.pctDPInterPolation.Size = new System.Drawing.Size(870, 649);
            this.pctDPInterPolation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pctDPInterPolation.TabIndex = 0;
            this.pctDPInterPolation.TabStop = false;
            // 
            // trkBarThreshould
            // 
            this.trkBarThreshould.LargeChange = 16;
            this.trkBarThreshould.Location = new System.Drawing.Point(485, 12);
            this.trkBarThreshould.Maximum = 256;
            this.trkBarThreshould.Name = "trkBarThreshould";
            this.trkBarThreshould.Size = new System.Drawing.Size(104, 45);
            this.trkBarThreshould.TabIndex = 3;
            this.trkBarThreshould.TickFrequency = 16;
            this.trkBarThreshould.Value = 128;
            this.trkBarThreshould.Scroll += new System.EventHandler(this.trkBarThreshould_Scroll);
            // 
            // txtThreshould
            // 
            this.txtThreshould.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtThreshould.Location = new System.Drawing.Point(595, 14);
            this.txtThreshould.MaxLength = 3;
            this.txtThreshould.Name = "txtThreshould";
            this.txtThreshould.Size = new System.Drawing.Size(31, 19);
            this.txtThreshould.TabIndex = 4;
            this.txtThreshould.Text = "128";
            this.txtThreshould.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtThreshould.TextChanged += new System.EventHandler(this.txtThreshould_TextChanged);
            // 
            // btnFindStaff
            // 
            this.btnFindStaff.Location = new System.Drawing.Point(633, 13);
            this.btnFindStaff.Name = "btnFindStaff";
            this.btnFindStaff.Size = new System.Drawing.Size(75, 23);
            this.btnFindStaff.TabIndex = 5;
            this.btnFindStaff.Text = "五線抽出";
            this.btnFindStaff.UseVisualStyleBackColor = true;
            this.btnFindStaff.Click += new System.EventHandler(this.btnFindStaff_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(714, 13);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "DP.LOG";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(902, 66);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(240, 150);
            this.dataGridView1.TabIndex = 7;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1059, 735);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnFindStaff);
            this.Controls.Add(this.txtThreshould);
            this.Controls.Add(this.trkBarThreshould);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.tab1);
            this.Name = "Form1";
            this.Text = "五線の検出";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tabPageFindCandidateStaff.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctFindStaff)).EndInit();
            this.tabPageOriginal.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxOriginal)).EndInit();
            this.tab1.ResumeLayout(false);
            this.tabPageDP.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctDP)).EndInit();
            this.tabDPInterPolation.ResumeLayout(false);
            this.tabDPInterPolation.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctDPInterPolation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkBarThreshould)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Button btnSearch;
        public System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.TabPage tabPageFindCandidateStaff;
        private System.Windows.Forms.TabPage tabPageOriginal;
        private System.Windows.Forms.TabControl tab1;
        protected System.Windows.Forms.PictureBox pctBoxOriginal;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TrackBar trkBarThreshould;
        private System.Windows.Forms.TextBox txtThreshould;
        private System.Windows.Forms.Button btnFindStaff;
        private System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.PictureBox pctFindStaff;
        private System.Windows.Forms.TabPage tabPageDP;
        private System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.PictureBox pctDP;
        private System.Windows.Forms.TabPage tabDPInterPolation;
        private System.Windows.Forms.Panel panel4;
        public System.Windows.Forms.PictureBox pctDPInterPolation;
        private System.Windows.Forms.Button button1;
        public System.Windows.Forms.DataGridView dataGridView1;
    }
}
