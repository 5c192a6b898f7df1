/*
 * The main window of a four-channel station. Each channel writes a DA image and a ROM image to a
 * module over a serial port through MTKHelper, and can then check the module's satellite CNo
 * readings against per-channel calibration windows. A Start click, Start All or a loop restart
 * calls CreateNewDownloadThread, which packs the port, baud rate, channel number and that
 * channel's progress callbacks into a DownloadFuncPara and runs DownloadFWThread on a background
 * thread. That thread can drive a PLC fixture and a barcode check, then downloads and tests,
 * records results, and ends in StopToStart. Channel state lives in the start buttons' text, the
 * volatile stopFlag and isStopLoop fields, and static calibration values; workers touch controls
 * through Invoke.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ObnoNor
{
    public partial class MainForm : System.Windows.Forms.Form, IMessageFilter
    {
        /// <summary>
        /// Control button text
        /// </summary>
        const string startButtonStr = "Start";
        /// <summary>
        /// The button texts also act as channel state. The click handlers compare startButtonN.Text
        /// with startButtonStr to choose between start and stop. statusTimer_Tick enables Start All
        /// only while every active channel reads startButtonStr, and the TextChanged loop handlers
        /// restart a channel when its text returns to startButtonStr. Changing these constants
        /// changes all of those checks at once.
        /// </summary>
        const string stopButtonStr = "Stop";
        const string startAllButtonStr = "Start All";
        const string stopAllButtonStr = "Stop All";

        /// <summary>
        /// Sentinel written into a channel's stopFlag. The flag is passed by ref into GPSDownload,
        /// so a running download can see the change. Every channel uses the same value, and a
        /// channel's flag is cleared again when its next download starts.
        /// </summary>
        const int bootStop = 9876;

        /// <summary>
        /// GPS test instrument type
        /// </summary>
        public static int testInstrument = 0;

        /// <summary>
        /// Codes of testInstrument, as TestOptionsForm saves them
        /// </summary>
        public static class INSTRUMENT_TYPE
        {
            public const int GPIB = 1;
            public const int IQ2010 = 2;
        }
        /// <summary>
        /// Read from the ServerIP key in MainForm_Load and passed to SqlTRACKGPSHelper.FindMOByIMEI
        /// when CheckCodeInfo looks up a scanned serial.
        /// </summary>
        public static string serverIP = string.Empty;
        /// <summary>
        /// High and low output power used to open the instrument's GPS signal. Zero in either one
        /// means the main channel is not calibrated. In that case CheckEnvironment refuses to test,
        /// the channel 2 to 4 calibration items refuse to open, and the signal-on menu item refuses
        /// to switch on. Being public static, the values are shared process-wide.
        /// </summary>
        public static double calGPSPowerH = 0.0;
        public static double calGPSPowerL = 0.0;
        /// <summary>
        /// Per-channel CNo acceptance windows. Index 0 is the lowest and index 1 the highest
        /// accepted value, both inclusive, as TestFunc compares them. H arrays judge satellites 0
        /// to 2 of satelliteSCIDs and L arrays satellites 3 to 5. CheckEnvironment treats index 0
        /// equal to zero as not calibrated. For example, {38, 44} accepts readings 38 through 44
        /// and rejects 45.
        /// </summary>
        public static int[] calCNoH1 = new int[2];
        public static int[] calCNoL1 = new int[2];
        public static int[] calCNoH2 = new int[2];
        public static int[] calCNoL2 = new int[2];
        public static int[] calCNoH3 = new int[2];
        public static int[] calCNoL3 = new int[2];
        public static int[] calCNoH4 = new int[2];
        public static int[] calCNoL4 = new int[2];

        /// <summary>
        /// Set once the instrument signal has been opened by CheckEnvironment or the menu item, so
        /// later starts skip reopening it. A successful calibration or closing the signal clears
        /// it, so the next start opens the signal again with the current power values.
        /// </summary>
        public static bool isGPSSignalOpen = false;

        /// <summary>
        /// Start button or all
        /// </summary>
        private System.Windows.Forms.Button startAllButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox jigGroup1;
        /// <summary>
        /// The designer sets Maximum to 300. The DA-stage callbacks fill 0 to 100 and the
        /// flash-download callbacks fill 100 to 300, so one bar covers both stages.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ComboBox baudCombo1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox portCombo1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button startButton1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox daFilePathText;
        private System.Windows.Forms.TextBox romFilePathText;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Shows the download outcome: the elapsed time in blue or the error text in red. The test
        /// outcome goes to the separate testResultMessageLabel1.
        /// </summary>
        private System.Windows.Forms.Label resultMessageLabel1;
        private System.Windows.Forms.GroupBox jigGroup2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button startButton2;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.ComboBox baudCombo2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox portCombo2;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Show sent/total byte counts for the ROM and DA stages, written by channel 1's progress
        /// callbacks and cleared by CreateNewDownloadThread.
        /// </summary>
        private System.Windows.Forms.Label romProcessLabel1;
        private System.Windows.Forms.Label daProcessLabel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Filled by channel 1's BeforeProcessFunc with flash and external SRAM sizes. Cleared when
        /// channel 1 or Start All starts; channels 2 to 4 never write it.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel flashPropStatusLabel;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem 关于ToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel nowTimerStatusLabel;
        /// <summary>
        /// Enabled in the designer at 1000 ms; refreshes the clock and the Start All button's
        /// enabled state.
        /// </summary>
        private System.Windows.Forms.Timer statusTimer;
        private System.Windows.Forms.ComboBox baudCombo4;
        private System.Windows.Forms.ComboBox portCombo4;
        private System.Windows.Forms.ComboBox baudCombo3;
        private System.Windows.Forms.ComboBox portCombo3;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem 启动选项ToolStripMenuItem;
        private System.Windows.Forms.GroupBox jigGroup4;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button startButton4;
        private System.Windows.Forms.ProgressBar progressBar4;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox jigGroup3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button startButton3;
        private System.Windows.Forms.ProgressBar progressBar3;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label romProcessLabel2;
        private System.Windows.Forms.Label daProcessLabel2;
        private System.Windows.Forms.Label resultMessageLabel4;
        private System.Windows.Forms.Label resultMessageLabel3;
        private System.Windows.Forms.Label resultMessageLabel2;
        private System.Windows.Forms.Label romProcessLabel4;
        private System.Windows.Forms.Label daProcessLabel4;
        private System.Windows.Forms.Label romProcessLabel3;
        private System.Windows.Forms.Label daProcessLabel3;
        /// <summary>
        /// Enabled in the designer at 30000 ms; each tick calls GarbageCollection.ClearMemory.
        /// </summary>
        private System.Windows.Forms.Timer gcTimer;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripMenuItem 下载ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pLC配置ToolStripMenuItem;
        /// <summary>
        /// Read-only per-channel logs. DisplayMessage appends coloured lines to them, and their
        /// TextChanged handlers keep them scrolled to the end.
        /// </summary>
        private System.Windows.Forms.RichTextBox jig1Text;
        private System.Windows.Forms.RichTextBox jig4Text;
        private System.Windows.Forms.RichTextBox jig3Text;
        private System.Windows.Forms.RichTextBox jig2Text;
        /// <summary>
        /// Passed by ref into the PLCProtocol constructor in LoadPLCPara, so the PLC link can write
        /// its state here. Starting channel 1 or Start All clears it.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel plcStatusLabel;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.CheckBox loopExecutionCheckBox;
        /// <summary>
        /// Large red prompts shared by all channels. tipBeforeLabel is written only while
        /// lockPLCBefore is held and tipAfterLabel only while lockPLCAfter is held, so at most one
        /// channel prompts in each at a time.
        /// </summary>
        private System.Windows.Forms.Label tipBeforeLabel;
        private System.Windows.Forms.Label tipAfterLabel;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton4;
        /// <summary>
        /// Menu item that flips enableCodeCompareSql. Its text names the action the next click will
        /// take.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem enableCodeCompareSqlButton;
        private System.Windows.Forms.ToolStripMenuItem 功能选项ToolStripMenuItem;
        private System.Windows.Forms.Label testResultMessageLabel1;
        private System.Windows.Forms.Label testResultMessageLabel4;
        private System.Windows.Forms.Label testResultMessageLabel3;
        private System.Windows.Forms.Label testResultMessageLabel2;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton5;
        private System.Windows.Forms.ToolStripMenuItem 工单信息ToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// PLC link. It is null until LoadPLCPara succeeds, null again after LoadPLCPara in Manual
        /// mode, and cleared before each restart. PLCBeforeTest, PLCAfterTest and PLCRestartModule
        /// all return false while it is null.
        /// </summary>
        private PLCProtocol plcProtocol;
        /// <summary>
        /// Path of Paras.config beside the executable. Every GetAppConfig and UpdateAppConfig call
        /// in this form uses it, so MainForm_Load assigns it before any config read.
        /// </summary>
        public string parasConfigFilePath = string.Empty;
        private string plcPort = string.Empty;
        /// <summary>
        /// PLC channel numbers filled by LoadPLCPara. The PLC step methods do not use these fields;
        /// they read the JigNChannel key from config again on each call.
        /// </summary>
        private int jig1Channel = 0;
        private int jig2Channel = 0;
        private int jig3Channel = 0;
        private int jig4Channel = 0;

        /// <summary>
        /// Starts as SemiAuto here, but MainForm_Load sets Manual and only LoadPLCPara reads
        /// another mode from config. Any mode except Manual requires an MO number in
        /// CheckEnvironment. Only SemiAuto runs the PLC handshakes and database updates in
        /// DownloadFWThread.
        /// </summary>
        private MyEnum.PLCMode plcMode = MyEnum.PLCMode.SemiAuto;

        /// <summary>
        /// Number of active channels, read from StartOption. 1, 2 or 3 enable that many channels,
        /// and any other value enables all four. It decides which channels Start All starts and
        /// stops and which buttons statusTimer_Tick checks.
        /// </summary>
        private int optionID = 0;
        /// <summary>
        /// 1 downloads only, 2 tests only, 3 downloads and then tests if the download passed.
        /// MainForm_Load forces it to 1, and the function-options handler puts it back to 1 in
        /// Manual PLC mode.
        /// </summary>
        private int testOptionID = 0;

        /// <summary>
        /// Serialises MTKHelper setup in DownloadFWFunc across the channel threads. The download
        /// itself runs after the lock is released.
        /// </summary>
        private object lockThis = new object();
        /// <summary>
        /// These let one channel at a time go through the PLC load-and-scan steps and, separately,
        /// the open-and-remove steps. Both sets of steps poll the PLC until the operator acts and
        /// write a shared tip label.
        /// </summary>
        private object lockPLCBefore = new object();
        private object lockPLCAfter = new object();

        /// <summary>
        /// Six satellite IDs filled through ref by GPSInstrument.OpenGPS. TestFunc matches indices
        /// 0 to 2 against the H windows and 3 to 5 against the L windows.
        /// </summary>
        private int[] satelliteSCIDs = new int[6];
        /// <summary>
        /// Wave file path from the WaveFilePath key, passed to GPSInstrument.OpenGPS whenever the
        /// signal is opened.
        /// </summary>
        private string waveFilePath = string.Empty;

        /// <summary>
        /// Channel N's flag is the one passed to GPSDownload for jigID N. The Stop and Stop All
        /// handlers set it to bootStop.
        /// </summary>
        private volatile int stopFlag1 = 0;
        private volatile int stopFlag2 = 0;
        private volatile int stopFlag3 = 0;
        private volatile int stopFlag4 = 0;

        /// <summary>
        /// Last thread started for each channel by CreateNewDownloadThread. The per-channel Stop
        /// handlers test IsAlive on it and abort it.
        /// </summary>
        private System.Threading.Thread th1;
        private System.Threading.Thread th2;
        private System.Threading.Thread th3;
        private System.Threading.Thread th4;

        /// <summary>
        /// When true, CheckCodeInfo takes sn from the scan and checks it against the tracking
        /// database. In SemiAuto, the worker also writes download and test results back to that
        /// database. Toggled from the admin menu.
        /// </summary>
        private bool enableCodeCompareSql = true;
        /// <summary>
        /// True after a channel stops because of an error or its Stop button, so the TextChanged
        /// handler does not restart it in loop mode. DownloadFWThread clears it at the start of
        /// each run.
        /// </summary>
        private volatile bool isStopLoop1 = false;
        private volatile bool isStopLoop2 = false;
        private volatile bool isStopLoop3 = false;
        private volatile bool isStopLoop4 = false;
        /// <summary>
        /// Command sent to the barcode scanner, and the footer CheckCodeInfo strips from the reply.
        /// MainForm_Load turns literal \r and \n in the configured footer into real CR and LF
        /// characters.
        /// </summary>
        private string scanTriggerCmd = string.Empty;
        private string scanCmdFooter = string.Empty;

        //工单相关
        private string moNumber = string.Empty;
        /// <summary>
        /// Work-order details copied from LoadMOForm. moNumber is compared with the module's work
        /// order and written to the database. kernelVersion is what CheckKernelVersion compares the
        /// module against.
        /// </summary>
        private string series = string.Empty;
        private string type = string.Empty;
        private string status = string.Empty;
        private string pn = string.Empty;
        private string oc = string.Empty;
        private string dlVersion = string.Empty;
        private string kernelVersion = string.Empty;
        private int testStationQuantity = 0;

        /// <summary>
        /// Status written to the tracking database after a passed test. A failed test writes GPS_DL
        /// with a false result instead.
        /// </summary>
        private MyEnum.GPSStatus gpsStatus = MyEnum.GPSStatus.GPS_FIX_CNO;

        /// <summary>
        /// jig1 pass stat
        /// </summary>
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        /// <summary>
        /// Channel 1 download statistics, updated by CountDLTotal, CountDLFail and CountDLRate. The
        /// designer hides their group box.
        /// </summary>
        private System.Windows.Forms.Label dlPassRateLabel1;
        private System.Windows.Forms.Label dlFailLabel1;
        private System.Windows.Forms.Label dlTotalLabel1;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// test pass stat
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Channel 1 test statistics, updated by CountTestTotal, CountTestFail and CountTestRate.
        /// Their group box is also hidden in the designer.
        /// </summary>
        private System.Windows.Forms.Label testPassRateLabel1;
        private System.Windows.Forms.Label testFailLabel1;
        private System.Windows.Forms.Label testTotalLabel1;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;

        /// <summary>
        /// jig4 pass stat
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Label testPassRateLabel4;
        private System.Windows.Forms.Label testFailLabel4;
        private System.Windows.Forms.Label testTotalLabel4;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Label dlPassRateLabel4;
        private System.Windows.Forms.Label dlFailLabel4;
        private System.Windows.Forms.Label dlTotalLabel4;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label58;

        /// <summary>
        /// jig3 pass stat
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label testPassRateLabel3;
        private System.Windows.Forms.Label testFailLabel3;
        private System.Windows.Forms.Label testTotalLabel3;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label dlPassRateLabel3;
        private System.Windows.Forms.Label dlFailLabel3;
        private System.Windows.Forms.Label dlTotalLabel3;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label46;

        /// <summary>
        /// jig2 pass stat
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label testPassRateLabel2;
        private System.Windows.Forms.Label testFailLabel2;
        private System.Windows.Forms.Label testTotalLabel2;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label dlPassRateLabel2;
        private System.Windows.Forms.Label dlFailLabel2;
        private System.Windows.Forms.Label dlTotalLabel2;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;

        /// <summary>
        /// Codes returned by CheckCodeInfo. PLCBeforeTest prints the member name for the code, so
        /// renaming a member changes the operator's message.
        /// </summary>
        private enum CheckCodeErrorInfo
        {
            条码检查完成 = 0,
            扫码失败 = 1,
            扫码枪设置有误 = 2,
            模块位置放置不正确 = 3,
            数据库查询工单号失败 = 4,
            模块所属工单与提供的工单不一致 = 5,
            模块无需测试该站位 = 6,
            模块不允许测试该站位 = 7
        }

        /// <summary>
        /// Per-channel download and test counters. They are only changed inside Invoke on the UI
        /// thread, so the four workers never update them at the same moment. They start at zero on
        /// each launch.
        /// </summary>
        private int dlTotalCount1 = 0;
        private int dlFailCount1 = 0;
        private int testTotalCount1 = 0;
        private int testFailCount1 = 0;
        private int dlTotalCount2 = 0;
        private int dlFailCount2 = 0;
        private int testTotalCount2 = 0;
        private int testFailCount2 = 0;
        private int dlTotalCount3 = 0;
        private int dlFailCount3 = 0;
        private int testTotalCount3 = 0;
        private int testFailCount3 = 0;
        private int dlTotalCount4 = 0;
        private int dlFailCount4 = 0;
        private int testTotalCount4 = 0;
        private int testFailCount4 = 0;

        /// <summary>
        /// Everything a worker needs. It is boxed into Thread.Start's object argument and unboxed
        /// at the top of DownloadFWThread.
        /// </summary>
        public struct DownloadFuncPara
        {
            /// <summary>
            /// COM number only, e.g. 30 for COM30, as returned by FilterPortNum.
            /// </summary>
            public int portNum;
            public DelegateStruct ds;
            /// <summary>
            /// Rate enum made by ConvertBaudrate from the baud combo's index.
            /// </summary>
            public UART_BAUDRATE baud;
            public int jigID;
        }

        /// <summary>
        /// struct need to record delegate
        /// </summary>
        public struct DelegateStruct
        {
            /// <summary>
            /// Filled by SetDelegateStruct with the channel's own callbacks, so progress from each
            /// download reaches that channel's widgets.
            /// </summary>
            public MTKHelper.CALLBACK_BROM_WRITE_BUF_INIT bromWriteBufInitDelegate;
            public MTKHelper.CALLBACK_BROM_WRITE_BUF bromWriteBufDelegate;
            public MTKHelper.CALLBACK_BEFORE_PROCESS beforeProcessDelegate;
            public MTKHelper.CALLBACK_SET_HIGHSPEED_BAUDRATE setHighSpeedDelegate;
            public MTKHelper.CALLBACK_IN_BROM_STAGE inBromStageDelegate;
            public MTKHelper.CALLBACK_FLASH_DOWNLOAD_INIT flashDownloadInitDelegate;
            public MTKHelper.CALLBACK_FLASH_DOWNLOAD flashDownloadDelegate;
            public MTKHelper.CALLBACK_FLASH_FORMAT_INIT flashFormatInitDelegate;
            public MTKHelper.CALLBACK_FLASH_FORMAT flashFormatDelegate;
        }

        private System.Windows.Forms.ToolStripMenuItem 开启GPS仪器信号输出ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 关闭GPS仪器信号输出ToolStripMenuItem;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label typeLabel;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox kernelVersionText;
        /// <summary>
        /// Maximum is 65000 in the designer, the same value as TestFunc's timeout in milliseconds,
        /// so elapsed time can be written to the bar directly.
        /// </summary>
        private System.Windows.Forms.ProgressBar testProgressBar4;
        private System.Windows.Forms.ProgressBar testProgressBar3;
        private System.Windows.Forms.ProgressBar testProgressBar2;
        private System.Windows.Forms.ProgressBar testProgressBar1;
        private System.Windows.Forms.Label moLabel;
        private System.Windows.Forms.Label ocLabel;
        private System.Windows.Forms.Label ocLabel1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton6;
        private System.Windows.Forms.ToolStripMenuItem 校准夹具1主通道ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 校准夹具2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 校准夹具3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 校准夹具4ToolStripMenuItem;

        /// <summary>
        /// InitializeComponent must run first because it creates the combos. Index 1 is 460800 in
        /// the designer's list, so every channel starts at that rate.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            baudCombo1.SelectedIndex = 1;
            baudCombo2.SelectedIndex = 1;
            baudCombo3.SelectedIndex = 1;
            baudCombo4.SelectedIndex = 1;
        }

        /// <summary>
        /// Filter some message
        /// </summary>
        /// <param name="m">Windows.Forms.Message</param>
        /// <returns>true-need to drop,false-no</returns>
        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            // Disable the mouse wheel.
            if (m.Msg == 0x20A)
            {
                // 0x20A is WM_MOUSEWHEEL. The filter is registered for the whole application in
                // MainForm_Load, so wheel messages are dropped before any control, including the
                // port and baud combos, can react to them.
                return true;
            }
            return false;
        }

        #region Init
        /// <summary>
        /// Form load
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // The title comes from AboutForm.version. The filter registration below makes
            // PreFilterMessage see every message in this application's loop.
            this.Text = AboutForm.version;
            Application.AddMessageFilter(this);

            parasConfigFilePath = System.IO.Path.Combine(Application.StartupPath, "Paras.config");

            // Convert.ToInt32 of a null string gives 0, which LoadStartOption treats as all four
            // channels. A non-numeric value throws out of the Load handler.
            this.optionID = Convert.ToInt32(CommonFunction.GetAppConfig("StartOption", parasConfigFilePath));

            serverIP = CommonFunction.GetAppConfig("ServerIP", parasConfigFilePath);
            this.testOptionID = Convert.ToInt32(CommonFunction.GetAppConfig("TestOption", parasConfigFilePath));
            testInstrument = Convert.ToInt32(CommonFunction.GetAppConfig("GPSInstrument", parasConfigFilePath));
            scanTriggerCmd = CommonFunction.GetAppConfig("TriggerCmd", parasConfigFilePath);
            // Lets the config store the scanner footer as visible text. For example, the stored
            // characters \r\n become a real CR LF pair before CheckCodeInfo strips it.
            scanCmdFooter = CommonFunction.GetAppConfig("CmdFooter", parasConfigFilePath).Replace("\\r", "\r").Replace("\\n", "\n");
            waveFilePath = CommonFunction.GetAppConfig("WaveFilePath", parasConfigFilePath);

            int gpibNum = Convert.ToInt32(CommonFunction.GetAppConfig("GPIBNumber", parasConfigFilePath));
            int gpibAddr = Convert.ToInt32(CommonFunction.GetAppConfig("GPIBAddress", parasConfigFilePath));

            //测试工位屏蔽PLC设置
            testOptionID = 1;

            // Both overrides come after the config reads, so the TestOption and any PLC setting
            // have no effect at start-up. Only the menu handlers change them later.
            plcMode = MyEnum.PLCMode.Manual;

            // LoadSerialPort needs parasConfigFilePath for the saved port names, and
            // LoadStartOption needs optionID as read above.
            LoadSerialPort();
            LoadStartOption(this.optionID);
            LoadFile();
        }

        /// <summary>
        /// Load the PLC parameters and configure
        /// </summary>
        /// <returns>true-PLC normal,otherwise-abnormal</returns>
        private bool LoadPLCPara()
        {
            // Reads the PLC port, the four channel numbers and the mode, then opens the link and
            // puts the PLC into the mode's state. Called from the PLC config handler, which exits
            // the process when this returns false.
            plcPort = CommonFunction.GetAppConfig("PLCPort", parasConfigFilePath);
            jig1Channel = Convert.ToInt32(CommonFunction.GetAppConfig("Jig1Channel", parasConfigFilePath));
            jig2Channel = Convert.ToInt32(CommonFunction.GetAppConfig("Jig2Channel", parasConfigFilePath));
            jig3Channel = Convert.ToInt32(CommonFunction.GetAppConfig("Jig3Channel", parasConfigFilePath));
            jig4Channel = Convert.ToInt32(CommonFunction.GetAppConfig("Jig4Channel", parasConfigFilePath));
            plcMode = (MyEnum.PLCMode)Enum.Parse(typeof(MyEnum.PLCMode), CommonFunction.GetAppConfig("PLCMode", parasConfigFilePath));
            //open plc port
            plcProtocol = new PLCProtocol(plcPort, ref plcStatusLabel);
            // Only non-Manual modes show a message when the port fails to open. Either way false
            // is returned, and the caller then ends the process.
            if (!plcProtocol.OpenPort())
            {
                if (!plcMode.Equals(MyEnum.PLCMode.Manual))
                {
                    MessageBox.Show(string.Format("打开PLC口{0}失败！", plcPort), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            // SemiAuto and Robot both switch the code reader on after setting the PLC mode. Any
            // failed step shows a message and returns false with the link left open.
            if (plcMode.Equals(MyEnum.PLCMode.SemiAuto))
            {
                if (!plcProtocol.SetSemiAutomaticMode())
                {
                    MessageBox.Show("PLC设置半自动工作模式失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (!plcProtocol.OpenScannerMode())
                {
                    MessageBox.Show("PLC设置开启读码器模式失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else if (plcMode.Equals(MyEnum.PLCMode.Robot))
            {
                if (!plcProtocol.SetRobotMode())
                {
                    MessageBox.Show("PLC设置机器人工作模式失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (!plcProtocol.OpenScannerMode())
                {
                    MessageBox.Show("PLC设置开启读码器模式失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else if (plcMode.Equals(MyEnum.PLCMode.Manual))
            {
                // Manual sends the same semi-automatic command as SemiAuto, switches the reader
                // off and then drops the link. plcProtocol is left null, so no PLC step runs
                // afterwards.
                if (!plcProtocol.SetSemiAutomaticMode())
                {
                    MessageBox.Show("PLC设置手动工作模式失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (!plcProtocol.CloseScannerMode())
                {
                    MessageBox.Show("PLC设置关闭读码器模式失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                plcProtocol.Dispose();
                plcProtocol = null;
            }
            return true;
        }

        /// <summary>
        /// Set serial port baudrate and enable 
        /// </summary>
        /// <param name="optionID">start option</param>
        private void LoadStartOption(int optionID)
        {
            // Channel 1's group is never disabled. For example, optionID 2 enables groups 1 and 2
            // only, while 0 or 4 enable all four.
            if (1 == optionID)
            {
                jigGroup2.Enabled = false;
                jigGroup3.Enabled = false;
                jigGroup4.Enabled = false;
            }
            else if (2 == optionID)
            {
                jigGroup2.Enabled = true;
                jigGroup3.Enabled = false;
                jigGroup4.Enabled = false;
            }
            else if (3 == optionID)
            {
                jigGroup2.Enabled = true;
                jigGroup3.Enabled = true;
                jigGroup4.Enabled = false;
            }
            else
            {
                jigGroup2.Enabled = true;
                jigGroup3.Enabled = true;
                jigGroup4.Enabled = true;
            }
        }

        /// <summary>
        /// Load file to configure
        /// </summary>
        private void LoadFile()
        {
            // Both boxes are read-only. Their double-click handlers write new paths to DAFile and
            // ROMFile and restart, and this method reads those keys back.
            daFilePathText.Text = CommonFunction.GetAppConfig("DAFile", parasConfigFilePath);
            romFilePathText.Text = CommonFunction.GetAppConfig("ROMFile", parasConfigFilePath);
        }

        #endregion Init

        /// <summary>
        /// Control button:
        /// 1 instance -- start one channel
        /// 2 instances -- start all channels
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void startAllButton_Click(object sender, EventArgs e)
        {
            // Channel 1's button text stands for the whole set: startButtonStr means channel 1 is
            // idle, so this click starts channels.
            if (startButton1.Text.Equals(startButtonStr))
            {
                //check all environment
                if (!CheckEnvironment())
                {
                    // CheckEnvironment runs with jigID 0, so only the shared checks run. No
                    // per-channel CNo calibration is checked on this path.
                    return;
                }
                //clear status info
                flashPropStatusLabel.Text = string.Empty;
                // Start All clears the status labels once for all channels before any thread
                // starts.
                plcStatusLabel.Text = string.Empty;
                //clear UI info
                if (1 == this.optionID)
                {
                    // Each channel's log is cleared just before its thread is created, so earlier
                    // lines from that channel are gone.
                    jig1Text.Text = string.Empty;
                    CreateNewDownloadThread(ref resultMessageLabel1, ref daProcessLabel1, ref romProcessLabel1
                        , ref portCombo1, ref baudCombo1, 1, ref testResultMessageLabel1);
                }
                else if (2 == this.optionID)
                {
                    jig1Text.Text = string.Empty;
                    jig2Text.Text = string.Empty;
                    CreateNewDownloadThread(ref resultMessageLabel1, ref daProcessLabel1, ref romProcessLabel1
                        , ref portCombo1, ref baudCombo1, 1, ref testResultMessageLabel1);
                    CreateNewDownloadThread(ref resultMessageLabel2, ref daProcessLabel2, ref romProcessLabel2
                        , ref portCombo2, ref baudCombo2, 2, ref testResultMessageLabel2);
                }
                else if (3 == this.optionID)
                {
                    jig1Text.Text = string.Empty;
                    jig2Text.Text = string.Empty;
                    jig3Text.Text = string.Empty;
                    CreateNewDownloadThread(ref resultMessageLabel1, ref daProcessLabel1, ref romProcessLabel1
                        , ref portCombo1, ref baudCombo1, 1, ref testResultMessageLabel1);
                    CreateNewDownloadThread(ref resultMessageLabel2, ref daProcessLabel2, ref romProcessLabel2
                        , ref portCombo2, ref baudCombo2, 2, ref testResultMessageLabel2);
                    CreateNewDownloadThread(ref resultMessageLabel3, ref daProcessLabel3, ref romProcessLabel3
                        , ref portCombo3, ref baudCombo3, 3, ref testResultMessageLabel3);
                }
                else
                {
                    jig1Text.Text = string.Empty;
                    jig2Text.Text = string.Empty;
                    jig3Text.Text = string.Empty;
                    jig4Text.Text = string.Empty;
                    CreateNewDownloadThread(ref resultMessageLabel1, ref daProcessLabel1, ref romProcessLabel1
                        , ref portCombo1, ref baudCombo1, 1, ref testResultMessageLabel1);
                    CreateNewDownloadThread(ref resultMessageLabel2, ref daProcessLabel2, ref romProcessLabel2
                        , ref portCombo2, ref baudCombo2, 2, ref testResultMessageLabel2);
                    CreateNewDownloadThread(ref resultMessageLabel3, ref daProcessLabel3, ref romProcessLabel3
                        , ref portCombo3, ref baudCombo3, 3, ref testResultMessageLabel3);
                    CreateNewDownloadThread(ref resultMessageLabel4, ref daProcessLabel4, ref romProcessLabel4
                        , ref portCombo4, ref baudCombo4, 4, ref testResultMessageLabel4);
                }
                // statusTimer_Tick turns it back on once every active channel's button reads
                // startButtonStr again.
                startAllButton.Enabled = false;
            }
            else //stop
            {
                // Only the flags are set here and no thread is aborted. A running GPSDownload can
                // see bootStop, and its thread then carries on with its remaining steps.
                if (1 == this.optionID)
                {
                    stopFlag1 = bootStop;
                }
                else if (2 == this.optionID)
                {
                    stopFlag1 = bootStop;
                    stopFlag2 = bootStop;
                }
                else if (3 == this.optionID)
                {
                    stopFlag1 = bootStop;
                    stopFlag2 = bootStop;
                    stopFlag3 = bootStop;
                }
                else
                {
                    stopFlag1 = bootStop;
                    stopFlag2 = bootStop;
                    stopFlag3 = bootStop;
                    stopFlag4 = bootStop;
                }
                startAllButton.Text = startAllButtonStr;
            }
        }

        /// <summary>
        /// FlashFunc
        /// </summary>
        /// <param name="daFilePath"></param>
        /// <param name="romFilePath"></param>
        /// <param name="portNum"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        private int DownloadFWFunc(string daFilePath, string romFilePath, int portNum, DelegateStruct ds, int jigID
            , UART_BAUDRATE baud = UART_BAUDRATE.UART_BAUD_460800)
        {
            // A new MTKHelper is made for each call and disposed when GPSDownload returns.
            using (MTKHelper mtkHelper = new MTKHelper())
            {
                MTKHelper.DA_REPORT_T daInfo = new MTKHelper.DA_REPORT_T();
                MTKHelper.COM_PORT_SETTING comPortSetting;
                MTKHelper.FLASHTOOL_ARG flashArg;
                MTKHelper.FLASHTOOL_DOWNLOAD_ARG downloadArg;
                bool lockTaken = false;
                try
                {
                    // Setup runs under lockThis, so channels load the DA, scatter and ROM one at a
                    // time. The 1000 ms pause is inside the lock too, which spaces channel starts
                    // at least a second apart.
                    Monitor.Enter(lockThis, ref lockTaken);
                    mtkHelper.DALoad(daFilePath);
                    // scat.txt is looked up in the current directory, not in
                    // Application.StartupPath where Paras.config is looked up.
                    mtkHelper.DLLoadScatter(System.IO.Path.Combine(Environment.CurrentDirectory, "scat.txt"));
                    mtkHelper.DLSetPacketLength(256);
                    mtkHelper.DLLoad(romFilePath);
                    comPortSetting = mtkHelper.SetComPara(portNum, baud);
                    // Every channel passes the channel-1 SetHighSpeedBaudrateFunc here. The
                    // channel's own ds.setHighSpeedDelegate is not used.
                    flashArg = mtkHelper.SetFlashArg(BBCHIP_TYPE.MT3301, ds.bromWriteBufInitDelegate, ds.bromWriteBufDelegate, ds.beforeProcessDelegate
                        , new MTKHelper.CALLBACK_SET_HIGHSPEED_BAUDRATE(this.SetHighSpeedBaudrateFunc), ds.inBromStageDelegate);
                    downloadArg = mtkHelper.SetDownloadArg(ds.flashDownloadInitDelegate, ds.flashDownloadDelegate, ds.flashFormatInitDelegate, ds.flashFormatDelegate);
                    Thread.Sleep(1000);
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(lockThis);
                }
                // -1 is returned unchanged when jigID is not 1 to 4. GPSDownload runs outside the
                // lock, so downloads on different channels overlap.
                int returnCode = -1;
                if (1 == jigID)
                {
                    returnCode = mtkHelper.GPSDownload(ref comPortSetting, ref flashArg, ref downloadArg, ref stopFlag1, ref daInfo);
                }
                else if (2 == jigID)
                {
                    returnCode = mtkHelper.GPSDownload(ref comPortSetting, ref flashArg, ref downloadArg, ref stopFlag2, ref daInfo);
                }
                else if (3 == jigID)
                {
                    returnCode = mtkHelper.GPSDownload(ref comPortSetting, ref flashArg, ref downloadArg, ref stopFlag3, ref daInfo);
                }
                else if (4 == jigID)
                {
                    returnCode = mtkHelper.GPSDownload(ref comPortSetting, ref flashArg, ref downloadArg, ref stopFlag4, ref daInfo);
                }
                return returnCode;
            }
        }

        /// <summary>
        /// Download fw thread
        /// </summary>
        /// <param name="para">DownloadFuncPara</param>
        private void DownloadFWThread(object para)
        {
            // Runs one full cycle for a channel: optional PLC load and barcode check, download,
            // optional test, optional PLC unload, then StopToStart. The early return paths call
            // StopToStart themselves with isStopLoop true.
            DownloadFuncPara downloadParas = (DownloadFuncPara)para;
            int portNum = downloadParas.portNum;
            DelegateStruct ds = downloadParas.ds;
            UART_BAUDRATE baud = downloadParas.baud;
            int jigID = downloadParas.jigID;
            string daFilePath = string.Empty;
            string romFilePath = string.Empty;

            bool isPassPre = false;

            //Get main UI value
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                => 
                {
                    // The text boxes belong to the UI thread, so the paths are read through a
                    // synchronous Invoke before any work starts.
                    daFilePath = daFilePathText.Text;
                    romFilePath = romFilePathText.Text;
                }
                )
            );

            System.DateTime startTime = new System.DateTime();
            string sn = string.Empty;
            
            //Update status
            this.Invoke(new System.Windows.Forms.MethodInvoker(() => 
                {
                    // Setting the button to stopButtonStr marks the channel as running. The
                    // TextChanged loop handler ignores this text because it is not startButtonStr,
                    // and the loop and stop flags are reset for the new run.
                    if (1 == jigID)
                    {
                        startButton1.Text = stopButtonStr;
                        isStopLoop1 = false;
                        stopFlag1 = 0;
                    }
                    else if (2 == jigID)
                    {
                        startButton2.Text = stopButtonStr;
                        isStopLoop2 = false;
                        stopFlag2 = 0;
                    }
                    else if (3 == jigID)
                    {
                        startButton3.Text = stopButtonStr;
                        isStopLoop3 = false;
                        stopFlag3 = 0;
                    }
                    else if (4 == jigID)
                    {
                        startButton4.Text = stopButtonStr;
                        isStopLoop4 = false;
                        stopFlag4 = 0;
                    }
                }
                )
            );

            //lock the pre testing
            if (plcMode.Equals(MyEnum.PLCMode.SemiAuto))
            {
                // Only SemiAuto drives the fixture before downloading. In other modes sn stays
                // empty for the record and database calls below.
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(lockPLCBefore, ref lockTaken);
                    //PLC before testing
                    if (!PLCBeforeTest(jigID, ref sn))
                    {
                        // A failed PLC step stops the channel with isStopLoop true, so loop mode
                        // does not restart it. The return is inside try, so finally still releases
                        // lockPLCBefore.
                        StopToStart(jigID, true);
                        return;
                    }
                }
                finally
                {
                    if (lockTaken) Monitor.Exit(lockPLCBefore);
                }
            }

            //Downloading
            if (1 == testOptionID || 3 == testOptionID)
            {
                startTime = System.DateTime.Now;
                DisplayMessage(jigID, "Downloading...", Color.Black);
                // The total is counted before the download starts, so CountDLRate always divides
                // by at least 1.
                CountDLTotal(jigID);
                int returnCode = DownloadFWFunc(daFilePath, romFilePath, portNum, ds, jigID, baud);
                //Download successfully
                if (MTKHelper.FT_RET(returnCode) == MTKHelper.GetFTReturnCode(FTReturnCode.FT_OK))
                {
                    // Elapsed time is rounded to one decimal; a 42.37 s download shows Download
                    // complete!(42.4s).
                    this.Invoke(new System.Windows.Forms.MethodInvoker(()
                        => 
                        {
                            System.TimeSpan span = System.DateTime.Now.Subtract(startTime).Duration();
                            if (1 == jigID)
                            {
                                resultMessageLabel1.ForeColor = Color.Blue;
                                resultMessageLabel1.Text = string.Format("Download complete!({0}s)", Math.Round(span.TotalSeconds, 1));
                            }
                            else if (2 == jigID)
                            {
                                resultMessageLabel2.ForeColor = Color.Blue;
                                resultMessageLabel2.Text = string.Format("Download complete!({0}s)", Math.Round(span.TotalSeconds, 1));
                            }
                            else if (3 == jigID)
                            {
                                resultMessageLabel3.ForeColor = Color.Blue;
                                resultMessageLabel3.Text = string.Format("Download complete!({0}s)", Math.Round(span.TotalSeconds, 1));
                            }
                            else if (4 == jigID)
                            {
                                resultMessageLabel4.ForeColor = Color.Blue;
                                resultMessageLabel4.Text = string.Format("Download complete!({0}s)", Math.Round(span.TotalSeconds, 1));
                            }
                        }
                        )
                    );
                    DisplayMessage(jigID, "Download successfully！", Color.Black);
                    // The local SQLite record is updated even when sn is empty.
                    SqliteDLTestRecordTableHelper.UpdateDLRecord(true, sn);
                    
                    // enableCodeCompareSql
                    if (enableCodeCompareSql && plcMode.Equals(MyEnum.PLCMode.SemiAuto))
                    {
                        // In SemiAuto with the database check on, a failed database update sets
                        // isPassPre false, so option 3 does not go on to test the module.
                        if (SqlTRACKGPSHelper.UpdateDownload(moNumber, sn, true))
                        {
                            DisplayMessage(jigID, "数据库更新(下载)成功！", Color.Black);
                            isPassPre = true;
                        }
                        else
                        {
                            DisplayMessage(jigID, "数据库更新(下载)失败！", Color.Red);
                            isPassPre = false;
                        }
                    }
                    else
                    {
                        isPassPre = true;
                    }
                }
                //Downloading failed
                else
                {

                    // The failure is counted before the text is built, so the Fail label and the
                    // rate below already include it.
                    CountDLFail(jigID);
                    string errorMessage = "FAIL!! ";
                    // A null or empty text from GetReturnCodeMessage is replaced by the raw
                    // number, e.g. FAIL!! Unknown error 5.
                    string errStr = MTKHelper.GetReturnCodeMessage(returnCode);
                    if (null == errStr || errStr.Equals(string.Empty))
                    {
                        errStr = "Unknown error " + returnCode.ToString();
                    }
                    errorMessage += errStr;
                    this.Invoke(new System.Windows.Forms.MethodInvoker(()
                        =>
                        {
                            if (1 == jigID)
                            {
                                resultMessageLabel1.ForeColor = Color.Red;
                                resultMessageLabel1.Text = errorMessage;
                            }
                            else if (2 == jigID)
                            {
                                resultMessageLabel2.ForeColor = Color.Red;
                                resultMessageLabel2.Text = errorMessage;
                            }
                            else if (3 == jigID)
                            {
                                resultMessageLabel3.ForeColor = Color.Red;
                                resultMessageLabel3.Text = errorMessage;
                            }
                            else if (4 == jigID)
                            {
                                resultMessageLabel4.ForeColor = Color.Red;
                                resultMessageLabel4.Text = errorMessage;
                            }
                        }
                        )
                    );
                    DisplayMessage(jigID, "Downloaded failure！", Color.Red);
                    SqliteDLTestRecordTableHelper.UpdateDLRecord(false, sn);
                    
                    if (enableCodeCompareSql && plcMode.Equals(MyEnum.PLCMode.SemiAuto))
                    {
                        SqlTRACKGPSHelper.UpdateDownload(moNumber, sn, false);
                    }
                    // A failed download always blocks the option 3 test.
                    isPassPre = false;
                }

                // Runs after both outcomes, so the rate reflects this attempt.
                CountDLRate(jigID);
            }
            
            //Test start
            bool lockTaken2 = false;
            // Option 2 always tests. Option 3 tests only after a passed download. Option 1 skips
            // this block.
            if (2 == testOptionID || (3 == testOptionID && isPassPre))
            {
                bool isPassRestart = true;

                if (3 == testOptionID && isPassPre)
                {
                    // Option 3 restarts the module through the PLC first. That needs plcProtocol,
                    // so without a PLC link the test is skipped.
                    isPassRestart = PLCRestartModule(jigID);
                }

                if (isPassRestart)
                {
                    startTime = System.DateTime.Now;
                    DisplayMessage(jigID, "开始测试...", Color.Black);
                    CountTestTotal(jigID);
                    // TestFunc returns 0 on a pass or a negative code, which the failure text
                    // shows as is; for example, a timeout shows 测试失败!! -4.
                    int testResult = TestFunc(portNum, jigID, sn);
                    if (0 == testResult)
                    {
                        this.Invoke(new System.Windows.Forms.MethodInvoker(()
                            => 
                            {
                                System.TimeSpan span = System.DateTime.Now.Subtract(startTime).Duration();
                                if (1 == jigID)
                                {
                                    this.testResultMessageLabel1.ForeColor = Color.Blue;
                                    this.testResultMessageLabel1.Text = string.Format("测试完成!({0}s)", Math.Round(span.TotalSeconds, 1));
                                }
                                else if (2 == jigID)
                                {
                                    this.testResultMessageLabel2.ForeColor = Color.Blue;
                                    this.testResultMessageLabel2.Text = string.Format("测试完成!({0}s)", Math.Round(span.TotalSeconds, 1));
                                }
                                else if (3 == jigID)
                                {
                                    this.testResultMessageLabel3.ForeColor = Color.Blue;
                                    this.testResultMessageLabel3.Text = string.Format("测试完成!({0}s)", Math.Round(span.TotalSeconds, 1));
                                }
                                else if (4 == jigID)
                                {
                                    this.testResultMessageLabel4.ForeColor = Color.Blue;
                                    this.testResultMessageLabel4.Text = string.Format("测试完成!({0}s)", Math.Round(span.TotalSeconds, 1));
                                }
                            }
                            )
                        );
                        DisplayMessage(jigID, "测试完成！", Color.Black);

                        // enableCodeCompareSql
                        if (enableCodeCompareSql && plcMode.Equals(MyEnum.PLCMode.SemiAuto))
                        {
                            // The pass is written with the gpsStatus field's status, and the
                            // result of the write is only logged.
                            if (SqlTRACKGPSHelper.UpdateFIXCNO(moNumber, sn, gpsStatus, true))
                            {
                                DisplayMessage(jigID, string.Format("数据库更新({0})成功！", gpsStatus.ToString()), Color.Black);
                            }
                            else
                            {
                                DisplayMessage(jigID, string.Format("数据库更新({0})失败！", gpsStatus.ToString()), Color.Red);
                            }
                        }
                    }
                    else
                    {
                        
                        CountTestFail(jigID);
                        string errorMessage = "测试失败!! ";
                        errorMessage += testResult.ToString();
                        this.Invoke(new System.Windows.Forms.MethodInvoker(()
                            =>
                            {
                                if (1 == jigID)
                                {
                                    this.testResultMessageLabel1.ForeColor = Color.Red;
                                    this.testResultMessageLabel1.Text = errorMessage;
                                }
                                else if (2 == jigID)
                                {
                                    this.testResultMessageLabel2.ForeColor = Color.Red;
                                    this.testResultMessageLabel2.Text = errorMessage;
                                }
                                else if (3 == jigID)
                                {
                                    this.testResultMessageLabel3.ForeColor = Color.Red;
                                    this.testResultMessageLabel3.Text = errorMessage;
                                }
                                else if (4 == jigID)
                                {
                                    this.testResultMessageLabel4.ForeColor = Color.Red;
                                    this.testResultMessageLabel4.Text = errorMessage;
                                }
                            }
                            )
                        );
                        DisplayMessage(jigID, "测试失败！", Color.Red);

                        if (enableCodeCompareSql && plcMode.Equals(MyEnum.PLCMode.SemiAuto))
                        {
                            // A failed test is recorded against GPS_DL with a false result.
                            SqlTRACKGPSHelper.UpdateFIXCNO(moNumber, sn, MyEnum.GPSStatus.GPS_DL, false);
                        }
                    }
                    // The test total was counted before TestFunc, so the rate always divides by at
                    // least 1.
                    CountTestRate(jigID);
                }
            }

            //lock the after testing
            if (plcMode.Equals(MyEnum.PLCMode.SemiAuto))
            {
                // lockTaken2 is declared outside the try, so the finally can see whether
                // Monitor.Enter succeeded.
                try
                {
                    Monitor.Enter(lockPLCAfter, ref lockTaken2);
                    //PLC after testing
                    if (!PLCAfterTest(jigID))
                    {
                        // A failed unload stops the channel without a loop restart; finally still
                        // releases lockPLCAfter.
                        StopToStart(jigID, true);
                        return;
                    }
                }
                finally
                { if (lockTaken2) Monitor.Exit(lockPLCAfter); }
            }

            //auto restart
            StopToStart(jigID);
        }

        /// <summary>
        /// Stop and start again
        /// </summary>
        /// <param name="jigID">Test station ID</param>
        /// <param name="isStopLoop">isStopLoop</param>
        private void StopToStart(int jigID, bool isStopLoop=false)
        {
            // isStopLoop is written before the text, so the TextChanged handler fired by the text
            // change already sees it. False lets loop mode start the next run at once; true keeps
            // the channel idle.
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    if (1 == jigID)
                    {
                        this.isStopLoop1 = isStopLoop;
                        startButton1.Text = startButtonStr;
                    }
                    else if (2 == jigID)
                    {
                        this.isStopLoop2 = isStopLoop;
                        startButton2.Text = startButtonStr;
                    }
                    else if (3 == jigID)
                    {
                        this.isStopLoop3 = isStopLoop;
                        startButton3.Text = startButtonStr;
                    }
                    else if (4 == jigID)
                    {
                        this.isStopLoop4 = isStopLoop;
                        startButton4.Text = startButtonStr;
                    }
                }
                )
            );
        }

        /// <summary>
        /// Set callback delegate function for serial command transfering
        /// </summary>
        /// <param name="jigID">测试工位</param>
        /// <returns></returns>
        public DelegateStruct SetDelegateStruct(int jigID)
        {
            // Each channel gets its own callback set, so progress lands on its own bar and labels.
            // An ID outside 1 to 4 returns a struct whose delegates are all null.
            DelegateStruct ds = new DelegateStruct();
            switch (jigID)
            {
                case 1:
                    {
                        ds.bromWriteBufInitDelegate = new MTKHelper.CALLBACK_BROM_WRITE_BUF_INIT(BromWriteBufInitFunc);
                        ds.bromWriteBufDelegate = new MTKHelper.CALLBACK_BROM_WRITE_BUF(BromWriteBufFunc);
                        ds.beforeProcessDelegate = new MTKHelper.CALLBACK_BEFORE_PROCESS(BeforeProcessFunc);
                        // Stored for completeness. DownloadFWFunc passes channel 1's
                        // SetHighSpeedBaudrateFunc to every channel instead of this field.
                        ds.setHighSpeedDelegate = new MTKHelper.CALLBACK_SET_HIGHSPEED_BAUDRATE(SetHighSpeedBaudrateFunc);
                        ds.inBromStageDelegate = new MTKHelper.CALLBACK_IN_BROM_STAGE(InBromStageFunc);
                        ds.flashDownloadInitDelegate = new MTKHelper.CALLBACK_FLASH_DOWNLOAD_INIT(FlashDownloadInitFunc);
                        ds.flashDownloadDelegate = new MTKHelper.CALLBACK_FLASH_DOWNLOAD(FlashDownloadFunc);
                        ds.flashFormatInitDelegate = new MTKHelper.CALLBACK_FLASH_FORMAT_INIT(FlashFormatInitFunc);
                        ds.flashFormatDelegate = new MTKHelper.CALLBACK_FLASH_FORMAT(FlashFormatFunc);
                        break;
                    }
                case 2:
                    {
                        ds.bromWriteBufInitDelegate = new MTKHelper.CALLBACK_BROM_WRITE_BUF_INIT(BromWriteBufInitFunc2);
                        ds.bromWriteBufDelegate = new MTKHelper.CALLBACK_BROM_WRITE_BUF(BromWriteBufFunc2);
                        ds.beforeProcessDelegate = new MTKHelper.CALLBACK_BEFORE_PROCESS(BeforeProcessFunc2);
                        ds.setHighSpeedDelegate = new MTKHelper.CALLBACK_SET_HIGHSPEED_BAUDRATE(SetHighSpeedBaudrateFunc2);
                        ds.inBromStageDelegate = new MTKHelper.CALLBACK_IN_BROM_STAGE(InBromStageFunc2);
                        ds.flashDownloadInitDelegate = new MTKHelper.CALLBACK_FLASH_DOWNLOAD_INIT(FlashDownloadInitFunc2);
                        ds.flashDownloadDelegate = new MTKHelper.CALLBACK_FLASH_DOWNLOAD(FlashDownloadFunc2);
                        ds.flashFormatInitDelegate = new MTKHelper.CALLBACK_FLASH_FORMAT_INIT(FlashFormatInitFunc2);
                        ds.flashFormatDelegate = new MTKHelper.CALLBACK_FLASH_FORMAT(FlashFormatFunc2);
                        break;
                    }
                case 3:
                    {
                        ds.bromWriteBufInitDelegate = new MTKHelper.CALLBACK_BROM_WRITE_BUF_INIT(BromWriteBufInitFunc3);
                        ds.bromWriteBufDelegate = new MTKHelper.CALLBACK_BROM_WRITE_BUF(BromWriteBufFunc3);
                        ds.beforeProcessDelegate = new MTKHelper.CALLBACK_BEFORE_PROCESS(BeforeProcessFunc3);
                        ds.setHighSpeedDelegate = new MTKHelper.CALLBACK_SET_HIGHSPEED_BAUDRATE(SetHighSpeedBaudrateFunc3);
                        ds.inBromStageDelegate = new MTKHelper.CALLBACK_IN_BROM_STAGE(InBromStageFunc3);
                        ds.flashDownloadInitDelegate = new MTKHelper.CALLBACK_FLASH_DOWNLOAD_INIT(FlashDownloadInitFunc3);
                        ds.flashDownloadDelegate = new MTKHelper.CALLBACK_FLASH_DOWNLOAD(FlashDownloadFunc3);
                        ds.flashFormatInitDelegate = new MTKHelper.CALLBACK_FLASH_FORMAT_INIT(FlashFormatInitFunc3);
                        ds.flashFormatDelegate = new MTKHelper.CALLBACK_FLASH_FORMAT(FlashFormatFunc3);
                        break;
                    }
                case 4:
                    {
                        ds.bromWriteBufInitDelegate = new MTKHelper.CALLBACK_BROM_WRITE_BUF_INIT(BromWriteBufInitFunc4);
                        ds.bromWriteBufDelegate = new MTKHelper.CALLBACK_BROM_WRITE_BUF(BromWriteBufFunc4);
                        ds.beforeProcessDelegate = new MTKHelper.CALLBACK_BEFORE_PROCESS(BeforeProcessFunc4);
                        ds.setHighSpeedDelegate = new MTKHelper.CALLBACK_SET_HIGHSPEED_BAUDRATE(SetHighSpeedBaudrateFunc4);
                        ds.inBromStageDelegate = new MTKHelper.CALLBACK_IN_BROM_STAGE(InBromStageFunc4);
                        ds.flashDownloadInitDelegate = new MTKHelper.CALLBACK_FLASH_DOWNLOAD_INIT(FlashDownloadInitFunc4);
                        ds.flashDownloadDelegate = new MTKHelper.CALLBACK_FLASH_DOWNLOAD(FlashDownloadFunc4);
                        ds.flashFormatInitDelegate = new MTKHelper.CALLBACK_FLASH_FORMAT_INIT(FlashFormatInitFunc4);
                        ds.flashFormatDelegate = new MTKHelper.CALLBACK_FLASH_FORMAT(FlashFormatFunc4);
                        break;
                    }
                default:
                    break;
            }
            return ds;
        }

        #region Delegate function

        /// <summary>
        /// Passed as bromWriteBufInitDelegate and run when the DA write begins. It resets the bar,
        /// and like every progress callback here it blocks in Invoke until the UI thread has
        /// applied the change.
        /// </summary>
        private int BromWriteBufInitFunc(IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                => { this.progressBar1.Value = 0; }));
            return 0;
        }

        private int BromWriteBufFunc(byte finishedPercentage, uint sentBytes, uint totalBytes, IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    // finishedPercentage runs 0 to 100 and fills the first third of the 300-step
                    // bar; e.g. 50 % shows 50 of 300.
                    this.progressBar1.Value = finishedPercentage;
                    this.daProcessLabel1.Text = string.Format("{0}/{1}", sentBytes, totalBytes);
                }));
            return 0;
        }

        private int BeforeProcessFunc(ref MTKHelper.DA_REPORT_T daReport, IntPtr usrArg)
        {
            // A ref parameter cannot be captured by a lambda, so the report is copied into a local
            // first.
            MTKHelper.DA_REPORT_T daReportTemp = daReport;
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    // Written only while the label is blank, so the first report after a start
                    // stays until the next channel 1 or Start All start clears it.
                    if (flashPropStatusLabel.Text.Trim().Equals(string.Empty))
                    {
                        flashPropStatusLabel.Text = string.Format("Flash_Size:{0}, Ext_Sram_Size:{1}", daReportTemp.flash_size
                            , daReportTemp.ext_sram_size);
                    }
                }));
            return 0;
        }

        /// <summary>
        /// Leaves baudrate untouched and returns 0. This is the one high-speed callback every
        /// channel's download uses.
        /// </summary>
        private int SetHighSpeedBaudrateFunc(byte BaudrateId, ref uint baudrate, IntPtr usrArg)
        {
            return 0;
        }

        private int InBromStageFunc(uint bromHandle, IntPtr hCOM, IntPtr usrArg)
        {
            return 0;
        }

        private int FlashDownloadInitFunc(IntPtr usrArg)
        {
            // Puts the bar at 100, where the flash stage begins.
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                => { this.progressBar1.Value = 100; }));
            return 0;
        }

        private int FlashDownloadFunc(byte finishedPercentage, uint sentBytes, uint totalBytes, IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    // Maps the flash stage's 0 to 100 % onto 100 to 300; e.g. 37 % gives 174, and
                    // 100 % gives 300, the bar's Maximum.
                    this.progressBar1.Value = 100 + (finishedPercentage * 2);
                    this.romProcessLabel1.Text = string.Format("{0}/{1}", sentBytes, totalBytes);
                }));
            return 0;
        }

        private int FlashFormatInitFunc(IntPtr usrArg)
        {
            return 0;
        }

        private int FlashFormatFunc(byte finishedPercentage, IntPtr usrArg)
        {
            return 0;
        }

        /// <summary>
        /// Channel 2 to 4 callbacks mirror channel 1's, writing to that channel's bar and labels
        /// instead.
        /// </summary>
        private int BromWriteBufInitFunc2(IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                => { this.progressBar2.Value = 0; }));
            return 0;
        }

        private int BromWriteBufFunc2(byte finishedPercentage, uint sentBytes, uint totalBytes, IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    this.progressBar2.Value = finishedPercentage;
                    this.daProcessLabel2.Text = string.Format("{0}/{1}", sentBytes, totalBytes);
                }));
            return 0;
        }

        /// <summary>
        /// Channels 2 to 4 do not report flash sizes; only channel 1 fills flashPropStatusLabel.
        /// </summary>
        private int BeforeProcessFunc2(ref MTKHelper.DA_REPORT_T daReport, IntPtr usrArg)
        {
            return 0;
        }

        private int SetHighSpeedBaudrateFunc2(byte BaudrateId, ref uint baudrate, IntPtr usrArg)
        {
            return 0;
        }

        private int InBromStageFunc2(uint bromHandle, IntPtr hCOM, IntPtr usrArg)
        {
            return 0;
        }

        private int FlashDownloadInitFunc2(IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                => { this.progressBar2.Value = 100; }));
            return 0;
        }

        private int FlashDownloadFunc2(byte finishedPercentage, uint sentBytes, uint totalBytes, IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    this.progressBar2.Value = 100 + (finishedPercentage * 2);
                    this.romProcessLabel2.Text = string.Format("{0}/{1}", sentBytes, totalBytes);
                }));
            return 0;
        }

        private int FlashFormatInitFunc2(IntPtr usrArg)
        {
            return 0;
        }

        private int FlashFormatFunc2(byte finishedPercentage, IntPtr usrArg)
        {
            return 0;
        }

        /// <summary>
        /// Same as channel 1's DA-start callback, on progressBar3.
        /// </summary>
        private int BromWriteBufInitFunc3(IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                => { this.progressBar3.Value = 0; }));
            return 0;
        }

        private int BromWriteBufFunc3(byte finishedPercentage, uint sentBytes, uint totalBytes, IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    this.progressBar3.Value = finishedPercentage;
                    this.daProcessLabel3.Text = string.Format("{0}/{1}", sentBytes, totalBytes);
                }));
            return 0;
        }

        private int BeforeProcessFunc3(ref MTKHelper.DA_REPORT_T daReport, IntPtr usrArg)
        {
            return 0;
        }

        private int SetHighSpeedBaudrateFunc3(byte BaudrateId, ref uint baudrate, IntPtr usrArg)
        {
            return 0;
        }

        private int InBromStageFunc3(uint bromHandle, IntPtr hCOM, IntPtr usrArg)
        {
            return 0;
        }

        private int FlashDownloadInitFunc3(IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                => { this.progressBar3.Value = 100; }));
            return 0;
        }

        private int FlashDownloadFunc3(byte finishedPercentage, uint sentBytes, uint totalBytes, IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    this.progressBar3.Value = 100 + (finishedPercentage * 2);
                    this.romProcessLabel3.Text = string.Format("{0}/{1}", sentBytes, totalBytes);
                }));
            return 0;
        }

        private int FlashFormatInitFunc3(IntPtr usrArg)
        {
            return 0;
        }

        private int FlashFormatFunc3(byte finishedPercentage, IntPtr usrArg)
        {
            return 0;
        }

        /// <summary>
        /// Same as channel 1's DA-start callback, on progressBar4.
        /// </summary>
        private int BromWriteBufInitFunc4(IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                => { this.progressBar4.Value = 0; }));
            return 0;
        }

        private int BromWriteBufFunc4(byte finishedPercentage, uint sentBytes, uint totalBytes, IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    this.progressBar4.Value = finishedPercentage;
                    this.daProcessLabel4.Text = string.Format("{0}/{1}", sentBytes, totalBytes);
                }));
            return 0;
        }

        private int BeforeProcessFunc4(ref MTKHelper.DA_REPORT_T daReport, IntPtr usrArg)
        {
            return 0;
        }

        private int SetHighSpeedBaudrateFunc4(byte BaudrateId, ref uint baudrate, IntPtr usrArg)
        {
            return 0;
        }

        private int InBromStageFunc4(uint bromHandle, IntPtr hCOM, IntPtr usrArg)
        {
            return 0;
        }

        private int FlashDownloadInitFunc4(IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                => { this.progressBar4.Value = 100; }));
            return 0;
        }

        private int FlashDownloadFunc4(byte finishedPercentage, uint sentBytes, uint totalBytes, IntPtr usrArg)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    this.progressBar4.Value = 100 + (finishedPercentage * 2);
                    this.romProcessLabel4.Text = string.Format("{0}/{1}", sentBytes, totalBytes);
                }));
            return 0;
        }

        private int FlashFormatInitFunc4(IntPtr usrArg)
        {
            return 0;
        }

        private int FlashFormatFunc4(byte finishedPercentage, IntPtr usrArg)
        {
            return 0;
        }

        #endregion Delegate function

        /// <summary>
        /// Load DA file
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">MouseEventArgs</param>
        private void daFilePathText_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click opens a single-file .bin picker. Choosing OK saves the path under
            // DAFile.
            using (OpenFileDialog fileDlg = new OpenFileDialog())
            {
                fileDlg.Filter = "DA file (*.bin)|*.bin";
                fileDlg.FilterIndex = 1;
                fileDlg.RestoreDirectory = true;
                fileDlg.Multiselect = false;
                if (fileDlg.ShowDialog() == DialogResult.OK)
                {
                    daFilePathText.Text = fileDlg.FileName;
                    CommonFunction.UpdateAppConfig("DAFile", fileDlg.FileName, parasConfigFilePath);
                }
            }
            // The application restarts whether or not a file was chosen, and LoadFile then shows
            // the saved path.
            plcProtocol = null;
            GarbageCollection.ClearMemory();
            Application.Restart();
        }

        /// <summary>
        /// Load ROM file
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">MouseEventArgs</param>
        private void romFilePathText_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Same flow as the DA box, saving under ROMFile and then restarting.
            using (OpenFileDialog fileDlg = new OpenFileDialog())
            {
                fileDlg.Filter = "ROM file (*.bin)|*.bin";
                fileDlg.FilterIndex = 1;
                fileDlg.RestoreDirectory = true;
                fileDlg.Multiselect = false;
                if (fileDlg.ShowDialog() == DialogResult.OK)
                {
                    romFilePathText.Text = fileDlg.FileName;
                    CommonFunction.UpdateAppConfig("ROMFile", fileDlg.FileName, parasConfigFilePath);
                }
            }
            plcProtocol = null;
            GarbageCollection.ClearMemory();
            Application.Restart();
        }

        /// <summary>
        /// Load serial port list
        /// </summary>
        private void LoadSerialPort()
        {
            // Every combo gets the same port list. With no ports the lists are emptied and nothing
            // is selected, so CreateNewDownloadThread later fails on SelectedItem and shows the
            // error.
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            //set serial port item
            int comNum = ports.Length;
            if (comNum > 0)
            {
                portCombo1.Items.AddRange(ports);
                portCombo2.Items.AddRange(ports);
                portCombo3.Items.AddRange(ports);
                portCombo4.Items.AddRange(ports);
            }
            else
            {
                portCombo1.Items.Clear();
                portCombo2.Items.Clear();
                portCombo3.Items.Clear();
                portCombo4.Items.Clear();
                return;
            }

            // comNum is at least 1 here. Each channel selects its saved portN name if it is still
            // present, otherwise the first port; e.g. a saved COM7 that is gone falls back to
            // ports[0].
            if (comNum >= 1)
            {
                //Port1
                string portName1 = CommonFunction.GetAppConfig("port1", parasConfigFilePath);
                if (ports.Contains(portName1))
                {
                    portCombo1.Text = portName1;
                }
                else
                {
                    portCombo1.SelectedIndex = 0;
                }
                //Port2
                string portName2 = CommonFunction.GetAppConfig("port2", parasConfigFilePath);
                if (ports.Contains(portName2))
                {
                    portCombo2.Text = portName2;
                }
                else
                {
                    portCombo2.SelectedIndex = 0;
                }
                //Port3
                string portName3 = CommonFunction.GetAppConfig("port3", parasConfigFilePath);
                if (ports.Contains(portName3))
                {
                    portCombo3.Text = portName3;
                }
                else
                {
                    portCombo3.SelectedIndex = 0;
                }
                //Port4
                string portName4 = CommonFunction.GetAppConfig("port4", parasConfigFilePath);
                if (ports.Contains(portName4))
                {
                    portCombo4.Text = portName4;
                }
                else
                {
                    portCombo4.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Check running environment
        /// </summary>
        /// <returns>true-ok，false-something wrong</returns>
        private bool CheckEnvironment(int jigID = 0)
        {
            //Check the DA and ROM file
            if (1 == testOptionID || 3 == testOptionID)
            {
                // Checks run in a fixed order and stop at the first failure, each with its own
                // message box. Opening the GPS signal comes last, so it only happens after every
                // check has passed.
                string daFilePath = daFilePathText.Text;
                string romFilePath = romFilePathText.Text;
                if (daFilePath.Equals(string.Empty))
                {
                    MessageBox.Show("DA file can not be empty!", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if (romFilePath.Equals(string.Empty))
                {
                    MessageBox.Show("ROM file can not be empty!", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            //Check the MO NO.
            if (!plcMode.Equals(MyEnum.PLCMode.Manual))
            {
                // Only non-Manual modes need a work order loaded through the work-order menu.
                if (moNumber.Equals(string.Empty))
                {
                    MessageBox.Show("工单号不应为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            if (testOptionID != 1)
            {
                // Tests need the main channel's power calibration. jigID 0 from Start All skips
                // the per-channel checks that follow.
                if (calGPSPowerH == 0 || calGPSPowerL == 0)
                {
                    MessageBox.Show("仪器(主通道)未校准！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                if (1 == jigID)
                {
                    // Only index 0 of each window is checked; zero there means that channel's
                    // instrument is not calibrated.
                    if (calCNoL1[0] == 0 || calCNoH1[0] == 0)
                    {
                        MessageBox.Show("仪器1未校准！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                else if (2 == jigID)
                {
                    if (calCNoL2[0] == 0 || calCNoH2[0] == 0)
                    {
                        MessageBox.Show("仪器2未校准！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                else if (3 == jigID)
                {
                    if (calCNoL3[0] == 0 || calCNoH3[0] == 0)
                    {
                        MessageBox.Show("仪器3未校准！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                else if (4 == jigID)
                {
                    if (calCNoL4[0] == 0 || calCNoH4[0] == 0)
                    {
                        MessageBox.Show("仪器4未校准！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }

                // The signal is opened once and shared by all channels. OpenGPS also fills
                // satelliteSCIDs, which TestFunc needs.
                if (!isGPSSignalOpen)
                {
                    if (GPSInstrument.OpenGPS(calGPSPowerH, calGPSPowerL, ref satelliteSCIDs, null, waveFilePath))
                    {
                        isGPSSignalOpen = true;
                    }
                    else
                    {
                        MessageBox.Show("开启GPS信号输出失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Filter port num
        /// </summary>
        /// <param name="portName">ex. COM30</param>
        /// <returns>Port number</returns>
        private int FilterPortNum(string portName)
        {
            // Takes the first run of digits; COM30 gives 30, and a name without digits gives 0.
            System.Text.RegularExpressions.Match match
                = System.Text.RegularExpressions.Regex.Match(portName, @"\d+");
            if (match.Success)
            {
                return Convert.ToInt32(match.Value);
            }
            return 0;
        }

        /// <summary>
        /// convert baudrate
        /// </summary>
        /// <param name="baudID">baudrate id</param>
        /// <returns>UART_BAUDRATE</returns>
        private UART_BAUDRATE ConvertBaudrate(int baudID)
        {
            // Index plus one is parsed as a number, so index 1 (460800 in the list) becomes the
            // UART_BAUDRATE value 2. Reordering the combo items changes which value is sent.
            return (UART_BAUDRATE)Enum.Parse(typeof(UART_BAUDRATE), (baudID + 1).ToString(), true);
        }

        /// <summary>
        /// Save configs
        /// </summary>
        /// <param name="key">x</param>
        /// <param name="value">y</param>
        private void SavePortConfig(string key, string value)
        {
            // Keys are port1 to port4, the same keys LoadSerialPort reads on the next launch.
            CommonFunction.UpdateAppConfig(key, value, parasConfigFilePath);
        }

        /// <summary>
        /// Update main status info timer
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void statusTimer_Tick(object sender, EventArgs e)
        {
            // Shows local time as yyyy-MM-dd HH:mm:ss, e.g. 2000-01-02 13:04:05.
            nowTimerStatusLabel.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            if (1 == this.optionID)
            {
                if (startButton1.Text.Equals(MainForm.startButtonStr))
                {
                    startAllButton.Enabled = true;
                }
                else
                {
                    startAllButton.Enabled = false;
                }
            }
            else if (2 == this.optionID)
            {
                // Start All is enabled only while every active channel is idle, judged by its
                // button text.
                if (startButton1.Text.Equals(MainForm.startButtonStr) && startButton2.Text.Equals(MainForm.startButtonStr))
                {
                    startAllButton.Enabled = true;
                }
                else
                {
                    startAllButton.Enabled = false;
                }
            }
            else if (3 == this.optionID)
            {
                if (startButton1.Text.Equals(MainForm.startButtonStr) && startButton2.Text.Equals(MainForm.startButtonStr)
                    && startButton3.Text.Equals(MainForm.startButtonStr))
                {
                    startAllButton.Enabled = true;
                }
                else
                {
                    startAllButton.Enabled = false;
                }
            }
            else
            {
                if (startButton1.Text.Equals(MainForm.startButtonStr) && startButton2.Text.Equals(MainForm.startButtonStr)
                    && startButton3.Text.Equals(MainForm.startButtonStr) && startButton4.Text.Equals(MainForm.startButtonStr))
                {
                    startAllButton.Enabled = true;
                }
                else
                {
                    startAllButton.Enabled = false;
                }
            }
         }

        /// <summary>
        /// Show help
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void 关于ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the about dialog modally and disposes it afterwards.
            using (AboutForm aboutDlg = new AboutForm())
            {
                aboutDlg.ShowDialog();
            }
        }

        /// <summary>
        /// Show Options form
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void 启动选项ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An OK result applies the new channel count at once to optionID and to the channel
            // groups.
            using (StartOptionsForm startOptDlg = new StartOptionsForm())
            {
                startOptDlg.ShowDialog();
                if (startOptDlg.DialogResult == DialogResult.OK)
                {
                    this.optionID = startOptDlg.startOptionID;
                    LoadStartOption(startOptDlg.startOptionID);
                }
            }
        }

        #region SeriaPortCombo

        private void portCombo1_Click(object sender, EventArgs e)
        {
            // Clicking re-enumerates the ports, replaces the list and selects the first entry, so
            // any earlier choice must be made again after the click.
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            portCombo1.Items.Clear();
            portCombo1.Items.AddRange(ports);
            if (ports.Length > 0)
            {
                portCombo1.SelectedIndex = 0;
            }
        }

        private void portCombo2_Click(object sender, EventArgs e)
        {
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            portCombo2.Items.Clear();
            portCombo2.Items.AddRange(ports);
            if (ports.Length > 0)
            {
                portCombo2.SelectedIndex = 0;
            }
        }

        private void portCombo3_Click(object sender, EventArgs e)
        {
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            portCombo3.Items.Clear();
            portCombo3.Items.AddRange(ports);
            if (ports.Length > 0)
            {
                portCombo3.SelectedIndex = 0;
            }
        }

        private void portCombo4_Click(object sender, EventArgs e)
        {
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            portCombo4.Items.Clear();
            portCombo4.Items.AddRange(ports);
            if (ports.Length > 0)
            {
                portCombo4.SelectedIndex = 0;
            }
        }

        #endregion SeriaPortCombo

        #region Start

        private void startButton1_Click(object sender, EventArgs e)
        {
            // Start runs CheckEnvironment(1), including channel 1's CNo calibration check, before
            // creating the thread.
            if (startButton1.Text.Equals(MainForm.startButtonStr))
            {
                //check all environment
                if (!CheckEnvironment(1))
                {
                    return;
                }
                StartButton1Func();
            }
            else //stop
            {
                // The flag is set first, then the UI thread sleeps 1000 ms so GPSDownload can
                // react; the thread is aborted only if it is still alive. During the sleep the UI
                // thread handles nothing, so any worker calling Invoke waits. Abort raises
                // ThreadAbortException in the worker, and the finally blocks there release any
                // lock it holds.
                stopFlag1 = bootStop;

                System.Threading.Thread.Sleep(1000);
                if (th1.IsAlive)
                {
                    th1.Abort();
                    // This runs on the UI thread, so it can set the text directly. It fires
                    // TextChanged; isStopLoop is set first, so loop execution does not restart
                    // the stopped channel.
                    isStopLoop1 = true;
                    startButton1.Text = startButtonStr;
                }
            }
        }

        /// <summary>
        /// Start button for jig1
        /// </summary>
        private void StartButton1Func()
        {
            //clear status info
            flashPropStatusLabel.Text = string.Empty;
            // Only channel 1's start clears the status bar labels. The loop restart reaches this
            // method without running CheckEnvironment again.
            plcStatusLabel.Text = string.Empty;
            //clear UI info
            jig1Text.Text = string.Empty;
            CreateNewDownloadThread(ref resultMessageLabel1, ref daProcessLabel1, ref romProcessLabel1
                , ref portCombo1, ref baudCombo1, 1, ref testResultMessageLabel1);
        }
        /// <summary>
        /// Same start and stop handling as channel 1, using CheckEnvironment(2), stopFlag2 and th2.
        /// </summary>
        private void startButton2_Click(object sender, EventArgs e)
        {
            if (startButton2.Text.Equals(MainForm.startButtonStr))
            {
                //check all environment
                if (!CheckEnvironment(2))
                {
                    return;
                }
                StartButton2Func();
            }
            else //stop
            {
                stopFlag2 = bootStop;

                System.Threading.Thread.Sleep(1000);
                if (th2.IsAlive)
                {
                    th2.Abort();
                    isStopLoop2 = true;
                    startButton2.Text = startButtonStr;
                }
            }
        }

        private void StartButton2Func()
        {
            // Clears only channel 2's log; the status bar labels are left as they are.
            jig2Text.Text = string.Empty;
            CreateNewDownloadThread(ref resultMessageLabel2, ref daProcessLabel2, ref romProcessLabel2
                , ref portCombo2, ref baudCombo2, 2, ref testResultMessageLabel2);
        }

        private void startButton3_Click(object sender, EventArgs e)
        {
            if (startButton3.Text.Equals(MainForm.startButtonStr))
            {
                //check all environment
                if (!CheckEnvironment(3))
                {
                    return;
                }
                StartButton3Func();
            }
            else //stop
            {
                stopFlag3 = bootStop;

                System.Threading.Thread.Sleep(1000);
                if (th3.IsAlive)
                {
                    th3.Abort();
                    isStopLoop3 = true;
                    startButton3.Text = startButtonStr;
                }
            }
        }

        private void StartButton3Func()
        {
            jig3Text.Text = string.Empty;
            CreateNewDownloadThread(ref resultMessageLabel3, ref daProcessLabel3, ref romProcessLabel3
                , ref portCombo3, ref baudCombo3, 3, ref testResultMessageLabel3);
        }

        /// <summary>
        /// Create a new download thread
        /// </summary>
        /// <param name="resultMessageLabel">System.Windows.Forms.Label</param>
        /// <param name="daProcessLabel">System.Windows.Forms.Label</param>
        /// <param name="romProcessLabel">System.Windows.Forms.Label</param>
        /// <param name="portCombo">System.Windows.Forms.ComboBox</param>
        /// <param name="baudCombo">System.Windows.Forms.ComboBox</param>
        private void CreateNewDownloadThread(ref System.Windows.Forms.Label resultMessageLabel, ref System.Windows.Forms.Label daProcessLabel
            , ref System.Windows.Forms.Label romProcessLabel, ref System.Windows.Forms.ComboBox portCombo, ref System.Windows.Forms.ComboBox baudCombo
            , int jigID, ref System.Windows.Forms.Label testResultMessageLabel)
        {
            // Called on the UI thread from the click handlers, Start All and the loop restarts.
            // Any exception, such as a null SelectedItem when no port is chosen, is shown in a
            // message box and no thread starts.
            try
            {

                //Main UI init
                resultMessageLabel.Text = string.Empty;
                daProcessLabel.Text = string.Empty;
                romProcessLabel.Text = string.Empty;
                testResultMessageLabel.Text = string.Empty;

                //Get com port setting and options
                SavePortConfig("port" + jigID.ToString(), portCombo.SelectedItem.ToString());
                // The port saved just above is what LoadSerialPort selects on the next launch. The
                // thread then gets the COM number, the baud enum and this channel's callbacks.
                DownloadFuncPara downloadParas = new DownloadFuncPara();
                downloadParas.portNum = FilterPortNum(portCombo.SelectedItem.ToString());
                downloadParas.baud = ConvertBaudrate(baudCombo.SelectedIndex);
                downloadParas.ds = SetDelegateStruct(jigID);
                downloadParas.jigID = jigID;

                // A background thread does not keep the process alive when the form closes.
                // AboveNormal priority gives the download thread precedence over normal-priority
                // threads.
                Thread th = new Thread(new ParameterizedThreadStart(DownloadFWThread));
                th.IsBackground = true;
                th.Priority = ThreadPriority.AboveNormal;
                th.Start(downloadParas);
                // The handle is stored after Start so the channel's Stop handler can test and
                // abort it. A later start replaces the stored handle.
                switch (jigID)
                {
                    case 1:
                        th1 = th;
                        break;
                    case 2:
                        th2 = th;
                        break;
                    case 3:
                        th3 = th;
                        break;
                    case 4:
                        th4 = th;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Same start and stop handling as channel 1, using CheckEnvironment(4), stopFlag4 and th4.
        /// </summary>
        private void startButton4_Click(object sender, EventArgs e)
        {
            if (startButton4.Text.Equals(MainForm.startButtonStr))
            {
                //check all environment
                if (!CheckEnvironment(4))
                {
                    return;
                }
                StartButton4Func();
            }
            else //stop
            {
                stopFlag4 = bootStop;

                System.Threading.Thread.Sleep(1000);
                if (th4.IsAlive)
                {
                    th4.Abort();
                    isStopLoop4 = true;
                    startButton4.Text = startButtonStr;
                }
            }
        }

        private void StartButton4Func()
        {
            jig4Text.Text = string.Empty;
            CreateNewDownloadThread(ref resultMessageLabel4, ref daProcessLabel4, ref romProcessLabel4
                , ref portCombo4, ref baudCombo4, 4, ref testResultMessageLabel4);
        }

        #endregion Start

        /// <summary>
        /// Garbbage collection
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void gcTimer_Tick(object sender, EventArgs e)
        {
            // Runs every 30 s whether or not channels are busy.
            GarbageCollection.ClearMemory();
        }

        /// <summary>
        /// Load void version file
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void 下载ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Restarts after the firmware form closes, dropping the PLC link first, whatever the
            // dialog returned.
            using (DownloadFWForm downloadFWDlg = new DownloadFWForm())
            {
                downloadFWDlg.ShowDialog();
            }
            plcProtocol = null;
            GarbageCollection.ClearMemory();
            Application.Restart();
        }

        #region PLC Configure

        /// <summary>
        /// Show PLC Configuration form
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void pLC配置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // After an OK, the old link is disposed and LoadPLCPara rebuilds it from the new
            // config. A false result ends the process with exit code 1.
            using (PLCConfigForm plcConfigDlg = new PLCConfigForm())
            {
                if (plcConfigDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (plcProtocol != null)
                    {
                        plcProtocol.Dispose();
                    }
                    //modify the PLC, need re-configure
                    if (!LoadPLCPara())
                    {
                        Environment.Exit(1);
                    }
                }
            }
        }

        /// <summary>
        /// Sets before test
        /// </summary>
        /// <param name="jigID">夹具ID</param>
        /// <param name="isCheckInfo">isCheckInfo</param>
        /// <returns>true is ok</returns>
        private bool PLCBeforeTest(int jigID, ref string sn, bool isCheckInfo=true)
        {
            // Waits for the fixture to be standby, prompts for the module, waits for the close
            // button, checks the barcode and closes the jig. Returns false at the first failed
            // step, and false with no PLC link.
            int jigChannel = Convert.ToInt32(CommonFunction.GetAppConfig("Jig" + jigID + "Channel", parasConfigFilePath));
            if (plcProtocol != null)
            {
                bool isOk = false;

                //查询夹具是否处于待命状态
                PLCProtocol.Status jigStatus = plcProtocol.QueryStatus(jigChannel);
                // A jig that is not in standby stops the channel before any prompt is shown.
                if (!PLCProtocol.Status.Standby.Equals(jigStatus))
                {
                    DisplayMessage(jigID, string.Format("夹具{0}状态不是待命状态！", jigID), Color.Red);
                    return false;
                }
                //放入模块
                DisplayMessage(jigID, "请放入模块！", Color.Red);
                ShowBeforeTips(string.Format("请在夹具{0}上放入模块...", jigID));
                // InsertModule's result only decides whether the tip is cleared; the flow goes on
                // to the close-button wait either way.
                isOk = plcProtocol.InsertModule(jigChannel);
                if (isOk)
                {
                    ShowBeforeTips(string.Empty);
                }

                //闭合按钮
                DisplayMessage(jigID, "请按下夹具的闭合按钮！", Color.Red);
                ShowBeforeTips(string.Format("请按下夹具{0}的闭合按钮...", jigID));
                // Polls PressStart with no delay until it returns true. The thread, and with it
                // lockPLCBefore, stays busy until then.
                while (true)
                {
                    isOk = plcProtocol.PressStart(jigChannel);
                    if (isOk)
                    {
                        ShowBeforeTips(string.Empty);
                        break;
                    }
                }

                if (isCheckInfo)
                {
                    // checkResult indexes CheckCodeErrorInfo, whose member names are the messages
                    // shown to the operator.
                    int checkResult = CheckCodeInfo(jigID, ref sn);
                    if ((int)CheckCodeErrorInfo.条码检查完成 == checkResult)
                    {
                        DisplayMessage(jigID, CheckCodeErrorInfo.条码检查完成.ToString(), Color.Black);
                        // A record is inserted only after the barcode check passes, keyed by the
                        // serial the check returned.
                        SqliteDLTestRecordTableHelper.InsertRecord(sn, jigID, moNumber);
                    }
                    else
                    {
                        DisplayMessage(jigID, Enum.GetName(typeof(CheckCodeErrorInfo), checkResult), Color.Red);
                        return false;
                    }
                }

                // The jig is closed only after the barcode passed, so a rejected module leaves the
                // jig open.
                isOk = plcProtocol.CloseJig(jigChannel);
                if (!isOk)
                {
                    DisplayMessage(jigID, string.Format("闭合夹具{0}失败！", jigID), Color.Red);
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Synchronous Invoke; the caller continues only after the shared label has changed.
        /// </summary>
        private void ShowBeforeTips(string message)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                => 
                    {
                        tipBeforeLabel.Text = message;
                    }
                )
            );
        }

        private void ShowAfterTips(string message)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                => 
                    {
                        tipAfterLabel.Text = message;
                    }
                )
            );
        }

        /// <summary>
        /// Display the text message
        /// </summary>
        /// <param name="jigID">Jig ID</param>
        /// <param name="message">Message</param>
        /// <param name="color">Color</param>
        private void DisplayMessage(int jigID, string message, Color color)
        {
            // SelectionColor is set before AppendText so the new line takes the colour. The
            // TextChanged handler keeps the caret at the end. An ID outside 1 to 4 is ignored.
            if (1 == jigID)
            {
                this.Invoke(new System.Windows.Forms.MethodInvoker(()
                    =>
                    {
                        jig1Text.SelectionColor = color;
                        jig1Text.AppendText(message + Environment.NewLine);
                    }
                ));
            }
            else if (2 == jigID)
            {
                this.Invoke(new System.Windows.Forms.MethodInvoker(()
                    =>
                    {
                        jig2Text.SelectionColor = color;
                        jig2Text.AppendText(message + Environment.NewLine);
                    }
                ));
            }
            else if (3 == jigID)
            {
                this.Invoke(new System.Windows.Forms.MethodInvoker(()
                    =>
                    {
                        jig3Text.SelectionColor = color;
                        jig3Text.AppendText(message + Environment.NewLine);
                    }
                ));
            }
            else if (4 == jigID)
            {
                this.Invoke(new System.Windows.Forms.MethodInvoker(()
                    =>
                    {
                        jig4Text.SelectionColor = color;
                        jig4Text.AppendText(message + Environment.NewLine);
                    }
                ));
            }
        }

        /// <summary>
        /// Check code info
        /// </summary>
        /// <param name="jigID">夹具ID</param>
        /// <param name="sn">sn</param>
        /// <returns>0-ok，1-扫码失败，2-扫码枪返回值非数字，3-角度过大，4-查询工单号失败，5-工单号不匹配，6-无需测试过站，7-不允许测试过站</returns>
        private int CheckCodeInfo(int jigID, ref string sn)
        {
            // Reads this jig's scanner address, port and reference angle, scans until a code
            // arrives or the operator cancels, and checks the angle. It then optionally checks the
            // serial against the tracking database and returns a CheckCodeErrorInfo code.
            string scannerIPStr = string.Empty;
            int scannerIPPort = 0;
            int barCodeAngle = 0;
            try
            {
                scannerIPStr = CommonFunction.GetAppConfig("Jig" + jigID + "ScanIP", parasConfigFilePath);
                scannerIPPort = Convert.ToInt32(CommonFunction.GetAppConfig("Jig" + jigID + "ScanPort", parasConfigFilePath));
                barCodeAngle = Convert.ToInt32(CommonFunction.GetAppConfig("Jig" + jigID + "CalibrationAngle", parasConfigFilePath));
            }
            catch (Exception e)
            {
                // Missing or non-numeric scanner settings end the process after the message.
                MessageBox.Show(string.Format("PLC参数配置不符合规范，请检查配置文件！{0}", e.ToString()), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
            }
            string scanCode = string.Empty;

            // An empty reply counts as a failed scan. The operator may retry or cancel, and cancel
            // gives 扫码失败.
            while (true)
            {
                scanCode = CognexScanning.Scan(scannerIPStr, scannerIPPort, scanTriggerCmd);
                if (scanCode.Equals(string.Empty))
                {
                    if (MessageBox.Show(string.Format("夹具{0}扫描条码失败！", jigID), "提示", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning)
                        == DialogResult.Cancel)
                    {
                        return (int)CheckCodeErrorInfo.扫码失败;
                    }
                }
                else
                {
                    break;
                }
            }
            // Strips the configured footer wherever it appears, then splits on spaces into code
            // and optional angle.
            scanCode = scanCode.Replace(scanCmdFooter, "");
            //检查角度
            string[] scanResult = scanCode.Split(' ');
            // Example: the reply 123456789;AB 95 followed by the footer gives code 123456789;AB
            // and angle 95. A reply without a space skips the angle check.
            scanCode = scanResult[0];
            if (scanResult.Length > 1)
            {
                int angle = 0;
                try
                {
                    angle = Convert.ToInt32(scanResult[1]);
                }
                catch
                {
                    MessageBox.Show(string.Format("夹具{0}扫码枪返回的角度格式有误！", jigID), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return (int)CheckCodeErrorInfo.扫码枪设置有误;
                }
                // Accepts the reference angle plus or minus 30 inclusive; with a reference of 90,
                // readings 60 to 120 pass and 125 fails.
                if (angle > (barCodeAngle + 30) || angle < (barCodeAngle - 30))
                {
                    return (int)CheckCodeErrorInfo.模块位置放置不正确;
                }
            }

            // enableCodeCompareSql
            if (enableCodeCompareSql)
            {
                //查询工单号是否相同
                sn = scanCode.Split(';')[0];
                // The serial is the text before the first ';' of the code, and it reaches the
                // caller through ref. When the comparison is off, sn keeps the value passed in.
                string moduleMO = SqlTRACKGPSHelper.FindMOByIMEI(sn, serverIP);
                if (null == moduleMO)
                {
                    MessageBox.Show("数据库查询工单号失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return (int)CheckCodeErrorInfo.数据库查询工单号失败;
                }

                // The module's work order must equal the loaded moNumber exactly.
                if (!moduleMO.Equals(moNumber))
                {
                    MessageBox.Show(string.Format("模块所属工单号{0}与提供的工单号{1}不一致！", moduleMO, moNumber)
                            , "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return (int)CheckCodeErrorInfo.模块所属工单与提供的工单不一致;
                }

                string oldStatus = SqlTRACKGPSHelper.GetStatusBySN(sn);
                // The stored status name is parsed case-insensitively into MyEnum.GPSStatus. Only
                // statuses from GPS_DL up to, but not including, PACKED may be tested.
                int oldID = (int)Enum.Parse(typeof(MyEnum.GPSStatus), oldStatus, true);
                //判断当前工位是否要求测试
                if (oldID >= (int)MyEnum.GPSStatus.PACKED)
                {
                    MessageBox.Show(string.Format("模块状态为{0}, 无需测试该站位！", oldStatus)
                            , "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return (int)CheckCodeErrorInfo.模块无需测试该站位;
                }
                else if (oldID < (int)MyEnum.GPSStatus.GPS_DL)
                {
                    MessageBox.Show(string.Format("模块状态为{0}, 不允许测试该站位！", oldStatus)
                            , "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return (int)CheckCodeErrorInfo.模块不允许测试该站位;
                }
            }
            return (int)CheckCodeErrorInfo.条码检查完成;
        }

        /// <summary>
        /// Restart module
        /// </summary>
        /// <param name="jigID">夹具ID</param>
        /// <returns>true is ok</returns>
        private bool PLCRestartModule(int jigID)
        {
            // Waits 200 ms, then asks the PLC to restart the module on the jig's channel. With no
            // PLC link it logs the restart and returns false.
            int jigChannel = Convert.ToInt32(CommonFunction.GetAppConfig("Jig" + jigID + "Channel", parasConfigFilePath));
            DisplayMessage(jigID, "重启模块...", Color.Black);
            if (plcProtocol != null)
            {
                System.Threading.Thread.Sleep(200);
                bool isOk = plcProtocol.RestartModule(jigChannel);
                if (!isOk)
                {
                    DisplayMessage(jigID, "重启模块失败", Color.Red);
                    return false;
                }
                else
                {
                    DisplayMessage(jigID, "重启模块成功", Color.Black);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets after test
        /// </summary>
        /// <param name="jigID">夹具ID</param>
        /// <returns>true is ok</returns>
        private bool PLCAfterTest(int jigID)
        {
            // Waits 1000 ms, opens the jig, then polls RemoveModule until the operator takes the
            // module out.
            int jigChannel = Convert.ToInt32(CommonFunction.GetAppConfig("Jig" + jigID + "Channel", parasConfigFilePath));
            if (plcProtocol != null)
            {
                //开启夹具
                System.Threading.Thread.Sleep(1000);
                bool isOk = plcProtocol.OpenJig(jigChannel);
                if (!isOk)
                {
                    DisplayMessage(jigID, string.Format("开启夹具{0}失败！", jigID), Color.Red);
                    return false;
                }

                //移除模块
                DisplayMessage(jigID, "请取出模块！", Color.Red);
                ShowAfterTips(string.Format("请取走夹具{0}上的模块...", jigID));
                // Polls with no delay, holding lockPLCAfter, so other channels wait to unload.
                while (true)
                {
                    isOk = plcProtocol.RemoveModule(jigChannel);
                    if (isOk)
                    {
                        ShowAfterTips(string.Empty);
                        DisplayMessage(jigID, "本夹具处于空闲状态！", Color.Black);
                        break;
                    }
                }
                return true;
            }
            return false;
        }

        #endregion PLC Configure

        #region Display message

        private void jig1Text_TextChanged(object sender, EventArgs e)
        {
            // Moves the caret to the end and scrolls, so the latest line stays visible.
            jig1Text.SelectionStart = jig1Text.Text.Length;
            jig1Text.ScrollToCaret();
        }
        private void jig2Text_TextChanged(object sender, EventArgs e)
        {
            jig2Text.SelectionStart = jig2Text.Text.Length;
            jig2Text.ScrollToCaret();
        }
        private void jig3Text_TextChanged(object sender, EventArgs e)
        {
            jig3Text.SelectionStart = jig3Text.Text.Length;
            jig3Text.ScrollToCaret();
        }
        private void jig4Text_TextChanged(object sender, EventArgs e)
        {
            jig4Text.SelectionStart = jig4Text.Text.Length;
            jig4Text.ScrollToCaret();
        }

        #endregion Display message

        /// <summary>
        /// Auto execution function
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void startButton1_TextChanged(object sender, EventArgs e)
        {
            // Loop mode restarts the channel when its text returns to startButtonStr, unless the
            // run ended with isStopLoop set. StopToStart invokes this on the UI thread, which is
            // where CreateNewDownloadThread has to run.
            if (loopExecutionCheckBox.Checked)
            {
                if (startButton1.Text.Equals(startButtonStr) && !isStopLoop1)
                {
                    //reStart
                    StartButton1Func();
                }
            }
        }

        private void startButton2_TextChanged(object sender, EventArgs e)
        {
            if (loopExecutionCheckBox.Checked)
            {
                if (startButton2.Text.Equals(startButtonStr) && !isStopLoop2)
                {
                    //reStart
                    StartButton2Func();
                }
            }
        }

        private void startButton3_TextChanged(object sender, EventArgs e)
        {
            if (loopExecutionCheckBox.Checked)
            {
                if (startButton3.Text.Equals(startButtonStr) && !isStopLoop3)
                {
                    //reStart
                    StartButton3Func();
                }
            }
        }

        private void startButton4_TextChanged(object sender, EventArgs e)
        {
            if (loopExecutionCheckBox.Checked)
            {
                if (startButton4.Text.Equals(startButtonStr) && !isStopLoop4)
                {
                    //reStart
                    StartButton4Func();
                }
            }
        }

        /// <summary>
        /// Ctrl+Shift+A flips only the admin menu's Enabled state; its Visible state is left as it
        /// is.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Alt+1 to Alt+4 each start or stop one channel, as if its button were clicked.
            if (keyData == (Keys.D1 | Keys.Alt))
            {
                this.startButton1.PerformClick();
                return true;
            }
            else if (keyData == (Keys.D2 | Keys.Alt))
            {
                this.startButton2.PerformClick();
                return true;
            }
            else if (keyData == (Keys.D3 | Keys.Alt))
            {
                this.startButton3.PerformClick();
                return true;
            }
            else if (keyData == (Keys.D4 | Keys.Alt))
            {
                this.startButton4.PerformClick();
                return true;
            }
            else if (keyData == (Keys.A | Keys.Shift | Keys.Control))
            {
                // Returning true marks the key as handled, so it reaches no control.
                if (toolStripDropDownButton4.Enabled)
                {
                    toolStripDropDownButton4.Enabled = false;
                }
                else
                {
                    toolStripDropDownButton4.Enabled = true;
                }
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void enableCodeCompareSqlButton_Click(object sender, EventArgs e)
        {
            // The menu text after each flip names the action the next click will take.
            if (enableCodeCompareSql)
            {
                enableCodeCompareSql = false;
                enableCodeCompareSqlButton.Text = "开启扫码数据库比对功能";
            }
            else
            {
                enableCodeCompareSql = true;
                enableCodeCompareSqlButton.Text = "关闭扫码数据库比对功能";
            }
        }

        /// <summary>
        /// Show Test Options form
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void 功能选项ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog's choices replace testOptionID and testInstrument only after OK.
            using (TestOptionsForm testOptDlg = new TestOptionsForm())
            {
                testOptDlg.ShowDialog();
                if (testOptDlg.DialogResult == DialogResult.OK)
                {
                    this.testOptionID = testOptDlg.testOptionID;
                    testInstrument = testOptDlg.testInstrument;
                    int gpibNum = testOptDlg.gpibNum;
                    int gpibAddr = testOptDlg.gpibAddr;
                    // In Manual mode only download is allowed. The option goes back to 1 and GPIB
                    // init is skipped.
                    if (testOptionID != 1)
                    {
                        if (plcMode.Equals(MyEnum.PLCMode.Manual))
                        {
                            MessageBox.Show("手动工作模式仅可使用下载功能！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            testOptionID = 1; return;
                        }
                    }
                    // A GPIB tester must be initialised before use.
                    if (INSTRUMENT_TYPE.GPIB == testInstrument)
                    {
                        // IgnoreGPIBInitMessage is passed as the init callback, so progress
                        // messages from the init are dropped.
                        if (!MyNI.GPSInstrumentHelper.InitGPSTester(gpibNum, gpibAddr, 0, IgnoreGPIBInitMessage, IntPtr.Zero))
                        {
                            MessageBox.Show("初始化GPIB仪器失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empty handler used as the GPIB init callback.
        /// </summary>
        public void IgnoreGPIBInitMessage(string initMessage, bool isOk, IntPtr usrArg)
        {
        }

        /// <summary>
        /// Open port and test
        /// </summary>
        /// <param name="portNum">port number</param>
        /// <returns>0-ok,else error</returns>
        private int TestFunc(int portNum, int jigID, string sn, UART_BAUDRATE baud = UART_BAUDRATE.UART_BAUD_9600)
        {
            // Checks the kernel version, opens the module port at 9600, optionally turns on CNo
            // reporting, then polls NMEA data until enough satellites fall inside their windows or
            // 65000 ms pass.
            int timeout = 65000;    //ms
            System.DateTime startDateTime = System.DateTime.Now;
            //open port and writing datas
            if (!CheckKernelVersion("COM" + portNum, jigID))
            {
                // Return codes: -1 kernel mismatch, -2 port open failed, -3 CNo command failed, -4
                // timeout, 0 pass.
                return -1;
            }
            ModuleSerialPort msPort = null;
            try
            {
                // A failure to open is logged and shown on the UI thread.
                msPort = new ModuleSerialPort("COM" + portNum, 9600, "NO");
            }
            catch (Exception e)
            {
                CyvotorNLog.Debug(e.ToString());
                this.Invoke(new System.Windows.Forms.MethodInvoker(()
                    =>
                    {
                        MessageBox.Show(string.Format("打开串口{0}失败!", "COM" + portNum), "Tips", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }));
                return -2;
            }

            //开启CNo上报
            if (LoadMOForm.needOpenCNo)
            {
                // Whether CNo reporting is switched on comes from LoadMOForm.needOpenCNo. The port
                // is closed before returning -3.
                if (!msPort.SendCNoCmd())
                {
                    this.Invoke(new System.Windows.Forms.MethodInvoker(()
                        => { MessageBox.Show("开启CNo上报失败", "Tips", MessageBoxButtons.OK, MessageBoxIcon.Error); }));
                    msPort.Close();
                    return -3;
                }
            }

            // Polls without sleeping; each pass reads the latest NMEAInfo and recounts from zero.
            while (true)
            {
                System.DateTime endDateTime = System.DateTime.Now;
                System.TimeSpan timeSpan = endDateTime.Subtract(startDateTime).Duration();
                double spanTime = timeSpan.TotalMilliseconds;
                if (spanTime > timeout)
                {
                    // On timeout the bar is filled, a failed test record with empty CNo strings is
                    // written, and the port is closed.
                    SetTestProgressBar(jigID, timeout);
                    SqliteDLTestRecordTableHelper.UpdateTestRecord(false, sn, calGPSPowerH, calGPSPowerL
                                        , 2 == jigID ? calCNoH2 : 3 == jigID ? calCNoH3 : 4 == jigID ? calCNoH4 : calCNoH1
                                        , 2 == jigID ? calCNoL2 : 3 == jigID ? calCNoL3 : 4 == jigID ? calCNoL4 : calCNoL1, string.Empty, string.Empty);
                    msPort.Close();
                    return -4;
                }

                // spanTime is at most 65000 here because the timeout branch returns first, so it
                // fits the bar's Maximum.
                SetTestProgressBar(jigID, (int)spanTime);
                ModuleSerialPort.GPS_NMEA_INFO gpsInfo = msPort.NMEAInfo;
                int cntAH = 0;
                int cntAL = 0;
                System.Text.StringBuilder scStrH = new System.Text.StringBuilder();
                System.Text.StringBuilder scStrL = new System.Text.StringBuilder();
                // Fewer than six reported satellites leaves both counts at zero, so polling
                // continues.
                if (gpsInfo.SatelliteIDs.Count >= 6)
                {
                    for (int i = 0; i < 3; ++i)
                    {
                        for (int j = 0; j < gpsInfo.SatelliteIDs.Count; ++j)
                        {
                            if (gpsInfo.SatelliteIDs[j] == satelliteSCIDs[i])
                            {
                                if (1 == jigID)
                                {
                                    if (gpsInfo.CNos[j] >= calCNoH1[0] && gpsInfo.CNos[j] <= calCNoH1[1])
                                    {
                                        ++cntAH;
                                    }
                                }
                                else if (2 == jigID)
                                {
                                    if (gpsInfo.CNos[j] >= calCNoH2[0] && gpsInfo.CNos[j] <= calCNoH2[1])
                                    {
                                        ++cntAH;
                                    }
                                }
                                else if (3 == jigID)
                                {
                                    if (gpsInfo.CNos[j] >= calCNoH3[0] && gpsInfo.CNos[j] <= calCNoH3[1])
                                    {
                                        ++cntAH;
                                    }
                                }
                                else if (4 == jigID)
                                {
                                    if (gpsInfo.CNos[j] >= calCNoH4[0] && gpsInfo.CNos[j] <= calCNoH4[1])
                                    {
                                        ++cntAH;
                                    }
                                }
                                // Every matching satellite is logged on every pass, so the log
                                // grows while the test waits.
                                DisplayMessage(jigID, string.Format("H_{0}:{1}", gpsInfo.SatelliteIDs[j], gpsInfo.CNos[j]), Color.Black);
                                scStrH.Append(string.Format("{0}_{1};", gpsInfo.SatelliteIDs[j], gpsInfo.CNos[j]));
                            }
                        }
                    }

                    for (int i = 3; i < 6; ++i)
                    {
                        for (int j = 0; j < gpsInfo.SatelliteIDs.Count; ++j)
                        {
                            if (gpsInfo.SatelliteIDs[j] == satelliteSCIDs[i])
                            {
                                if (1 == jigID)
                                {
                                    if (gpsInfo.CNos[j] >= calCNoL1[0] && gpsInfo.CNos[j] <= calCNoL1[1])
                                    {
                                        ++cntAL;
                                    }
                                }
                                else if (2 == jigID)
                                {
                                    if (gpsInfo.CNos[j] >= calCNoL2[0] && gpsInfo.CNos[j] <= calCNoL2[1])
                                    {
                                        ++cntAL;
                                    }
                                }
                                else if (3 == jigID)
                                {
                                    if (gpsInfo.CNos[j] >= calCNoL3[0] && gpsInfo.CNos[j] <= calCNoL3[1])
                                    {
                                        ++cntAL;
                                    }
                                }
                                else if (4 == jigID)
                                {
                                    if (gpsInfo.CNos[j] >= calCNoL4[0] && gpsInfo.CNos[j] <= calCNoL4[1])
                                    {
                                        ++cntAL;
                                    }
                                }
                                DisplayMessage(jigID, string.Format("L_{0}:{1}", gpsInfo.SatelliteIDs[j], gpsInfo.CNos[j]), Color.Black);
                                scStrL.Append(string.Format("{0}_{1};", gpsInfo.SatelliteIDs[j], gpsInfo.CNos[j]));
                            }
                        }
                    }
                }

                // A pass needs at least two of the three H satellites and two of the three L
                // satellites in range. For example, with window {38, 44}, H readings 40, 45 and 39
                // count 2.
                if (cntAH >= 2 && cntAL >= 2)
                {
                    //1 2 3 4 -- jigID
                    if (1 == jigID)
                    {
                        SqliteDLTestRecordTableHelper.UpdateTestRecord(true, sn, calGPSPowerH, calGPSPowerL
                                        , calCNoH1, calCNoL1, scStrH.ToString(), scStrL.ToString());
                    }
                    else if (2 == jigID)
                    {
                        SqliteDLTestRecordTableHelper.UpdateTestRecord(true, sn, calGPSPowerH, calGPSPowerL
                                        , calCNoH2, calCNoL2, scStrH.ToString(), scStrL.ToString());
                    }
                    else if (3 == jigID)
                    {
                        SqliteDLTestRecordTableHelper.UpdateTestRecord(true, sn, calGPSPowerH, calGPSPowerL
                                        , calCNoH3, calCNoL3, scStrH.ToString(), scStrL.ToString());
                    }
                    else if (4 == jigID)
                    {
                        SqliteDLTestRecordTableHelper.UpdateTestRecord(true, sn, calGPSPowerH, calGPSPowerL
                                        , calCNoH4, calCNoL4, scStrH.ToString(), scStrL.ToString());
                    }
                    break;
                }
            }
            // Reached only after a pass. The bar is filled to its Maximum before 0 is returned.
            msPort.Close();
            SetTestProgressBar(jigID, timeout);
            return 0;
        }

        /// <summary>
        /// Callback init message
        /// </summary>
        /// <param name="initMessage">string</param>
        /// <param name="isOk">bool</param>
        /// <param name="usrArg">IntPtr</param>
        private void GPIBInitCallbackFunc(string initMessage, bool isOk, IntPtr usrArg)
        {
            // Shows the init message in a message box.
            MessageBox.Show(initMessage);
        }

        /// <summary>
        /// Update test progress bar
        /// </summary>
        /// <param name="id"></param>
        /// <param name="step"></param>
        private void SetTestProgressBar(int id, int step)
        {
            // id outside 1 to 4 changes no bar. step must stay within 0 to 65000, the bars' range.
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    switch (id)
                    {
                        case 1:
                            {
                                testProgressBar1.Value = step;
                                break;
                            }
                        case 2:
                            {
                                testProgressBar2.Value = step;
                                break;
                            }
                        case 3:
                            {
                                testProgressBar3.Value = step;
                                break;
                            }
                        case 4:
                            {
                                testProgressBar4.Value = step;
                                break;
                            }
                    }
                }
                )
            );
        }

        /// <summary>
        /// Check kernel version
        /// </summary>
        /// <param name="portName">port name</param>
        /// <param name="jigID">jig id</param>
        /// <returns>true-ok,false-meeting error</returns>
        private bool CheckKernelVersion(string portName, int jigID)
        {
            // The module's reported kernel must equal the work order's kernelVersion in upper
            // case. The using statement disposes the port on both paths.
            using (ModuleSerialPort modulePort = new ModuleSerialPort(portName, 9600, "NO"))
            {
                string kernel = modulePort.ReadGPSKernelVersion(MyEnum.GPSPlatform.MTK);
                if (!kernel.Equals(this.kernelVersion.ToUpper()))
                {
                    DisplayMessage(jigID, string.Format("模块内核版本{0}与工单中{1}不一致！", kernel, kernelVersion), Color.Red);
                    return false;
                }
                DisplayMessage(jigID, "内核版本检查PASS", Color.Black);
                modulePort.Close();
                return true;
            }
        }

        /// <summary>
        /// 工单信息导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 工单信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // On OK, all work-order fields and their labels are replaced. CheckEnvironment and
            // CheckKernelVersion use the new values on the next start.
            using (LoadMOForm loadMoForm = new LoadMOForm())
            {
                if (loadMoForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.moNumber = loadMoForm.MONumber;
                    this.series = loadMoForm.Series;
                    this.type = loadMoForm.Type;
                    this.status = loadMoForm.Status;
                    this.pn = loadMoForm.PN;
                    this.oc = loadMoForm.OC;
                    this.dlVersion = loadMoForm.DLVersion;
                    this.kernelVersion = loadMoForm.KernelVersion;
                    this.testStationQuantity = loadMoForm.TestStationQuantity;
                    moLabel.Text = this.moNumber;
                    typeLabel.Text = this.type;
                    ocLabel.Text = this.oc;
                    kernelVersionText.Text = this.kernelVersion;
                }
            }
        }

        /// <summary>
        /// Channels 2 to 4 can be calibrated only after the main channel has power values. After
        /// OK, isGPSSignalOpen is cleared so the next start reopens the signal.
        /// </summary>
        private void 校准夹具2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (calGPSPowerH == 0 || calGPSPowerL == 0)
            {
                MessageBox.Show("请先校准主通道！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (CalForm calFormDlg = new CalForm())
            {
                calFormDlg.SetValue(plcProtocol, plcMode, 2);
                if (calFormDlg.ShowDialog() == DialogResult.OK)
                {
                    isGPSSignalOpen = false;
                }
            }
        }

        private void 校准夹具1主通道ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //这里需要校准之前先 InitGPSBoardComm
            int gpibNum = Convert.ToInt32(CommonFunction.GetAppConfig("GPIBNumber", parasConfigFilePath));
            int gpibAddr = Convert.ToInt32(CommonFunction.GetAppConfig("GPIBAddress", parasConfigFilePath));
            // A GPIB tester is initialised from the GPIBNumber and GPIBAddress keys before
            // main-channel calibration, and calibration is skipped if that fails.
            if (INSTRUMENT_TYPE.GPIB == testInstrument)
            {
                if (!MyNI.GPSInstrumentHelper.InitGPSTester(gpibNum, gpibAddr, 0, IgnoreGPIBInitMessage, IntPtr.Zero))
                {
                    MessageBox.Show("初始化GPIB仪器失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // CalForm gets the PLC link, the mode and the jig number. An OK result clears
            // isGPSSignalOpen, as for the other jigs.
            using (CalForm calFormDlg = new CalForm())
            {
                calFormDlg.SetValue(plcProtocol, plcMode, 1);
                if (calFormDlg.ShowDialog() == DialogResult.OK)
                {
                    isGPSSignalOpen = false;
                }
            }
        }

        private void 校准夹具3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (calGPSPowerH == 0 || calGPSPowerL == 0)
            {
                MessageBox.Show("请先校准主通道！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (CalForm calFormDlg = new CalForm())
            {
                calFormDlg.SetValue(plcProtocol, plcMode, 3);
                if (calFormDlg.ShowDialog() == DialogResult.OK)
                {
                    isGPSSignalOpen = false;
                }
            }
        }

        private void 校准夹具4ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (calGPSPowerH == 0 || calGPSPowerL == 0)
            {
                MessageBox.Show("请先校准主通道！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (CalForm calFormDlg = new CalForm())
            {
                calFormDlg.SetValue(plcProtocol, plcMode, 4);
                if (calFormDlg.ShowDialog() == DialogResult.OK)
                {
                    isGPSSignalOpen = false;
                }
            }
        }

        /// <summary>
        /// Opening needs the main channel's power values. On success the open state lets
        /// CheckEnvironment skip reopening.
        /// </summary>
        private void 开启GPS仪器信号输出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (calGPSPowerH == 0 || calGPSPowerL == 0)
            {
                MessageBox.Show("仪器未校准！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (GPSInstrument.OpenGPS(calGPSPowerH, calGPSPowerL, ref satelliteSCIDs, null, waveFilePath))
            {
                isGPSSignalOpen = true;
            }
            else
            {
                MessageBox.Show("打开GPS信号输出是失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only a successful close clears the flag, so a failed close still counts as open.
        /// </summary>
        private void 关闭GPS仪器信号输出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GPSInstrument.CloseGPS())
            {
                isGPSSignalOpen = false;
            }
            else
            {
                MessageBox.Show("关闭GPS信号输出是失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows the firmware form modally without restarting, unlike the 下载 item's handler.
        /// </summary>
        private void 加载软件版本文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (DownloadFWForm loadFileForm = new DownloadFWForm())
            {
                loadFileForm.ShowDialog();
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke, so counters and labels change together. Any id
        /// other than 1 to 3 counts as channel 4.
        /// </summary>
        private void CountDLTotal(int id)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    if (1 == id)
                    {
                        ++this.dlTotalCount1;
                        dlTotalLabel1.Text = this.dlTotalCount1.ToString();
                    }
                    else if (2 == id)
                    {
                        ++this.dlTotalCount2;
                        dlTotalLabel2.Text = this.dlTotalCount2.ToString();
                    }
                    else if (3 == id)
                    {
                        ++this.dlTotalCount3;
                        dlTotalLabel3.Text = this.dlTotalCount3.ToString();
                    }
                    else
                    {
                        ++this.dlTotalCount4;
                        dlTotalLabel4.Text = this.dlTotalCount4.ToString();
                    }

                }));

        }

        private void CountTestTotal(int id)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    if (1 == id)
                    {
                        ++this.testTotalCount1;
                        testTotalLabel1.Text = this.testTotalCount1.ToString();
                    }
                    else if (2 == id)
                    {
                        ++this.testTotalCount2;
                        testTotalLabel2.Text = this.testTotalCount2.ToString();
                    }
                    else if (3 == id)
                    {
                        ++this.testTotalCount3;
                        testTotalLabel3.Text = this.testTotalCount3.ToString();
                    }
                    else
                    {
                        ++this.testTotalCount4;
                        testTotalLabel4.Text = this.testTotalCount4.ToString();
                    }

                }));

        }

        /// <summary>
        /// Fail counters follow the same rules as the totals, including the channel 4 fallback.
        /// </summary>
        private void CountDLFail(int id)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    if (1 == id)
                    {
                        this.dlFailCount1 += 1;
                        dlFailLabel1.Text = this.dlFailCount1.ToString();
                    }
                    else if (2 == id)
                    {
                        this.dlFailCount2 += 1;
                        dlFailLabel2.Text = this.dlFailCount2.ToString();
                    }
                    else if (3 == id)
                    {
                        this.dlFailCount3 += 1;
                        dlFailLabel3.Text = this.dlFailCount3.ToString();
                    }
                    else
                    {
                        this.dlFailCount4 += 1;
                        dlFailLabel4.Text = this.dlFailCount4.ToString();
                    }

                }));
        }

        private void CountTestFail(int id)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    if (1 == id)
                    {
                        this.testFailCount1 += 1;
                        testFailLabel1.Text = this.testFailCount1.ToString();
                    }
                    else if (2 == id)
                    {
                        this.testFailCount2 += 1;
                        testFailLabel2.Text = this.testFailCount2.ToString();
                    }
                    else if (3 == id)
                    {
                        this.testFailCount3 += 1;
                        testFailLabel3.Text = this.testFailCount3.ToString();
                    }
                    else
                    {
                        this.testFailCount4 += 1;
                        testFailLabel4.Text = this.testFailCount4.ToString();
                    }

                }));
        }

        /// <summary>
        /// Pass rate is (total - fail) / total * 100, rounded to two places. For example, total 8
        /// and fail 1 gives 87.5%, and total 3 and fail 1 gives 66.67%.
        /// </summary>
        private void CountDLRate(int id)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    if (1 == id)
                    {
                        dlPassRateLabel1.Text = Math.Round((((double)dlTotalCount1 - this.dlFailCount1) / this.dlTotalCount1) * 100, 2).ToString() + "%";
                    }
                    else if (2 == id)
                    {
                        dlPassRateLabel2.Text = Math.Round((((double)dlTotalCount2 - this.dlFailCount2) / this.dlTotalCount2) * 100, 2).ToString() + "%";
                    }
                    else if (3 == id)
                    {
                        dlPassRateLabel3.Text = Math.Round((((double)dlTotalCount3 - this.dlFailCount3) / this.dlTotalCount3) * 100, 2).ToString() + "%";
                    }
                    else
                    {
                        dlPassRateLabel4.Text = Math.Round((((double)dlTotalCount4 - this.dlFailCount4) / this.dlTotalCount4) * 100, 2).ToString() + "%";
                    }

                }));
        }

        /// <summary>
        /// Same formula for tests. CountTestTotal runs before the test, so the total is at least 1
        /// when this runs.
        /// </summary>
        private void CountTestRate(int id)
        {
            this.Invoke(new System.Windows.Forms.MethodInvoker(()
                =>
                {
                    if (1 == id)
                    {
                        testPassRateLabel1.Text = Math.Round((((double)testTotalCount1 - this.testFailCount1) / this.testTotalCount1) * 100, 2).ToString() + "%";
                    }
                    else if (2 == id)
                    {
                        testPassRateLabel2.Text = Math.Round((((double)testTotalCount2 - this.testFailCount2) / this.testTotalCount2) * 100, 2).ToString() + "%";
                    }
                    else if (3 == id)
                    {
                        testPassRateLabel3.Text = Math.Round((((double)testTotalCount3 - this.testFailCount3) / this.testTotalCount3) * 100, 2).ToString() + "%";
                    }
                    else
                    {
                        testPassRateLabel4.Text = Math.Round((((double)testTotalCount4 - this.testFailCount4) / this.testTotalCount4) * 100, 2).ToString() + "%";
                    }

                }));
        }
    }
}
