// Stand-in for the MyNI instrument library and the GPIB GPS signal generator it drives.
// It keeps the generator's state (session, basic setup, output, six channels with a
// satellite id and a power each) and throws on calls out of order, as the driver does.
// There is no GPIB bus here: nothing is sent to a device.
using System;

namespace MyNI
{
    public static class GPSInstrumentHelper
    {
        /// <summary>
        /// Reports the progress of InitGPSTester: message, success, user pointer.
        /// </summary>
        public delegate void InitCallback(string initMessage, bool isOk, IntPtr usrArg);

        private const int ChannelCount = 6;

        private static readonly object sync = new object();
        private static bool isSessionOpen = false;
        private static bool isBasicSet = false;
        private static bool isOutputOn = false;
        private static int[] svids = new int[ChannelCount];
        private static double[] powers = new double[ChannelCount];

        /// <summary>
        /// Opens the session to the generator at a GPIB board and primary address (0..30).
        /// </summary>
        public static bool InitGPSTester(int gpibNum, int gpibAddr, int secondaryAddr, InitCallback callback, IntPtr usrArg)
        {
            bool isOk = gpibNum >= 0 && gpibAddr >= 0 && gpibAddr <= 30 && secondaryAddr >= 0;
            lock (sync)
            {
                isSessionOpen = isOk;
                isBasicSet = false;
                isOutputOn = false;
            }
            if (callback != null)
            {
                callback(string.Format("GPIB{0}::{1}::{2} {3}", gpibNum, gpibAddr, secondaryAddr, isOk ? "open" : "invalid address"), isOk, usrArg);
            }
            return isOk;
        }

        /// <summary>
        /// Resets the generator to its basic GPS setup: output off, channel n carrying
        /// satellite n at -130 dBm.
        /// </summary>
        public static void InitGPSBasic()
        {
            lock (sync)
            {
                CheckSession();
                for (int i = 0; i < ChannelCount; i++)
                {
                    svids[i] = i + 1;
                    powers[i] = -130.0;
                }
                isOutputOn = false;
                isBasicSet = true;
            }
        }

        public static void SetGPSSatellitePower(int count, double[] powerOfCh)
        {
            lock (sync)
            {
                CheckBasic();
                if (count < 1 || count > ChannelCount || powerOfCh == null || powerOfCh.Length < count)
                {
                    throw new ArgumentOutOfRangeException("count", "Channel count must be 1.." + ChannelCount + " with a power for each channel.");
                }
                Array.Copy(powerOfCh, powers, count);
            }
        }

        public static int[] GetGPSSatelliteSVID(int count)
        {
            lock (sync)
            {
                CheckBasic();
                if (count < 1 || count > ChannelCount)
                {
                    throw new ArgumentOutOfRangeException("count");
                }
                int[] ids = new int[count];
                Array.Copy(svids, ids, count);
                return ids;
            }
        }

        public static void TurnOnGPSState()
        {
            lock (sync)
            {
                CheckBasic();
                isOutputOn = true;
            }
        }

        public static void TurnOffGPSState()
        {
            lock (sync)
            {
                CheckSession();
                isOutputOn = false;
            }
        }

        private static void CheckSession()
        {
            if (!isSessionOpen)
            {
                throw new InvalidOperationException("GPIB session is not open: call InitGPSTester first.");
            }
        }

        private static void CheckBasic()
        {
            CheckSession();
            if (!isBasicSet)
            {
                throw new InvalidOperationException("GPS basic setup missing: call InitGPSBasic first.");
            }
        }
    }
}
