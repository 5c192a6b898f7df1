/*
 * Checks the PLC settings dialog. It must show the values shipped in Paras.config and refuse OK
 * while a jig channel is invalid. Only then may it write the port, mode and four channels back to
 * the config. Controls are found by name anywhere in the form, and clicks are posted to the form's
 * thread so the test can wait for the outcome.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ObnoNor.Tests
{
    /// <summary>
    /// Config > PLC配置: the settings MainForm.LoadPLCPara reads.
    /// </summary>
    public class PLCConfigFormTests
    {
        [Fact]
        public void OkRefusesBadChannelThenSavesSettings()
        {
            UiTest.ResetConfig();
            PLCConfigForm form = UiTest.Show(() => new PLCConfigForm());
            try
            {
                // Find also searches nested controls, and the first match is taken.
                ComboBox portCombo = (ComboBox)form.Controls.Find("plcPortCombo", true)[0];
                ComboBox modeCombo = (ComboBox)form.Controls.Find("plcModeCombo", true)[0];
                TextBox[] channelTexts = new TextBox[4];
                for (int i = 0; i < 4; i++)
                {
                    channelTexts[i] = (TextBox)form.Controls.Find("jig" + (i + 1) + "ChannelText", true)[0];
                }
                Button okButton = (Button)form.Controls.Find("okButton", true)[0];

                // The shipped values are shown, the port although no such port exists here.
                Assert.Equal("COM5", UiTest.Get(form, () => portCombo.Text));
                Assert.Equal("SemiAuto", UiTest.Get(form, () => modeCombo.Text));
                Assert.Equal("3", UiTest.Get(form, () => channelTexts[2].Text));

                string configBefore = File.ReadAllText(UiTest.ParasConfig);
                UiTest.Do(form, () =>
                {
                    portCombo.Text = "COM7";
                    modeCombo.SelectedItem = "Robot";
                    channelTexts[1].Text = "x";
                });
                // The click is posted so the test thread stays free while the refusal box is
                // shown.
                form.BeginInvoke(new MethodInvoker(() => okButton.PerformClick()));
                Assert.True(UiTest.WaitFor(() => UiTest.Seen("提示: 夹具2通道不合法！")));
                // The refused click leaves the dialog open and the config file unchanged byte for
                // byte, even though the port and mode were also edited.
                Assert.NotEqual(DialogResult.OK, UiTest.Get(form, () => form.DialogResult));
                Assert.Equal(configBefore, File.ReadAllText(UiTest.ParasConfig));

                UiTest.Do(form, () =>
                {
                    // Making every channel valid, including jig 2's "x", lets the next OK pass.
                    // The port and mode edits made earlier are kept.
                    channelTexts[0].Text = "5";
                    channelTexts[1].Text = "6";
                    channelTexts[2].Text = "7";
                    channelTexts[3].Text = "8";
                });
                form.BeginInvoke(new MethodInvoker(() => okButton.PerformClick()));
                Assert.True(UiTest.WaitFor(() => UiTest.Get(form, () => form.DialogResult) == DialogResult.OK));

                // Each setting is saved under its own key.
                Assert.Equal("COM7", CommonFunction.GetAppConfig("PLCPort", UiTest.ParasConfig));
                Assert.Equal("Robot", CommonFunction.GetAppConfig("PLCMode", UiTest.ParasConfig));
                Assert.Equal("5", CommonFunction.GetAppConfig("Jig1Channel", UiTest.ParasConfig));
                Assert.Equal("6", CommonFunction.GetAppConfig("Jig2Channel", UiTest.ParasConfig));
                Assert.Equal("7", CommonFunction.GetAppConfig("Jig3Channel", UiTest.ParasConfig));
                Assert.Equal("8", CommonFunction.GetAppConfig("Jig4Channel", UiTest.ParasConfig));
            }
            finally
            {
                UiTest.Do(form, () => form.Close());
            }
        }
    }
}
