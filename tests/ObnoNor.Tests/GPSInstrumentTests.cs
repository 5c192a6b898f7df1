/*
 * Checks GPSInstrument's signal opening and closing for both instrument types. Proc records each
 * reported step as its number, then ":" or "!" for an error, then the message, so "1!…" means step
 * 1 failed. MainForm.testInstrument is static state that other code also reads. Each test
 * therefore sets it before opening and puts it back to 0 when done.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace ObnoNor.Tests
{
    public class GPSInstrumentTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this list starts empty in every test.
        /// </summary>
        private readonly List<string> steps = new List<string>();

        private void Proc(string tips, int step, bool isError)
        {
            steps.Add(step + (isError ? "!" : ":") + tips);
        }

        [Fact]
        public void OpenAndCloseTheSignalOnEitherInstrument()
        {
            MainForm.testInstrument = MainForm.INSTRUMENT_TYPE.GPIB;
            // The GPIB tester is initialised before opening; with 28 the call succeeds here.
            Assert.True(MyNI.GPSInstrumentHelper.InitGPSTester(0, 28, 0, null, IntPtr.Zero));
            // OpenGPS fills the six entries through the ref argument.
            int[] ids = new int[6];
            Assert.True(GPSInstrument.OpenGPS(-89, -96, ref ids, Proc, ""));
            Assert.Equal(new[] { "1:配置GPIB仪器", "2:设定信道功率强度, 三个高功率，三个低功率", "3:读各信道的卫星ID号", "4:打开GPS信号输出" }, steps);
            // All six satellite IDs must be different.
            Assert.Equal(6, new HashSet<int>(ids).Count);
            Assert.True(GPSInstrument.CloseGPS());

            steps.Clear();
            MainForm.testInstrument = MainForm.INSTRUMENT_TYPE.IQ2010;
            ids = new int[6];
            Assert.True(GPSInstrument.OpenGPS(-89, -96, ref ids, Proc, ""));
            // The IQ2010 path reports six steps instead of the GPIB path's four, and none of them
            // is an error.
            Assert.Equal(6, steps.Count);
            Assert.DoesNotContain(steps, s => s.Contains("!"));
            Assert.Equal(6, new HashSet<int>(ids).Count);
            Assert.True(GPSInstrument.CloseGPS());

            // With no instrument type chosen, both opening and closing fail.
            MainForm.testInstrument = 0;
            Assert.False(GPSInstrument.OpenGPS(-89, -96, ref ids, Proc, ""));
            Assert.False(GPSInstrument.CloseGPS());
        }

        [Fact]
        public void AFailingStepIsReportedAndStopsTheOpening()
        {
            MainForm.testInstrument = MainForm.INSTRUMENT_TYPE.IQ2010;
            int[] ids = new int[6];
            Assert.False(GPSInstrument.OpenGPS(-89, -96, ref ids, Proc, "/nonexistent/scenario.wave"));
            // A missing wave file fails step 3, and that error is the last entry reported.
            Assert.Equal("3!载入波形文件失败", steps[steps.Count - 1]);

            steps.Clear();
            MainForm.testInstrument = MainForm.INSTRUMENT_TYPE.GPIB;
            Assert.False(MyNI.GPSInstrumentHelper.InitGPSTester(0, 31, 0, null, IntPtr.Zero));
            Assert.False(GPSInstrument.OpenGPS(-89, -96, ref ids, Proc, ""));
            // The failed initialisation stops the opening right after step 1's error, so no later
            // step is reported.
            Assert.Equal(new[] { "1:配置GPIB仪器", "1!初始化GPIB仪器失败" }, steps);
            MainForm.testInstrument = 0;
        }
    }
}
