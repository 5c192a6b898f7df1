/*
 * Drives DownloadFWForm on its own UI thread through UiTest. With the DA file present but the ROM
 * path not yet written, OK shows the ROM error box, leaves DialogResult unset and leaves
 * Paras.config unchanged. Once the ROM file exists, a second click sets DialogResult.OK and saves
 * both paths under DAFile and ROMFile.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ObnoNor.Tests
{
    /// <summary>
    /// 软件版本 > 下载: the DA and ROM files MainForm.LoadFile reads after the restart.
    /// </summary>
    public class DownloadFWFormTests
    {
        [Fact]
        public void OkRefusesMissingFileThenSavesPaths()
        {
            UiTest.ResetConfig();
            string folder = Path.Combine(Path.GetTempPath(), "DownloadFWFormTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string daFile = Path.Combine(folder, "da.bin");
            string romFile = Path.Combine(folder, "rom.bin");
            File.WriteAllBytes(daFile, new byte[] { 1, 2, 3 });
            DownloadFWForm form = UiTest.Show(() => new DownloadFWForm());
            try
            {
                TextBox daFileText = (TextBox)form.Controls.Find("daFileText", true)[0];
                TextBox romFileText = (TextBox)form.Controls.Find("romFileText", true)[0];
                Button okButton = (Button)form.Controls.Find("okButton", true)[0];

                // The ROM file is not written yet.
                string configBefore = File.ReadAllText(UiTest.ParasConfig);
                UiTest.Do(form, () =>
                {
                    daFileText.Text = daFile;
                    romFileText.Text = romFile;
                });
                // BeginInvoke returns at once, so the test thread can go on to wait for the
                // message box while the click runs on the form's thread.
                form.BeginInvoke(new MethodInvoker(() => okButton.PerformClick()));
                Assert.True(UiTest.WaitFor(() => UiTest.Seen("提示: ROM文件不合法！")));
                Assert.NotEqual(DialogResult.OK, UiTest.Get(form, () => form.DialogResult));
                // Comparing the whole file shows that the refused click saved neither path.
                Assert.Equal(configBefore, File.ReadAllText(UiTest.ParasConfig));

                File.WriteAllBytes(romFile, new byte[] { 4, 5, 6 });
                form.BeginInvoke(new MethodInvoker(() => okButton.PerformClick()));
                Assert.True(UiTest.WaitFor(() => UiTest.Get(form, () => form.DialogResult) == DialogResult.OK));

                Assert.Equal(daFile, CommonFunction.GetAppConfig("DAFile", UiTest.ParasConfig));
                Assert.Equal(romFile, CommonFunction.GetAppConfig("ROMFile", UiTest.ParasConfig));
            }
            finally
            {
                UiTest.Do(form, () => form.Close());
                Directory.Delete(folder, true);
            }
        }
    }
}
