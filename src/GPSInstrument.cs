/*
 * Drives an external GPS signal generator for testing, picking a GPIB instrument or an IQ2010
 * tester from the shared MainForm.testInstrument setting. OpenGPS runs one fixed sequence of
 * stages for the chosen instrument. It reports each stage number through an optional
 * ProcessDelegate, and stops with false at the first stage that fails. It sets three channels to a
 * high power and three to a low power, and returns the six satellite IDs through a ref array.
 * CloseGPS turns the output off, and RestartGPS chains CloseGPS, a half-second pause and OpenGPS;
 * errors are logged, not thrown, so callers see only the boolean.
 */
using System;
using System.Threading;

using MyNI;

namespace ObnoNor
{
    /// <summary>
    /// Holds no fields; every method is static and reads the instrument choice from
    /// MainForm.testInstrument.
    /// </summary>
    public class GPSInstrument
    {

        /// <summary>
        /// Progress callback: tips is the message, step the stage number in the current OpenGPS
        /// run, and isError is true only on the report for the stage that failed.
        /// </summary>
        public delegate void ProcessDelegate(string tips, int step, bool isError = false);

        public static bool CloseGPS()
        {
            try
            {
                // An instrument type other than the two handled gives false without touching
                // hardware.
                if (MainForm.testInstrument == MainForm.INSTRUMENT_TYPE.GPIB)
                {
                    GPSInstrumentHelper.TurnOffGPSState();
                }
                else if (MainForm.testInstrument == MainForm.INSTRUMENT_TYPE.IQ2010)
                {
                    IQmeasureHelper.GPSSetDeactivate();
        }
    else
    {
        return false;
        }
        }
        catch (Exception e)
        {
            // Exceptions from the helpers are logged and turned into false, so shutdown failure
            // never throws to the caller.
            CyvotorNLog.Debug(e.ToString());
            return false;
        }

        return true;
    }

