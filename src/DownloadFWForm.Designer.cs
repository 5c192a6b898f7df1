namespace ObnoNor
{
    partial class DownloadFWForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.daFileText = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.romFileText = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "DA文件:";
            // 
            // daFileText
            // 
            this.daFileText.Location = new System.Drawing.Point(72, 12);
            this.daFileText.Name = "daFileText";
            this.daFileText.ReadOnly = true;
            this.daFileText.Size = new System.Drawing.Size(400, 20);
            this.daFileText.TabIndex = 1;
            this.daFileText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.daFileText_MouseDoubleClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "ROM文件:";
            // 
            // romFileText
            // 
            this.romFileText.Location = new System.Drawing.Point(72, 38);
            this.romFileText.Name = "romFileText";
            this.romFileText.ReadOnly = true;
            this.romFileText.Size = new System.Drawing.Size(400, 20);
            this.romFileText.TabIndex = 3;
            this.romFileText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.romFileText_MouseDoubleClick);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(408, 66);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(64, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "确定";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // DownloadFWForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 101);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.romFileText);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.daFileText);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadFWForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "下载";
            this.Load += new System.EventHandler(this.DownloadFWForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox daFileText;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox romFileText;
        private System.Windows.Forms.Button okButton;
    }
}
