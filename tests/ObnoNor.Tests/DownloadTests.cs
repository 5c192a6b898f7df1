/*
 * Runs channel 1 of MainForm end to end. Each test writes DA and ROM files to the temp folder,
 * stores their paths in Paras.config, opens the form, picks a port and clicks Start through
 * UiTest. A run's start and end are read from startButton1 turning to Stop and back to Start. The
 * cases are a full pass, a missing ROM counted as a failure, Stop cutting a large ROM short before
 * a later run completes, and Stop ending loop execution.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ObnoNor.Tests
{
    /// <summary>
    /// A channel's download through MainForm, MTKHelper and the flash library stand-in.
    /// </summary>
    public class DownloadTests
    {
        private static string WriteFile(string name, int size)
        {
            // Every call with the same name writes over the same temp file, so each test starts
            // from fresh contents.
            string path = Path.Combine(Path.GetTempPath(), "obnonor-" + name);
            byte[] data = new byte[size];
            // Seeding Random with the size gives the same bytes on every run for a given size.
            new System.Random(size).NextBytes(data);
            File.WriteAllBytes(path, data);
            return path;
        }

        private static MainForm ShowWithFiles(string daFile, string romFile)
        {
            UiTest.ResetConfig();
            CommonFunction.UpdateAppConfig("DAFile", daFile, UiTest.ParasConfig);
            CommonFunction.UpdateAppConfig("ROMFile", romFile, UiTest.ParasConfig);
            MainForm form = UiTest.Show(() => new MainForm());
            UiTest.Do(form, () =>
            {
                // The port the user picks; a machine without serial ports lists none.
                ComboBox ports = UiTest.Field<ComboBox>(form, "portCombo1");
                if (ports.Items.Count == 0)
                {
                    ports.Items.Add("/dev/ttyS0");
                }
                ports.SelectedIndex = 0;
            });
            return form;
        }

        private static string Text(MainForm form, string label)
        {
            return UiTest.Get(form, () => UiTest.Field<Control>(form, label).Text);
        }

        private static bool Started(MainForm form)
        {
            // The button reading Stop is the form's sign that the channel is running.
            return UiTest.WaitFor(() => Text(form, "startButton1") == "Stop");
        }

        private static bool Finished(MainForm form)
        {
            return UiTest.WaitFor(() => Text(form, "startButton1") == "Start");
        }

        [Fact]
        public void StartDownloadsTheDaAndTheRomAndCountsAPass()
        {
            MainForm form = ShowWithFiles(WriteFile("DA.bin", 4096), WriteFile("ROM.bin", 20000));
            try
            {
                UiTest.Click(form, "startButton1_Click");
                Assert.True(Started(form));
                Assert.True(Finished(form));
                Assert.StartsWith("Download complete!(", Text(form, "resultMessageLabel1"));
                // The progress labels read sent/total bytes, so the sizes written above appear on
                // both sides.
                Assert.Equal("4096/4096", Text(form, "daProcessLabel1"));
                Assert.Equal("20000/20000", Text(form, "romProcessLabel1"));
                Assert.Equal(new[] { "1", "0", "100%" }, new[] { Text(form, "dlTotalLabel1"), Text(form, "dlFailLabel1"), Text(form, "dlPassRateLabel1") });
                Assert.Equal(300, UiTest.Get(form, () => UiTest.Field<ProgressBar>(form, "progressBar1").Value));
                // Start also saves the chosen port under port1 in Paras.config.
                Assert.Equal(UiTest.Get(form, () => UiTest.Field<ComboBox>(form, "portCombo1").Text), CommonFunction.GetAppConfig("port1", UiTest.ParasConfig));
            }
            finally
            {
                UiTest.Do(form, () => form.Close());
            }
        }

        [Fact]
        public void MissingRomFailsWithItsCodeAndCountsAFailure()
        {
            MainForm form = ShowWithFiles(WriteFile("DA.bin", 4096), "/nonexistent/ROM.bin");
            try
            {
                UiTest.Click(form, "startButton1_Click");
                Assert.True(Started(form));
                Assert.True(Finished(form));
                // The flash library's error code is shown after FAIL!!. One run with one failure
                // gives a 0% pass rate.
                Assert.Equal("FAIL!! FT_DL_HANDLE_ERROR", Text(form, "resultMessageLabel1"));
                Assert.Equal(new[] { "1", "1", "0%" }, new[] { Text(form, "dlTotalLabel1"), Text(form, "dlFailLabel1"), Text(form, "dlPassRateLabel1") });
            }
            finally
            {
                UiTest.Do(form, () => form.Close());
            }
        }

        [Fact]
        public void StopEndsTheDownloadAndTheNextStartCompletes()
        {
            string romFile = WriteFile("ROM.bin", 200000);
            MainForm form = ShowWithFiles(WriteFile("DA.bin", 4096), romFile);
            try
            {
                UiTest.Click(form, "startButton1_Click");
                // A non-empty ROM label means the ROM stage has begun. The 200000-byte file keeps
                // it running long enough for the second click to act as Stop.
                Assert.True(UiTest.WaitFor(() => Text(form, "romProcessLabel1") != string.Empty));
                UiTest.Click(form, "startButton1_Click");
                Assert.True(Finished(form));
                // The count stops short of the full size, which shows the run ended early rather
                // than finishing.
                Assert.NotEqual("200000/200000", Text(form, "romProcessLabel1"));

                // The ROM is rewritten at 20000 bytes so the next run finishes quickly and the
                // label can reach 20000/20000.
                File.WriteAllBytes(romFile, new byte[20000]);
                UiTest.Click(form, "startButton1_Click");
                Assert.True(Started(form));
                Assert.True(Finished(form));
                Assert.StartsWith("Download complete!(", Text(form, "resultMessageLabel1"));
                Assert.Equal("20000/20000", Text(form, "romProcessLabel1"));
            }
            finally
            {
                UiTest.Do(form, () => form.Close());
            }
        }

        [Fact]
        public void StopEndsLoopExecution()
        {
            MainForm form = ShowWithFiles(WriteFile("DA.bin", 4096), WriteFile("ROM.bin", 200000));
            try
            {
                UiTest.Do(form, () => UiTest.Field<CheckBox>(form, "loopExecutionCheckBox").Checked = true);
                UiTest.Click(form, "startButton1_Click");
                Assert.True(UiTest.WaitFor(() => Text(form, "romProcessLabel1") != string.Empty));
                UiTest.Click(form, "startButton1_Click");
                Assert.True(Finished(form));
                // Looping would start the channel again at once.
                Assert.False(UiTest.WaitFor(() => Text(form, "startButton1") == "Stop", 3000));
            }
            finally
            {
                UiTest.Do(form, () => form.Close());
            }
        }
    }
}
