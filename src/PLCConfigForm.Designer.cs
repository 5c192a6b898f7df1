namespace ObnoNor
{
    partial class PLCConfigForm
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
            this.plcPortCombo = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.plcModeCombo = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.jig1ChannelText = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.jig2ChannelText = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.jig3ChannelText = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.jig4ChannelText = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "PLC串口:";
            // 
            // plcPortCombo
            // 
            this.plcPortCombo.FormattingEnabled = true;
            this.plcPortCombo.Location = new System.Drawing.Point(84, 12);
            this.plcPortCombo.Name = "plcPortCombo";
            this.plcPortCombo.Size = new System.Drawing.Size(100, 21);
            this.plcPortCombo.TabIndex = 1;
            this.plcPortCombo.Click += new System.EventHandler(this.plcPortCombo_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "工作模式:";
            // 
            // plcModeCombo
            // 
            this.plcModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.plcModeCombo.FormattingEnabled = true;
            this.plcModeCombo.Location = new System.Drawing.Point(84, 39);
            this.plcModeCombo.Name = "plcModeCombo";
            this.plcModeCombo.Size = new System.Drawing.Size(100, 21);
            this.plcModeCombo.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "夹具1通道:";
            // 
            // jig1ChannelText
            // 
            this.jig1ChannelText.Location = new System.Drawing.Point(84, 66);
            this.jig1ChannelText.Name = "jig1ChannelText";
            this.jig1ChannelText.Size = new System.Drawing.Size(100, 20);
            this.jig1ChannelText.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 95);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "夹具2通道:";
            // 
            // jig2ChannelText
            // 
            this.jig2ChannelText.Location = new System.Drawing.Point(84, 92);
            this.jig2ChannelText.Name = "jig2ChannelText";
            this.jig2ChannelText.Size = new System.Drawing.Size(100, 20);
            this.jig2ChannelText.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 121);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "夹具3通道:";
            // 
            // jig3ChannelText
            // 
            this.jig3ChannelText.Location = new System.Drawing.Point(84, 118);
            this.jig3ChannelText.Name = "jig3ChannelText";
            this.jig3ChannelText.Size = new System.Drawing.Size(100, 20);
            this.jig3ChannelText.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 147);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "夹具4通道:";
            // 
            // jig4ChannelText
            // 
            this.jig4ChannelText.Location = new System.Drawing.Point(84, 144);
            this.jig4ChannelText.Name = "jig4ChannelText";
            this.jig4ChannelText.Size = new System.Drawing.Size(100, 20);
            this.jig4ChannelText.TabIndex = 11;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(120, 174);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(64, 23);
            this.okButton.TabIndex = 12;
            this.okButton.Text = "确定";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // PLCConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(196, 209);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.jig4ChannelText);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.jig3ChannelText);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.jig2ChannelText);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.jig1ChannelText);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.plcModeCombo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.plcPortCombo);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PLCConfigForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PLC配置";
            this.Load += new System.EventHandler(this.PLCConfigForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox plcPortCombo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox plcModeCombo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox jig1ChannelText;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox jig2ChannelText;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox jig3ChannelText;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox jig4ChannelText;
        private System.Windows.Forms.Button okButton;
    }
}
