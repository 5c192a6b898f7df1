/*
 * Calibrates the GPS signal powers for one jig from a small form. SetValue must supply the PLC
 * object, mode and jig ID before the form loads, because Load checks the mode and calls the PLC at
 * once. The button starts CalFunc on a background thread. CalFunc sets up the instrument's GPS
 * output, drives the PLC through loading and closing the jig, opens the jig's serial port and
 * reads CNo values through GetValidCNo. Jig 1 adjusts the powers until its readings fall near
 * fixed targets, then stores them in MainForm statics and the config file; other jigs only record
 * CNo windows at those powers. ShowProcess and Invoke carry every UI update back to the form
 * thread.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ObnoNor
{
    public partial class CalForm : Form
    {
        /// <summary>
        /// Set by SetValue and passed as the thread argument; CalFunc uses it to build the
        /// "Jig{id}Channel" config key and to pick which MainForm CNo arrays to fill (1 to 4).
        /// </summary>
        private int jigID = 0;
        /// <summary>
        /// Worker running CalFunc; the click handler checks IsAlive to refuse a second run, and
        /// FormClosing aborts it.
        /// </summary>
        private Thread calTh;
        /// <summary>
        /// Supplied by SetValue; with the default SemiAuto mode, Load calls CloseScannerMode on it
        /// right away, so it must be set before the form is shown.
        /// </summary>
        private PLCProtocol plcProtocol = null;
        private MyEnum.PLCMode plcMode = MyEnum.PLCMode.SemiAuto;
        /// <summary>
        /// Overwritten on each button click by the selected combo item; CalFunc opens this port for
        /// the module's NMEA output.
        /// </summary>
        private string jigPort = "COM1";
        /// <summary>
        /// Stays empty until Load runs; every config read and write in CalFunc uses this path.
        /// </summary>
        private string parasConfigFilePath = string.Empty;
        /// <summary>
        /// Created anew by each CalFunc run; the worker closes it on its exit paths, and
        /// FormClosing closes it again if the form shuts mid-run.
        /// </summary>
        private ModuleSerialPort msp = null;
        public CalForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 传入PLC的组件对象和模式对象
        /// </summary>
        /// <param name="plcProtocol"></param>
        /// <param name="plcMode"></param>
        /// <param name="jigID"></param>
        public void SetValue(PLCProtocol plcProtocol, MyEnum.PLCMode plcMode, int jigID)
        {
            this.plcProtocol = plcProtocol;
            this.plcMode = plcMode;
            this.jigID = jigID;
        }

        //窗体加载
        private void CalForm_Load(object sender, EventArgs e)
        {
            // Calibration drives the PLC step by step, so any mode other than SemiAuto closes the
            // form before anything else happens.
            if (!plcMode.Equals(MyEnum.PLCMode.SemiAuto))
            {
                MessageBox.Show("PLC不是半自动模式，请先设置为半自动模式!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
                return;
            }
            // 先关闭读码器模式
            if (!plcProtocol.CloseScannerMode())
            {
                MessageBox.Show("PLC设置关闭读码器模式失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                this.Close();
                return;
            }

            // Paras.config is always read from the executable's folder, not the working directory.
            parasConfigFilePath = System.IO.Path.Combine(Application.StartupPath, "Paras.config");
            //显示可用端口
            string[] ports = SerialPort.GetPortNames();
            int port_length = ports.Length;
            // On an empty list the combo is cleared, so the click handler's null check later
            // blocks the start.
            if (port_length > 0)
            {
                this.portCombo1.Items.AddRange(ports);
            }
            else
            {
                this.portCombo1.Items.Clear();
            }

            jigCountLabel.Text = string.Format("夹具{0}串口号：", jigID.ToString());
        }

        //线程体
        private void CalFunc(object jigId)
        {
            // Thread.Start passes the jig ID boxed as object, so it is unboxed here.
            int id = (int)jigId;
            // Convert.ToInt32 throws on non-numeric text, which would end the worker thread before
            // any UI update.
            int jigChannel = Convert.ToInt32(CommonFunction.GetAppConfig("Jig" + id + "Channel", parasConfigFilePath));
            string wavePath = CommonFunction.GetAppConfig("WaveFilePath", parasConfigFilePath);
            int highPower = Convert.ToInt32(CommonFunction.GetAppConfig("BasicPowerH", parasConfigFilePath));
            int lowPower = Convert.ToInt32(CommonFunction.GetAppConfig("BasicPowerL", parasConfigFilePath));

            // Acceptance windows are ±1 around the targets: high CNo 45 to 47, low CNo 38 to 40.
            int targetCNoH = 46;
            int targetCNoL = 39;
            int max_range = targetCNoH + 1;
            int min_range = targetCNoH - 1;
            int lower_max_range = targetCNoL + 1;
            int lower_min_range = targetCNoL - 1;


            // These literals are replaced at once by the BasicPowerH and BasicPowerL config
            // values.
            double highGPSPower = -89.0;
            double lowGPSPower = -96.0;
            highGPSPower = highPower;
            lowGPSPower = lowPower;

            // Jigs other than 1 start from the powers that jig 1's calibration last stored in
            // MainForm, so their readings are comparable with jig 1.
            if (id != 1)
            {
                highGPSPower = MainForm.calGPSPowerH;
                lowGPSPower = MainForm.calGPSPowerL;
            }

            int actualCNoH = 0;
            int actualCNoL = 0;
            // Filled by OpenGPS and RestartGPS through ref; GetValidCNo treats slots 0 to 2 as
            // high-power satellites and 3 to 5 as low-power ones.
            int[] satelliteIDs = new int[8];

            this.Invoke(new MethodInvoker(() =>
            {
                this.tipLabel.Text = "关闭仪器GPS信号输出";
            }));
            // Output is switched off and given 1.5 s before being reopened with the new powers.
            if (!GPSInstrument.CloseGPS())
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    MessageBox.Show("关闭仪器GPS信号输出失败!", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }));
                return;
            }
            Thread.Sleep(1500);

            //******** 开始校准*******
            if (!GPSInstrument.OpenGPS(highGPSPower, lowGPSPower, ref satelliteIDs, ShowProcess, wavePath))
            {
                // ShowProcess is passed to OpenGPS as a callback, so the instrument step can
                // update the tip label and progress bar.
                this.Invoke(new MethodInvoker(() =>
                {
                    MessageBox.Show("打开仪器GPS信号输出失败!", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }));
                return;
            }
            this.Invoke(new MethodInvoker(() =>
            {
                this.infoText.AppendText(string.Format("高功率: {0}\t低功率: {1}\r\n", highGPSPower, lowGPSPower));
            }));
            CyvotorNLog.Info(string.Format("校准夹具{2} -- 高功率: {0}\t低功率: {1}\r\n", highGPSPower, lowGPSPower, id));

            #region PLC流程
            // The jig channel must report Standby before the module is loaded.
            PLCProtocol.Status sta = plcProtocol.QueryStatus(jigChannel);
            if (!sta.Equals(PLCProtocol.Status.Standby))
            {
                MessageBox.Show(string.Format("夹具{0}状态不是待命状态！", id), "提示", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            //******** 上料*********
            ShowProcess(string.Format("请在夹具{0}放入金板！", id), 10);
            // Progress steps 10 to 12 and 20 stay within the progress bar's Maximum of 20.
            plcProtocol.InsertModule(jigChannel);

            //******** 闭合夹具 ********
            ShowProcess(string.Format("请按下夹具{0}的闭合按钮！", id), 11);
            bool rtn = false;
            // Polls PressStart again and again until it returns true, so the thread waits here
            // until the operator presses the button.
            while (true)
            {
                rtn = plcProtocol.PressStart(jigChannel);
                if (rtn) break;
            }

            rtn = plcProtocol.CloseJig(jigChannel);
            if (!rtn)
            {
                ShowProcess(string.Format("闭合夹具{0}失败！", id), 11);
                return;
            }
            #endregion


            #region 校准GPS数值
            //******** 开始测试 ********）
            ShowProcess("开始测试NMEA", 12);

            //开启串口端口监听金板信号
            try
            {
                // Opened only after the jig is closed, so the port listens while the module is in
                // place.
                msp = new ModuleSerialPort(jigPort, 9600, "NO");
            }
            catch (Exception ex)
            {
                CyvotorNLog.Debug(ex.ToString());
                this.Invoke(new MethodInvoker(() =>
                {
                    MessageBox.Show(string.Format("打开串口{0}失败!", jigPort), "Tips", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }));
                return;
            }
            // Sending the CNo command depends on a flag held by LoadMOForm; when the command
            // fails, the port and GPS output are closed before returning.
            if (LoadMOForm.needOpenCNo)
            {
                if (!msp.SendCNoCmd())
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        MessageBox.Show("开启CNo上报失败", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }));
                    msp.Close();
                    GPSInstrument.CloseGPS();
                    return;
                }
            }

            if (id == 1)
            {
                // Counts measurement attempts. The check runs before each attempt and fails once
                // retryTime reaches 16, so retryTime values 0 to 15 give 16 attempts. The label
                // shows "15 - n" with n = retryTime + 1.
                int retryTime = 0;
                while (true)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.retryTimeLabel.Text = "15 - " + (retryTime + 1).ToString();
                    }));
                    if (retryTime > 15)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            MessageBox.Show("校准超时！", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }));
                        msp.Close();
                        GPSInstrument.CloseGPS();
                        return;
                    }

                    // Each attempt waits up to 60 s for a valid reading.
                    if (GetValidCNo(this.msp, satelliteIDs, 60000, ref actualCNoH, ref actualCNoL))
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.actualCNoHLabel.Text = "实际CNo(高): " + actualCNoH;
                            this.actualCNoLLabel.Text = "实际CNo(低): " + actualCNoL;
                            this.infoText.AppendText(string.Format("CNo(高): {0}\tCNo(低): {1}\r\n", actualCNoH, actualCNoL));
                        }));
                        CyvotorNLog.Info(string.Format("校准夹具{2} -- CNo(高): {0}\tCNo(低): {1}\r\n", actualCNoH, actualCNoL, id));
                        // Both CNo values must be inside their windows at the same time; otherwise
                        // both powers are corrected and the loop runs again.
                        if (actualCNoH >= min_range && actualCNoH <= max_range && actualCNoL >= lower_min_range && actualCNoL <= lower_max_range)
                        {
                            //校准成功
                            break;
                        }
                        else
                        {
                            // Each power moves by the full distance to its target. Example: high
                            // CNo 43 adds 3 to highGPSPower; high CNo 49 subtracts 3; low CNo 36
                            // adds 3 to lowGPSPower.
                            if (actualCNoH < min_range)
                            {
                                highGPSPower += (targetCNoH - actualCNoH);
                            }
                            if (actualCNoH > max_range)
                            {
                                highGPSPower -= (actualCNoH - targetCNoH);
                            }
                            if (actualCNoL < lower_min_range)
                            {
                                lowGPSPower += (targetCNoL - actualCNoL);
                            }
                            if (actualCNoL > lower_max_range)
                            {
                                lowGPSPower -= (actualCNoL - targetCNoL);
                            }
                        }
                    }
                    else
                    {
                        // When no valid reading arrives in time, both powers rise by 1 before the
                        // next try.
                        highGPSPower += 1.0;
                        lowGPSPower += 1.0;
                    }

                    // Restarting with the corrected powers also refreshes satelliteIDs for the
                    // next GetValidCNo call.
                    if (!GPSInstrument.RestartGPS(highGPSPower, lowGPSPower, ref satelliteIDs, wavePath))
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            MessageBox.Show("重启仪器失败！", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }));
                        msp.Close();
                        GPSInstrument.CloseGPS();
                        return;
                    }

                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.infoText.AppendText(string.Format("高功率: {0}\t低功率: {1}\r\n", highGPSPower, lowGPSPower));
                    }));
                    CyvotorNLog.Info(string.Format("校准夹具{2} -- 高功率: {0}\t低功率: {1}\r\n", highGPSPower, lowGPSPower, id));

                    // The module is restarted through the PLC after the new powers are applied.
                    if (!plcProtocol.RestartModule(jigChannel))
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            MessageBox.Show("重启金板失败！", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }));
                        msp.Close();
                        GPSInstrument.CloseGPS();
                        return;
                    }
                    // Clears the parsed NMEA state so the next reading uses only data received
                    // after the restart; otherwise the previous run's satellite list would pass
                    // the six-satellite check at once.
                    msp.AnalysisData = string.Empty;
                    ModuleSerialPort.GPS_NMEA_INFO nmea_info = new ModuleSerialPort.GPS_NMEA_INFO();
                    nmea_info.CNos = new System.Collections.Generic.List<int>();
                    nmea_info.SatelliteIDs = new System.Collections.Generic.List<int>();
                    msp.NMEAInfo = nmea_info;

                    retryTime++;
                }
                // The CNo windows stored for later use run from 2 below to 4 above the measured
                // value. Example: high CNo 46 gives [44, 50]; low CNo 39 gives [37, 43].
                MainForm.calGPSPowerH = highGPSPower;
                MainForm.calGPSPowerL = lowGPSPower;
                MainForm.calCNoH1[0] = actualCNoH - 2;
                MainForm.calCNoH1[1] = actualCNoH + 4;
                MainForm.calCNoL1[0] = actualCNoL - 2;
                MainForm.calCNoL1[1] = actualCNoL + 4;

                // Writing the final powers back makes them the starting point of the next
                // calibration.
                CommonFunction.UpdateAppConfig("BasicPowerH", highGPSPower.ToString(), parasConfigFilePath);
                CommonFunction.UpdateAppConfig("BasicPowerL", lowGPSPower.ToString(), parasConfigFilePath);
            }
            else
            {
                // Other jigs take one reading, with a 40 s limit, at the powers jig 1 left behind,
                // and no adjusting loop.
                if (GetValidCNo(this.msp, satelliteIDs, 40000, ref actualCNoH, ref actualCNoL))
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.actualCNoHLabel.Text = "实际CNo(高): " + actualCNoH;
                        this.actualCNoLLabel.Text = "实际CNo(低): " + actualCNoL;
                        this.infoText.AppendText(string.Format("CNo(高): {0}\tCNo(低): {1}\r\n", actualCNoH, actualCNoL));
                    }));
                    CyvotorNLog.Info(string.Format("校准夹具{2} -- CNo(高): {0}\tCNo(低): {1}\r\n", actualCNoH, actualCNoL, id));

                    // The CNo gap must be at least the power gap minus 1. Example: powers -89 and
                    // -96 give a gap of 7, so the limit is 6; CNo 46 and 40 passes, while 46 and
                    // 41 (gap 5) is rejected.
                    if (actualCNoH - actualCNoL < (highGPSPower - lowGPSPower) - 1)
                    {
                        MessageBox.Show("CNo数据异常！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        msp.Close();
                        GPSInstrument.CloseGPS();
                        return;
                    }
                    // Only IDs 2, 3 and 4 have storage here; any other ID keeps its reading only
                    // in the labels and the log.
                    if (id == 2)
                    {
                        MainForm.calCNoH2[0] = actualCNoH - 2;
                        MainForm.calCNoH2[1] = actualCNoH + 4;
                        MainForm.calCNoL2[0] = actualCNoL - 2;
                        MainForm.calCNoL2[1] = actualCNoL + 4;
                    }
                    else if (id == 3)
                    {
                        MainForm.calCNoH3[0] = actualCNoH - 2;
                        MainForm.calCNoH3[1] = actualCNoH + 4;
                        MainForm.calCNoL3[0] = actualCNoL - 2;
                        MainForm.calCNoL3[1] = actualCNoL + 4;
                    }
                    else if (id == 4)
                    {
                        MainForm.calCNoH4[0] = actualCNoH - 2;
                        MainForm.calCNoH4[1] = actualCNoH + 4;
                        MainForm.calCNoL4[0] = actualCNoL - 2;
                        MainForm.calCNoL4[1] = actualCNoL + 4;
                    }

                }
                else
                {
                    MessageBox.Show("金板校准失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    MethodInvoker mi = new MethodInvoker(() =>
                    {
                        this.tipLabel.ForeColor = Color.Red;
                        this.tipLabel.Text = "金板校准失败！";
                    });
                    this.Invoke(mi);

                    //关闭串口端口
                    msp.Close();
                    //清除卫星信号
                    GPSInstrument.CloseGPS();
                    return;
                }
            }

            // On success the port is closed before the GPS output is turned off.
            msp.Close();
            #endregion

            if (!GPSInstrument.CloseGPS())
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    MessageBox.Show("关闭仪器GPS信号输出失败!", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }));
                return;
            }

            ShowProcess(string.Format("夹具{0}校准完成！", id), 20);
            this.Invoke(new MethodInvoker(() =>
            {
                MessageBox.Show(string.Format("夹具{0}校准完成！\r\nPower[H]: {1}\r\nPower[L]: {2}", id, MainForm.calGPSPowerH, MainForm.calGPSPowerL), "Tips", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }));
            // Reports a successful calibration to whoever shows the form.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 显示进度
        /// </summary>
        /// <param name="tip"></param>
        /// <param name="step"></param>
        /// <param name="isError"></param>
        private void ShowProcess(string tip, int step, bool isError = false)
        {
            // Invoke blocks the worker until the label and bar are updated; a step outside 0 to 20
            // would make the ProgressBar throw.
            this.Invoke(new MethodInvoker(() =>
            {
                if (isError)
                {
                    this.tipLabel.ForeColor = Color.Red;
                }
                else
                {
                    this.tipLabel.ForeColor = Color.Black;
                }
                this.tipLabel.Text = tip;
                this.progressBar1.Value = step;
            }));
        }

        //点击开始校准按钮
        private void calButton_Click(object sender, EventArgs e)
        {
            // A null SelectedItem means no port is chosen; this is checked before a thread is
            // created.
            this.jigPort = this.portCombo1.SelectedItem == null ? null : this.portCombo1.SelectedItem.ToString();
            if (this.jigPort == null)
            {
                MessageBox.Show(string.Format("夹具{0}串口号不能为空！", jigID), "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else if (calTh != null && calTh.IsAlive)
            {
                // Only one calibration thread may run at a time.
                MessageBox.Show("正在校准中...", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // As a background thread it does not keep the process alive after the form and
            // application exit.
            calTh = new Thread(CalFunc);
            calTh.IsBackground = true;
            calTh.Start(this.jigID);
        }

        /// <summary>
        /// 获取有效的CNo值
        /// </summary>
        /// <param name="msp"></param>
        /// <param name="satelliteSCIDs"></param>
        /// <param name="timeout"></param>
        /// <param name="actualCNoH"></param>
        /// <param name="actualCNoL"></param>
        /// <returns></returns>
        private bool GetValidCNo(ModuleSerialPort msp, int[] satelliteSCIDs, int timeout, ref int actualCNoH, ref int actualCNoL)
        {
            // Slots stay 0 until a matching satellite is seen, and 0 is treated as "not found".
            // The arrays live outside the loop, so values persist from one sample to the next.
            int[] highCNos = new int[3];
            int[] lowCNos = new int[3];

            DateTime start = DateTime.Now;
            while (true)
            {
                // The timeout is checked before each 500 ms sleep, so the call can run up to about
                // half a second past the limit.
                TimeSpan ts1 = DateTime.Now.Subtract(start).Duration();
                double value = ts1.TotalMilliseconds;
                if (value > timeout)
                {
                    return false;
                }

                Thread.Sleep(500);

                // Reads whatever NMEA state the port has parsed so far, each half second.
                ModuleSerialPort.GPS_NMEA_INFO info = msp.NMEAInfo;

                // Fewer than six reported satellites cannot cover the six requested IDs, so the
                // sample is skipped.
                if (info.SatelliteIDs.Count < 6)
                {
                    continue;
                }
                //取出锁定的卫星信号强度
                for (int i = 0; i < 3; i++)
                {
                    // When an ID appears more than once in the list, the last match sets the
                    // value.
                    for (int j = 0; j < info.SatelliteIDs.Count; j++)
                    {
                        if (info.SatelliteIDs[j] == satelliteSCIDs[i])
                        {
                            highCNos[i] = info.CNos[j];
                        }
                    }
                }

                for (int i = 3; i < 6; i++)
                {
                    for (int j = 0; j < info.SatelliteIDs.Count; j++)
                    {
                        if (info.SatelliteIDs[j] == satelliteSCIDs[i])
                        {
                            lowCNos[i - 3] = info.CNos[j];
                        }
                    }
                }

                // A reading counts only when all three high and all three low slots are non-zero.
                int foundCount = 0;
                for (int i = 0; i < 3; i++)
                {
                    if (highCNos[i] > 0 && lowCNos[i] > 0)
                        foundCount++;
                }
                if (foundCount == 3)
                {
                    // After sorting, index 1 is the median of three. Example: 44, 47, 45 sorts to
                    // 44, 45, 47 and gives 45, so one outlier satellite does not move the result.
                    Array.Sort(highCNos);
                    Array.Sort(lowCNos);
                    actualCNoH = highCNos[1];
                    actualCNoL = lowCNos[1];
                    if (actualCNoH > 0 && actualCNoL > 0)
                        return true;
                }
            }
        }

        //点击外部端口下拉选择框，刷新显示可用端口
        private void portCombo1_Click(object sender, EventArgs e)
        {
            // Refreshing on each click picks up ports plugged in after load and preselects the
            // first one.
            string[] ports = SerialPort.GetPortNames();
            this.portCombo1.Items.Clear();
            this.portCombo1.Items.AddRange(ports);
            if (ports.Length > 0)
            {
                this.portCombo1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Runs when the form closes, even during a calibration.
        /// </summary>
        private void CalForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (msp != null)
            {
                // Errors while closing the port are ignored so the thread can still be aborted.
                try
                {
                    msp.Close();
                }
                catch
                { }
            }
            if (calTh != null && calTh.IsAlive)
            {
                // Stops a calibration still in progress.
                calTh.Abort();
            }
        }
    }
}
