/*
 * Drives MainForm's test-options dialog and administrator menu handlers as clicks would. It checks
 * the message boxes they show, the config values they save and the code-comparison item's text.
 * Boxes are gathered in UiTest.MessageBoxes, and each helper drains that list before acting and
 * again afterwards, so it returns only the boxes raised by its own action. The tests change static
 * MainForm fields and restore them in finally, so later tests start from the same values.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace ObnoNor.Tests
{
    /// <summary>
    /// Config > 功能选项 and the 管理员工具 menu, through MainForm's handlers.
    /// </summary>
    public class InstrumentMenuTests
    {
        private static string[] MessageBoxesSeen()
        {
            // Reading and clearing under one lock keeps a box added between the two steps from
            // being lost.
            lock (UiTest.MessageBoxes)
            {
                string[] seen = UiTest.MessageBoxes.ToArray();
                UiTest.MessageBoxes.Clear();
                return seen;
            }
        }

        /// <summary>
        /// Runs a menu handler as a click does and returns the message boxes it showed.
        /// </summary>
        private static string[] Run(MainForm form, string handler)
        {
            // Discards boxes left over from earlier actions.
            MessageBoxesSeen();
            UiTest.Click(form, handler);
            // An empty delegate posted to the form's thread completes only after the work queued
            // before it on that thread has run. Waiting on it therefore lets the handler finish
            // first.
            IAsyncResult done = form.BeginInvoke(new MethodInvoker(() => { }));
            Assert.True(UiTest.WaitFor(() => done.IsCompleted));
            UiTest.AnswerMessageBoxes();
            return MessageBoxesSeen();
        }

        private static string[] ChooseGpibAddress(MainForm form, string address)
        {
            MessageBoxesSeen();
            UiTest.Click(form, "功能选项ToolStripMenuItem_Click");
            TestOptionsForm options = UiTest.WaitForForm<TestOptionsForm>();
            UiTest.Do(options, () =>
            {
                UiTest.Field<RadioButton>(options, "smu200RadioButton").Checked = true;
                UiTest.Field<TextBox>(options, "gpibAddrText").Text = address;
            });
            // The OK click is posted rather than run here, so the test thread stays free to wait
            // while the dialog handles it, including any message box it shows.
            options.BeginInvoke(new MethodInvoker(() => UiTest.Field<Button>(options, "okButton").PerformClick()));
            Assert.True(UiTest.WaitFor(() => options.IsDisposed));
            return MessageBoxesSeen();
        }

        [Fact]
        public void TestOptionsInitialisesTheChosenGpibInstrument()
        {
            UiTest.ResetConfig();
            // These starting values differ from what the dialog will save, so the asserts below
            // show a real change.
            CommonFunction.UpdateAppConfig("GPSInstrument", "2", UiTest.ParasConfig);
            CommonFunction.UpdateAppConfig("GPIBAddress", "5", UiTest.ParasConfig);
            int instrument = MainForm.testInstrument;
            MainForm form = UiTest.Show(() => new MainForm());
            try
            {
                // Address 31 fails to initialise and shows exactly one failure box.
                Assert.Equal(new[] { "提示: 初始化GPIB仪器失败！" }, ChooseGpibAddress(form, "31"));

                Assert.Empty(ChooseGpibAddress(form, "28"));
                // Choosing the smu200 button with a working address stores GPSInstrument as 1 and
                // saves the new address.
                Assert.Equal("1", CommonFunction.GetAppConfig("GPSInstrument", UiTest.ParasConfig));
                Assert.Equal("28", CommonFunction.GetAppConfig("GPIBAddress", UiTest.ParasConfig));
            }
            finally
            {
                MainForm.testInstrument = instrument;
                UiTest.Do(form, () => form.Close());
            }
        }

        [Fact]
        public void AdminToolsSwitchTheSignalAndTheCodeComparison()
        {
            UiTest.ResetConfig();
            int instrument = MainForm.testInstrument;
            double high = MainForm.calGPSPowerH, low = MainForm.calGPSPowerL;
            MainForm form = UiTest.Show(() => new MainForm());
            try
            {
                // Initialising with 31 fails, so closing the signal afterwards reports a failure.
                // After 28 succeeds, the same close shows no box.
                Assert.False(MyNI.GPSInstrumentHelper.InitGPSTester(0, 31, 0, null, IntPtr.Zero));
                Assert.Equal(new[] { "提示: 关闭GPS信号输出是失败！" }, Run(form, "关闭GPS仪器信号输出ToolStripMenuItem_Click"));
                Assert.True(MyNI.GPSInstrumentHelper.InitGPSTester(0, 28, 0, null, IntPtr.Zero));
                Assert.Empty(Run(form, "关闭GPS仪器信号输出ToolStripMenuItem_Click"));

                // With both calibration powers at 0, the opening is refused with a not-calibrated
                // box.
                MainForm.calGPSPowerH = 0;
                MainForm.calGPSPowerL = 0;
                Assert.Equal(new[] { "提示: 仪器未校准！" }, Run(form, "开启GPS仪器信号输出ToolStripMenuItem_Click"));

                ToolStripMenuItem compare = UiTest.Field<ToolStripMenuItem>(form, "enableCodeCompareSqlButton");
                Assert.Equal("关闭扫码数据库比对功能", UiTest.Get(form, () => compare.Text));
                // Each click flips the item between its two texts, so two clicks bring back the
                // first text.
                Run(form, "enableCodeCompareSqlButton_Click");
                Assert.Equal("开启扫码数据库比对功能", UiTest.Get(form, () => compare.Text));
                Run(form, "enableCodeCompareSqlButton_Click");
                Assert.Equal("关闭扫码数据库比对功能", UiTest.Get(form, () => compare.Text));
            }
            finally
            {
                MainForm.testInstrument = instrument;
                MainForm.calGPSPowerH = high;
                MainForm.calGPSPowerL = low;
                UiTest.Do(form, () => form.Close());
            }
        }
    }
}
