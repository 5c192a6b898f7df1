using System;
using System.Windows.Forms;
namespace ObnoNor
{
    public partial class PLCConfigForm : Form
    {
        #region variable
        private string parasConfigFilePath = string.Empty;
        #endregion

        #region init the Form
        public PLCConfigForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the PLC settings that MainForm.LoadPLCPara reads. The saved port is shown even
        /// when it is not among the ports found now; a saved mode that is no PLCMode name leaves
        /// the mode unselected, so OK asks for one.
        /// </summary>
        private void PLCConfigForm_Load(object sender, EventArgs e)
        {
            parasConfigFilePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Paras.config");
            plcPortCombo.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
            plcPortCombo.Text = CommonFunction.GetAppConfig("PLCPort", parasConfigFilePath);

            plcModeCombo.Items.AddRange(Enum.GetNames(typeof(MyEnum.PLCMode)));
            plcModeCombo.SelectedIndex = plcModeCombo.Items.IndexOf(CommonFunction.GetAppConfig("PLCMode", parasConfigFilePath));

            jig1ChannelText.Text = CommonFunction.GetAppConfig("Jig1Channel", parasConfigFilePath);
            jig2ChannelText.Text = CommonFunction.GetAppConfig("Jig2Channel", parasConfigFilePath);
            jig3ChannelText.Text = CommonFunction.GetAppConfig("Jig3Channel", parasConfigFilePath);
            jig4ChannelText.Text = CommonFunction.GetAppConfig("Jig4Channel", parasConfigFilePath);
        }

        /// <summary>
        /// The list is refreshed on each click, so hot-plugged adapters appear. The port already
        /// shown is kept; only an empty box takes the first port found.
        /// </summary>
        private void plcPortCombo_Click(object sender, EventArgs e)
        {
            string portName = plcPortCombo.Text;
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            plcPortCombo.Items.Clear();
            plcPortCombo.Items.AddRange(ports);
            if (!string.IsNullOrEmpty(portName))
            {
                plcPortCombo.Text = portName;
            }
            else if (ports.Length > 0)
            {
                plcPortCombo.SelectedIndex = 0;
            }
        }
        #endregion

        #region do the thing
        private void okButton_Click(object sender, EventArgs e)
        {
            string plcPort = plcPortCombo.Text.Trim();
            if (string.IsNullOrEmpty(plcPort))
            {
                MessageBox.Show("PLC串口不合法！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (plcModeCombo.SelectedIndex < 0)
            {
                MessageBox.Show("工作模式不合法！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Every channel is checked before anything is saved, so a bad value leaves the
            // dialog open with the old config intact.
            TextBox[] channelTexts = new TextBox[] { jig1ChannelText, jig2ChannelText, jig3ChannelText, jig4ChannelText };
            int[] channels = new int[channelTexts.Length];
            for (int i = 0; i < channelTexts.Length; i++)
            {
                if (!int.TryParse(channelTexts[i].Text.Trim(), out channels[i]))
                {
                    MessageBox.Show(string.Format("夹具{0}通道不合法！", i + 1), "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            CommonFunction.UpdateAppConfig("PLCPort", plcPort, parasConfigFilePath);
            CommonFunction.UpdateAppConfig("PLCMode", plcModeCombo.SelectedItem.ToString(), parasConfigFilePath);
            for (int i = 0; i < channels.Length; i++)
            {
                CommonFunction.UpdateAppConfig("Jig" + (i + 1) + "Channel", channels[i].ToString(), parasConfigFilePath);
            }
            // MainForm applies the new settings through LoadPLCPara only when the result is OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
        #endregion
    }
}
