// Stand-in for the IQ2010 part of the MyNI instrument library and the tester it drives.
// It keeps the tester's state (library and tester initialised, GPS function active,
// scenario loaded and playing, RF output, six channels with a satellite id, a power and a
// modulation each) and throws on calls out of order, as the library does. Nothing is sent
// over the network; a named scenario file is only checked for existence.
using System;
using System.Collections.Generic;

namespace MyNI
{
    public static class IQmeasureHelper
    {
        public enum IQTESTER_TYPE
        {
            IQ_900
        }

        public enum IQV_GPS_TRIGGER_STATE
        {
            IQV_GPS_TRIGGER_OFF
        }

        public enum IQV_GPS_CHANNEL_NUMBER
        {
            IQV_CH1, IQV_CH2, IQV_CH3, IQV_CH4, IQV_CH5, IQV_CH6
        }

        public enum IQV_GPS_MODULATION_STATE
        {
            IQV_GPS_MODULATION_NONE
        }

        private const int ChannelCount = 6;

        private static readonly object sync = new object();
        private static bool isLibraryInit = false;
        private static bool isTesterInit = false;
        private static bool isActive = false;
        private static bool isScenarioLoaded = false;
        private static readonly Dictionary<string, string> data = new Dictionary<string, string>();
        private static int[] svids = new int[ChannelCount];
        private static double[] powers = new double[ChannelCount];
        private static IQV_GPS_MODULATION_STATE[] modulations = new IQV_GPS_MODULATION_STATE[ChannelCount];

        public static void Init(IQTESTER_TYPE testerType, int option)
        {
            lock (sync)
            {
                isLibraryInit = true;
                isTesterInit = false;
                isActive = false;
                isScenarioLoaded = false;
            }
        }

        public static void InitTester(string ipAddress, int option)
        {
            lock (sync)
            {
                if (!isLibraryInit)
                {
                    throw new InvalidOperationException("IQ library is not initialised: call Init first.");
                }
                if (string.IsNullOrEmpty(ipAddress))
                {
                    throw new ArgumentException("Tester address is empty.", "ipAddress");
                }
                isTesterInit = true;
            }
        }

        public static void GPSSetActivate()
        {
            lock (sync)
            {
                CheckTester();
                isActive = true;
            }
        }

        public static void GPSSetDeactivate()
        {
            lock (sync)
            {
                CheckTester();
                isActive = false;
                isScenarioLoaded = false;
                data.Clear();
            }
        }

        /// <summary>
        /// Loads the named scenario, or the tester's own one when the path is empty; either way
        /// channel n carries satellite n at -130 dBm until changed.
        /// </summary>
        public static void GPSLoadScenarioFile(string filePath, IQV_GPS_TRIGGER_STATE triggerState)
        {
            lock (sync)
            {
                CheckActive();
                if (!string.IsNullOrEmpty(filePath) && !System.IO.File.Exists(filePath))
                {
                    throw new System.IO.FileNotFoundException("Scenario file not found.", filePath);
                }
                for (int i = 0; i < ChannelCount; i++)
                {
                    svids[i] = i + 1;
                    powers[i] = -130.0;
                    modulations[i] = IQV_GPS_MODULATION_STATE.IQV_GPS_MODULATION_NONE;
                }
                isScenarioLoaded = true;
            }
        }

        public static void GPSPlayScenarioFile(double power, int option)
        {
            lock (sync)
            {
                CheckScenario();
                for (int i = 0; i < ChannelCount; i++)
                {
                    powers[i] = power;
                }
            }
        }

        /// <summary>
        /// Sets one of the tester's GPS parameters: SetParamRfOutput or SetReplayScenarioMode.
        /// </summary>
        public static void GPSSetData(string name, string value)
        {
            lock (sync)
            {
                CheckScenario();
                if (name != "SetParamRfOutput" && name != "SetReplayScenarioMode")
                {
                    throw new ArgumentException("Unknown GPS parameter " + name, "name");
                }
                data[name] = value;
            }
        }

        public static void GPSGetChannelInfo(IQV_GPS_CHANNEL_NUMBER channel, ref int svid, ref double power, ref IQV_GPS_MODULATION_STATE modulation)
        {
            lock (sync)
            {
                CheckScenario();
                svid = svids[(int)channel];
                power = powers[(int)channel];
                modulation = modulations[(int)channel];
            }
        }

        public static void GPSSetChannelInfo(IQV_GPS_CHANNEL_NUMBER channel, int svid, double power, IQV_GPS_MODULATION_STATE modulation)
        {
            lock (sync)
            {
                CheckScenario();
                svids[(int)channel] = svid;
                powers[(int)channel] = power;
                modulations[(int)channel] = modulation;
            }
        }

        private static void CheckTester()
        {
            if (!isLibraryInit || !isTesterInit)
            {
                throw new InvalidOperationException("IQ tester is not initialised: call Init and InitTester first.");
            }
        }

        private static void CheckActive()
        {
            CheckTester();
            if (!isActive)
            {
                throw new InvalidOperationException("GPS function is not active: call GPSSetActivate first.");
            }
        }

        private static void CheckScenario()
        {
            CheckActive();
            if (!isScenarioLoaded)
            {
                throw new InvalidOperationException("No GPS scenario loaded: call GPSLoadScenarioFile first.");
            }
        }
    }
}