    /// <summary>
    /// 打开GPS信号
    /// </summary>
    public static bool OpenGPS(double highPower, double lowPower, ref int[] satelliteSCIDs,ProcessDelegate proc, string waveFilePath = "")
    {
        //设定信道功率强度
        double[] powerOfCh = new double[] { highPower, highPower, highPower, lowPower, lowPower, lowPower };
        // step starts at 1 and rises after each stage that succeeds, so GPIB reports 1 to 4 and
        // IQ2010 1 to 6. With highPower -130 and lowPower -140, channels 1 to 3 get -130 and
        // channels 4 to 6 get -140.
        int step = 1;

        try
        {
            if (MainForm.testInstrument == MainForm.INSTRUMENT_TYPE.GPIB)
            {
                // 2. 配置仪器
                if (proc != null)
                    proc("配置GPIB仪器", step, false);
                try
                {
                    // Each stage has its own try, so the failure report names the exact stage and
                    // keeps its step number.
                    GPSInstrumentHelper.InitGPSBasic();
                }
                catch (Exception pe)
                {
                    CyvotorNLog.Debug(pe.ToString());
                    if (proc != null)
                        proc("初始化GPIB仪器失败", step, true);
                    return false;
                }
                step++;

                if (proc != null)
                    proc("设定信道功率强度, 三个高功率，三个低功率", step, false);
                try
                {
                    GPSInstrumentHelper.SetGPSSatellitePower(powerOfCh.Length, powerOfCh);
                }
                catch (Exception pe)
                {
                    CyvotorNLog.Debug(pe.ToString());
                    if (proc != null)
                        proc("设定信道功率强度失败", step, true);
                    return false;
                }
                step++;

                if (proc != null)
                    proc("读各信道的卫星ID号", step, false);
                try
                {
                    // The GPIB path replaces the caller's array with the one the helper returns,
                    // whereas the IQ2010 path writes into the array the caller passed.
                    satelliteSCIDs = GPSInstrumentHelper.GetGPSSatelliteSVID(6);
                }
                catch (Exception pe)
                {
                    CyvotorNLog.Debug(pe.ToString());
                    if (proc != null)
                        proc("读各信道的卫星ID号失败", step, true);
                    return false;
                }
                step++;

                //打开GPS信号输出
                if (proc != null)
                    proc("打开GPS信号输出", step, false);
                try
                {
                    GPSInstrumentHelper.TurnOnGPSState();
                }
                catch (Exception pe)
                {
                    CyvotorNLog.Debug(pe.ToString());
                    if (proc != null)
                        proc("打开GPS信号输出失败", step, true);
                    return false;
                }

            }
            else if (MainForm.testInstrument == MainForm.INSTRUMENT_TYPE.IQ2010)
            {


                // 1. Open IQ instrument
                if (proc != null)
                    proc("打开IQ2010仪器", step, false);
                try
                {
                    IQmeasureHelper.Init(IQmeasureHelper.IQTESTER_TYPE.IQ_900, 0);
                    // The tester is reached on the loopback address, so its control service must
                    // run on the same machine.
                    IQmeasureHelper.InitTester("127.0.0.1", 0);
                 }
                catch (Exception pe)
                {
                    CyvotorNLog.Debug(pe.ToString());
                    if (proc != null)
                        proc("初始化IQ2010仪器失败", step, true);
                    return false;
                }
                step++;

                // 2. Activate GPS    
                if (proc != null)
                    proc("激活GPS功能", step, false);
                try
                {
                    IQmeasureHelper.GPSSetActivate();
                }
                catch (Exception pe)
                {
                    CyvotorNLog.Debug(pe.ToString());
                    if (proc != null)
                        proc("激活GPS功能失败", step, true);
                    return false;
                }
                step++;

                // 3. Load wave file 
                if (proc != null)
                    proc("载入波形文件", step, false);
                try
                {
                    // An empty waveFilePath, the default, is passed to the loader unchanged.
                    IQmeasureHelper.GPSLoadScenarioFile(waveFilePath, IQmeasureHelper.IQV_GPS_TRIGGER_STATE.IQV_GPS_TRIGGER_OFF);
                }
                catch (Exception pe)
                {
                    CyvotorNLog.Debug(pe.ToString());
                    if (proc != null)
                        proc("载入波形文件失败", step, true);
                    return false;
                }
                step++;


                // 4. Play wave file 
                if (proc != null)
                    proc("播放波形文件", step, false);
                try
                {
                    // The scenario is played before channel powers are set, so the per-channel
                    // powers from the next stage override the level given here; RF output and
                    // replay mode are switched on last.
                    IQmeasureHelper.GPSPlayScenarioFile(-105, 0);
                    IQmeasureHelper.GPSSetData("SetParamRfOutput", "IQV_RF_OUTPUT_ON");
                    IQmeasureHelper.GPSSetData("SetReplayScenarioMode", "IQV_GPS_REPLAY_ON");
                }
                catch (Exception pe)
                {
                    CyvotorNLog.Debug(pe.ToString());
                    if (proc != null)
                        proc("播放波形文件失败", step, true);
                    return false;
                }
                step++;


                // 5. Setting channel power     
                if (proc != null)
                    proc("设定信道功率强度", step, false);
                try
                {
                    // The bool result is ignored because the method only ever returns true; real
                    // failures arrive as exceptions.
                    SetIQChannelPower(powerOfCh);
              }
                catch (Exception pe)
                {
                    CyvotorNLog.Debug(pe.ToString());
                    if (proc != null)
                        proc("设定信道功率强度失败", step, true);
                    return false;
                }
                step++;


                // 6. Read satellite SVID
                if (proc != null)
                    proc("读各信道的卫星ID号", step, false);
                try
                {
                    // The caller's array must already hold at least six elements, since it is
                    // filled in place; a shorter or null array throws here and gives false.
                    GetIQSatelliteSVID(ref satelliteSCIDs);
    }
    catch (Exception pe)
    {
        CyvotorNLog.Debug(pe.ToString());
        if (proc != null)
            proc("读各信道的卫星ID号失败", step, true);
        return false;
    }
            }
            else
{
    return false;
}
}
catch (Exception e)
{
// Catches what the stage-level tries do not, such as an exception thrown by the proc callback
// itself.
CyvotorNLog.Debug(e.ToString());
return false;
}

return true;
}

/// <summary>
/// Reads each channel's satellite ID and modulation and writes them back with only the power
/// changed; powerOfCh must hold at least six values, indexed in the same channel order.
/// </summary>
private static bool SetIQChannelPower(double[] powerOfCh)
{
IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER[] channels = new IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER[6] { IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER.IQV_CH1, IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER.IQV_CH2, IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER.IQV_CH3, IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER.IQV_CH4, IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER.IQV_CH5, IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER.IQV_CH6 };

int[] satelliteSCIDs = new int[6];
// One scratch variable takes every channel's old power in turn, and none of those values is used.
double origPowerOfCh = 0;
IQmeasureHelper.IQV_GPS_MODULATION_STATE[] origModulationStates = new IQmeasureHelper.IQV_GPS_MODULATION_STATE[6];

// All six channels are read before any is written; each channel keeps its own modulation.
for (int i = 0; i < 6; i++)
{
IQmeasureHelper.GPSGetChannelInfo(channels[i], ref satelliteSCIDs[i], ref origPowerOfCh, ref origModulationStates[i]);
}

for (int i = 0; i < 6; i++)
{
IQmeasureHelper.GPSSetChannelInfo(channels[i], satelliteSCIDs[i], powerOfCh[i], origModulationStates[i]);
}


return true;
}

/// <summary>
/// Fills satelliteSCIDs in place without reassigning it; pwr and mod are scratch values overwritten
/// on each read.
/// </summary>
private static bool GetIQSatelliteSVID(ref int[] satelliteSCIDs)
{
IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER[] channels = new IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER[6] { IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER.IQV_CH1, IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER.IQV_CH2, IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER.IQV_CH3, IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER.IQV_CH4, IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER.IQV_CH5, IQmeasureHelper.IQV_GPS_CHANNEL_NUMBER.IQV_CH6 };

double pwr = 0;
IQmeasureHelper.IQV_GPS_MODULATION_STATE mod = IQmeasureHelper.IQV_GPS_MODULATION_STATE.IQV_GPS_MODULATION_NONE;

for (int i = 0; i < 6; i++)
{
IQmeasureHelper.GPSGetChannelInfo(channels[i], ref  satelliteSCIDs[i], ref pwr, ref mod);
}

return true;
}

/// <summary>
/// 先关闭GPS信号，然后再重新生成GPS信号
/// </summary>
public static bool RestartGPS(double highPower, double lowPower, ref int[] satelliteSCIDs, string waveFilePath = "")
{
// If shutdown fails, no reopen is tried and the whole restart reports false.
if (!CloseGPS()) return false;

 // A 500 ms pause separates turning the signal off from starting it again.
 Thread.Sleep(500);

// A null callback means a restart produces no progress reports; a failure shows only in the return
// value and the log.
if (!OpenGPS(highPower, lowPower, ref satelliteSCIDs, null, waveFilePath)) return false;

return true;
}
}
}
