namespace ObnoNor
{
    partial class TestOptionsForm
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.downloadTestRadioButton = new System.Windows.Forms.RadioButton();
            this.testRadioButton = new System.Windows.Forms.RadioButton();
            this.downloadRadioButton = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.iq2010RadioButton = new System.Windows.Forms.RadioButton();
            this.smu200RadioButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.gpibNumText = new System.Windows.Forms.TextBox();
            this.gpibAddrText = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.downloadTestRadioButton);
            this.groupBox1.Controls.Add(this.testRadioButton);
            this.groupBox1.Controls.Add(this.downloadRadioButton);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(96, 128);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "测试选项";
            // 
            // downloadTestRadioButton
            // 
            this.downloadTestRadioButton.AutoSize = true;
            this.downloadTestRadioButton.Checked = true;
            this.downloadTestRadioButton.Location = new System.Drawing.Point(6, 96);
            this.downloadTestRadioButton.Name = "downloadTestRadioButton";
            this.downloadTestRadioButton.Size = new System.Drawing.Size(85, 17);
            this.downloadTestRadioButton.TabIndex = 2;
            this.downloadTestRadioButton.TabStop = true;
            this.downloadTestRadioButton.Text = "下载并测试";
            this.downloadTestRadioButton.UseVisualStyleBackColor = true;
            // 
            // testRadioButton
            // 
            this.testRadioButton.AutoSize = true;
            this.testRadioButton.Location = new System.Drawing.Point(6, 64);
            this.testRadioButton.Name = "testRadioButton";
            this.testRadioButton.Size = new System.Drawing.Size(61, 17);
            this.testRadioButton.TabIndex = 1;
            this.testRadioButton.Text = "仅测试";
            this.testRadioButton.UseVisualStyleBackColor = true;
            // 
            // downloadRadioButton
            // 
            this.downloadRadioButton.AutoSize = true;
            this.downloadRadioButton.Location = new System.Drawing.Point(6, 31);
            this.downloadRadioButton.Name = "downloadRadioButton";
            this.downloadRadioButton.Size = new System.Drawing.Size(61, 17);
            this.downloadRadioButton.TabIndex = 0;
            this.downloadRadioButton.Text = "仅下载";
            this.downloadRadioButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(188, 158);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(64, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "确定";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.iq2010RadioButton);
            this.groupBox2.Controls.Add(this.smu200RadioButton);
            this.groupBox2.Location = new System.Drawing.Point(114, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(138, 91);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "测试仪器";
            // 
            // iq2010RadioButton
            // 
            this.iq2010RadioButton.AutoSize = true;
            this.iq2010RadioButton.Location = new System.Drawing.Point(6, 64);
            this.iq2010RadioButton.Name = "iq2010RadioButton";
            this.iq2010RadioButton.Size = new System.Drawing.Size(60, 17);
            this.iq2010RadioButton.TabIndex = 3;
            this.iq2010RadioButton.Text = "IQ2010";
            this.iq2010RadioButton.UseVisualStyleBackColor = true;
            // 
            // smu200RadioButton
            // 
            this.smu200RadioButton.AutoSize = true;
            this.smu200RadioButton.Checked = true;
            this.smu200RadioButton.Location = new System.Drawing.Point(6, 31);
            this.smu200RadioButton.Name = "smu200RadioButton";
            this.smu200RadioButton.Size = new System.Drawing.Size(98, 17);
            this.smu200RadioButton.TabIndex = 2;
            this.smu200RadioButton.TabStop = true;
            this.smu200RadioButton.Text = "GPIB程控仪器";
            this.smu200RadioButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(117, 112);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "GPIB卡号:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(117, 136);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "GPIB地址:";
            // 
            // gpibNumText
            // 
            this.gpibNumText.Location = new System.Drawing.Point(184, 107);
            this.gpibNumText.Name = "gpibNumText";
            this.gpibNumText.Size = new System.Drawing.Size(68, 20);
            this.gpibNumText.TabIndex = 5;
            this.gpibNumText.Text = "0";
            // 
            // gpibAddrText
            // 
            this.gpibAddrText.Location = new System.Drawing.Point(184, 129);
            this.gpibAddrText.Name = "gpibAddrText";
            this.gpibAddrText.Size = new System.Drawing.Size(68, 20);
            this.gpibAddrText.TabIndex = 6;
            this.gpibAddrText.Text = "28";
            // 
            // TestOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(264, 182);
            this.Controls.Add(this.gpibAddrText);
            this.Controls.Add(this.gpibNumText);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestOptionsForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "测试选项";
            this.Load += new System.EventHandler(this.TestOptionsForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton downloadTestRadioButton;
        private System.Windows.Forms.RadioButton testRadioButton;
        private System.Windows.Forms.RadioButton downloadRadioButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton iq2010RadioButton;
        private System.Windows.Forms.RadioButton smu200RadioButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox gpibNumText;
        private System.Windows.Forms.TextBox gpibAddrText;
    }
}
