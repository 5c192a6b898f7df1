namespace ObnoNor
{
    partial class LoadMOForm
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
            this.moCombo = new System.Windows.Forms.ComboBox();
            this.needOpenCNoCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "工单号:";
            // 
            // moCombo
            // 
            this.moCombo.FormattingEnabled = true;
            this.moCombo.Location = new System.Drawing.Point(66, 12);
            this.moCombo.Name = "moCombo";
            this.moCombo.Size = new System.Drawing.Size(160, 21);
            this.moCombo.TabIndex = 1;
            // 
            // needOpenCNoCheckBox
            // 
            this.needOpenCNoCheckBox.AutoSize = true;
            this.needOpenCNoCheckBox.Location = new System.Drawing.Point(66, 42);
            this.needOpenCNoCheckBox.Name = "needOpenCNoCheckBox";
            this.needOpenCNoCheckBox.Size = new System.Drawing.Size(86, 17);
            this.needOpenCNoCheckBox.TabIndex = 2;
            this.needOpenCNoCheckBox.Text = "开启CNo上报";
            this.needOpenCNoCheckBox.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(162, 68);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(64, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "确定";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // LoadMOForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(238, 103);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.needOpenCNoCheckBox);
            this.Controls.Add(this.moCombo);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadMOForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "加载工单信息";
            this.Load += new System.EventHandler(this.LoadMOForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox moCombo;
        private System.Windows.Forms.CheckBox needOpenCNoCheckBox;
        private System.Windows.Forms.Button okButton;
    }
}
