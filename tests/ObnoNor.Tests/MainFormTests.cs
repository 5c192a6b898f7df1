/*
 * Checks what MainForm shows at start-up from Paras.config and how the start-options dialog
 * changes it. StartOption decides which of the four jig groups are enabled. The choice made in the
 * dialog is both applied to the form and written back to the config. Each test resets the config
 * first and closes the form in finally.
 */
using System.Windows.Forms;
using Xunit;

namespace ObnoNor.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartShowsVersionChannelsPathsAndClock()
        {
            UiTest.ResetConfig();
            CommonFunction.UpdateAppConfig("StartOption", "2", UiTest.ParasConfig);
            CommonFunction.UpdateAppConfig("DAFile", "/tmp/fw/DA.bin", UiTest.ParasConfig);
            CommonFunction.UpdateAppConfig("ROMFile", "/tmp/fw/ROM.bin", UiTest.ParasConfig);

            MainForm form = UiTest.Show(() => new MainForm());
            try
            {
                // The window title is the same version string the About dialog shows below.
                Assert.Equal(AboutForm.version, UiTest.Get(form, () => form.Text));
                // StartOption 2 leaves groups 1 and 2 enabled and groups 3 and 4 disabled.
                Assert.Equal(new[] { true, true, false, false }, UiTest.Get(form, () => new[]
                {
                    UiTest.Field<GroupBox>(form, "jigGroup1").Enabled, UiTest.Field<GroupBox>(form, "jigGroup2").Enabled,
                    UiTest.Field<GroupBox>(form, "jigGroup3").Enabled, UiTest.Field<GroupBox>(form, "jigGroup4").Enabled
                }));
                // The DA and ROM paths saved in the config appear unchanged in their text boxes.
                Assert.Equal("/tmp/fw/DA.bin", UiTest.Get(form, () => UiTest.Field<TextBox>(form, "daFilePathText").Text));
                Assert.Equal("/tmp/fw/ROM.bin", UiTest.Get(form, () => UiTest.Field<TextBox>(form, "romFilePathText").Text));
                // A timer fills the clock label, so the test waits until the label starts with
                // today's date.
                Assert.True(UiTest.WaitFor(() => UiTest.Get(form, () =>
                    UiTest.Field<ToolStripStatusLabel>(form, "nowTimerStatusLabel").Text.StartsWith(System.DateTime.Now.ToString("yyyy-MM-dd")))));

                UiTest.Click(form, "关于ToolStripMenuItem_Click");
                AboutForm about = UiTest.WaitForForm<AboutForm>();
                Assert.Equal(AboutForm.version, UiTest.Get(about, () => UiTest.Field<Label>(about, "versionLabel").Text));
                UiTest.Do(about, () => about.Close());
            }
            finally
            {
                UiTest.Do(form, () => form.Close());
            }
        }

        [Fact]
        public void OptionsSavesStartOptionAndDisablesTheOtherChannels()
        {
            UiTest.ResetConfig();
            MainForm form = UiTest.Show(() => new MainForm());
            try
            {
                // After ResetConfig all four groups are enabled, and the dialog opens with the
                // four-channel button checked.
                Assert.True(UiTest.Get(form, () => UiTest.Field<GroupBox>(form, "jigGroup4").Enabled));

                UiTest.Click(form, "启动选项ToolStripMenuItem_Click");
                StartOptionsForm options = UiTest.WaitForForm<StartOptionsForm>();
                Assert.True(UiTest.Get(options, () => UiTest.Field<RadioButton>(options, "fourRadioButton").Checked));
                UiTest.Do(options, () => UiTest.Field<RadioButton>(options, "twoRadioButton").Checked = true);
                // The click is posted so the test thread can keep polling while the dialog closes
                // and the form applies the choice.
                options.BeginInvoke(new MethodInvoker(() => UiTest.Field<Button>(options, "okButton").PerformClick()));

                // The test waits because the groups are updated on the form's thread after OK.
                // Group 3 turning off shows the new option has been applied.
                Assert.True(UiTest.WaitFor(() => !UiTest.Get(form, () => UiTest.Field<GroupBox>(form, "jigGroup3").Enabled)));
                Assert.True(UiTest.Get(form, () => UiTest.Field<GroupBox>(form, "jigGroup2").Enabled));
                Assert.False(UiTest.Get(form, () => UiTest.Field<GroupBox>(form, "jigGroup4").Enabled));
                Assert.Equal("2", CommonFunction.GetAppConfig("StartOption", UiTest.ParasConfig));
            }
            finally
            {
                UiTest.Do(form, () => form.Close());
            }
        }
    }
}
