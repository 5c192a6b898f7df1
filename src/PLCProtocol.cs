/*
 * Drives a controller over a serial port using short hex frames, and logs every frame sent and
 * received to protocolLog.txt in the current directory. Command methods clear a shared receive
 * buffer, write a hex frame and poll the buffer until the expected reply appears or the timeout
 * runs out; they reopen the port if it has closed. Incoming bytes arrive on the serial port's
 * receive event, are turned back into hex text and appended to that buffer. Frames that carry
 * status codes 12 to 16 are also parsed into a per-channel status table, which is shown on a
 * status label when one was supplied.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ObnoNor
{
    /// <summary>
    /// Owns one SerialPort and one append-mode log writer, both created by the constructors and
    /// closed by Dispose or the finalizer.
    /// </summary>
    public class PLCProtocol : IDisposable
    {
        /// <summary>
        /// CheckStatus maps reply codes 12 to 16 to Standby through Error; only QueryStatus returns
        /// Timeout, and only when no reply arrives in time.
        /// </summary>
        public enum Status
        {
            Standby = 0, Loaded, Working, Finish, Error, Timeout
        }
        /// <summary>
        /// Keyed by the channel number parsed from a status frame and written from the receive
        /// thread; a channel's entry is added on its first report and overwritten by later ones.
        /// </summary>
        public Dictionary<int, Status> plcStatus = new Dictionary<int, Status>();

        private SerialPort sp;
        /// <summary>
        /// Hex text of everything received since a command last cleared it; the wait loops and
        /// CheckStatus both scan it.
        /// </summary>
        private String resultContainer = String.Empty;
        /// <summary>
        /// Guards resultContainer: the receiving thread appends to it while a command clears it.
        /// </summary>
        private readonly object containerLock = new object();

        private String port = "COM1";     //默认参数
        private Int32 baudrate = 19200;   //默认参数
        /// <summary>
        /// OpenPort maps 1 to One, 1.5 to OnePointFive and any other value to Two.
        /// </summary>
        private float stopBit = 1;     //默认参数
        /// <summary>
        /// "NO", "SW" and "HW" select None, XOnXOff and RequestToSend; any other value leaves the
        /// port's handshake unchanged.
        /// </summary>
        private String flowControl = "NO";  //默认参数

        private StreamWriter sw = null;
        /// <summary>
        /// Milliseconds allowed per reply for commands that send; the wait-only methods pass 0
        /// instead, which waits without limit.
        /// </summary>
        private Int32 timeout = 2000;
        /// <summary>
        /// Set only by the label constructor; when it is null, CheckStatus skips the UI update.
        /// </summary>
        private ToolStripStatusLabel statusLabel;

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public PLCProtocol() : this("COM1") { }

        /// <summary>
        /// 带参构造函数
        /// </summary>
        /// <param name="portName">串口</param>
        public PLCProtocol(string portName) : this(portName, 19200) { }

        /// <summary>
        /// Fixes the baud rate at 19200 and keeps the label for status display; the port is not
        /// opened until OpenPort or a command needs it.
        /// </summary>
        public PLCProtocol(string portName, ref ToolStripStatusLabel label)
        {
            this.port = portName;
            this.baudrate = 19200;
            this.sp = new SerialPort();
            string currentDirectory = Environment.CurrentDirectory;
            // The second argument opens the log in append mode, so each run adds to the same file.
            this.sw = new StreamWriter(System.IO.Path.Combine(currentDirectory, "protocolLog.txt"), true);
            statusLabel = label;
        }

        /// <summary>
        /// Does not set a status label, so status changes are tracked in plcStatus but never
        /// displayed.
        /// </summary>
        public PLCProtocol(string portName, Int32 baud)
        {
            this.port = portName;
            this.baudrate = baud;
            this.sp = new SerialPort();
            string currentDirectory = Environment.CurrentDirectory;
            this.sw = new StreamWriter(System.IO.Path.Combine(currentDirectory, "protocolLog.txt"), true);
        }

        /// <summary>
        /// Calls Dispose at collection as well, so the close calls may run twice; Dispose ignores
        /// any exception they raise.
        /// </summary>
        ~PLCProtocol()
        {
            this.Dispose();
        }
        public void Dispose()
        {
            try
            {
                sp.Close();
                sw.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 打开串口
        /// </summary>
        public Boolean OpenPort()
        {
            try
            {
                sp.PortName = this.port;
                sp.BaudRate = this.baudrate;
                // For example, a stopBit of 2 or 0 both give StopBits.Two.
                sp.StopBits = this.stopBit == 1 ? StopBits.One : this.stopBit == 1.5 ? StopBits.OnePointFive : StopBits.Two;
                sp.DataBits = 8;
                if (this.flowControl.Equals("NO"))
                {
                    sp.Handshake = Handshake.None;
                }
                else if (this.flowControl.Equals("SW"))
                {
                    sp.Handshake = Handshake.XOnXOff;
                }
                else if (this.flowControl.Equals("HW"))
                {
                    sp.Handshake = Handshake.RequestToSend;
                }
                // The encoding affects only text reads and writes; this class reads and writes raw
                // bytes.
                sp.Encoding = Encoding.GetEncoding("GBK");//串口通讯编码
                // Removing the handler before adding it keeps a single subscription when OpenPort
                // runs again, as the wait loops do after the port closes.
                sp.DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);
                sp.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
                sp.NewLine = "\r\n";
                // Open throws if the port is missing or busy; the catch then closes it and returns
                // false.
                sp.Open();
                
                if (sp.IsOpen)
                {
                    return true;
                }
                else
                {
                    sp.Close();
                    return false;
                }
            }
            catch
            {
                sp.Close();
                return false;
            }
        }

        /// <summary>
        /// 判断端口是否打开
        /// </summary>
        /// <returns>端口打开返回true</returns>
        public Boolean IsOpen()
        {
            if (sp.IsOpen)
            {
                return true;
            }
            else
                return false;
        }


        /// <summary>
        /// Runs on the serial port's event thread, not the caller's. Each call appends the new
        /// chunk, then may reparse the whole buffer, so status frames already seen are applied
        /// again.
        /// </summary>
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string result = ReadPortWithHexFunc();
            lock (containerLock) resultContainer += result;

            // A coarse test that only checks whether a status code appears anywhere; the regex in
            // CheckStatus decides which frames count.
            if (resultContainer.StartsWith("FF")
                && (resultContainer.Contains("1200") || resultContainer.Contains("1300") || resultContainer.Contains("1400") || resultContainer.Contains("1500") || resultContainer.Contains("1600")))
            {
                CheckStatus(resultContainer);
            }


            // Logs only the newly read chunk, marked R, next to the S lines written for sent
            // commands.
            string logStr = String.Format("[{0} R] {1}\r\n"
                            , DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss.fff]"), result);
            sw.Write(logStr);
            sw.Flush();

        }

        private string ReadPortWithHexFunc()
        {
            // Sized from BytesToRead at the moment of the call; bytes that arrive later are picked
            // up by the next receive event.
            byte[] byteRead = new byte[sp.BytesToRead];
            String recvString = String.Empty;
            int count = byteRead.Length;
            try
            {
                // Read may return fewer bytes than were waiting; only those are converted.
                count = sp.Read(byteRead, 0, count);
                recvString = CommonFunction.ByteToHexStr(byteRead, count);
               
            }
            catch (Exception ex)
            {
                // On a read error the method returns an empty string, so nothing is appended to
                // the buffer.
                CyvotorNLog.Debug(String.Format("Read port {0} except, {1}", sp.PortName, ex.Message));
            }
            return recvString;

        }
   
        /// <summary>
        /// Converts the hex text to bytes and writes them in one call; every caller checks that the
        /// port is open and reopens it first.
        /// </summary>
        public void WriteHexToPort(String hex)
        {
            byte[] write = new byte[100];
            try
            {
                write = CommonFunction.HexStrToHexByte(hex);

            }
            catch (Exception ex)
            {
                CyvotorNLog.Debug(String.Format("Write port failed! {0}", ex.Message));
            }
            sp.Write(write, 0, write.Length);

        }

        //发送命令并判断结果字符
        private Boolean ExecuteCommand(String cmd, String waitResult, Int32 timeout)
        {
            // Clears the buffer first so replies to earlier commands cannot satisfy this one. An
            // empty cmd sends nothing and only waits for a report from the controller. For
            // example, SetRobotMode sends FFFF0100 and returns true once FFFF0200 shows up, or
            // false after 2000 ms.
            lock (containerLock) resultContainer = String.Empty;
            DateTime oldDate = DateTime.Now;
            // The inner loop leaves only by returning, so the command is written once.
            while (true)
            {
                String logStr;
                if (!cmd.Equals(String.Empty))
                {
                    logStr = String.Format("[{0} S] {1}\r\n", DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss.fff]"), cmd);
                    sw.Write(logStr);
                    sw.Flush();
                    if (!IsOpen())
                    {
                        OpenPort();
                    }
                    WriteHexToPort(cmd);
                }
                while (true)
                {
                    if (!IsOpen())
                    {
                        OpenPort();
                    }
                    DateTime newDate = DateTime.Now;
                    // Both checks must pass before the expected reply is searched for, and the
                    // search ignores case; a buffer of "FFFF0200" passes, and so does any later
                    // frame in the same buffer.
                    if (resultContainer.StartsWith("FF") && resultContainer.Contains("00"))
                    {
                        if (resultContainer.ToLower().Contains(waitResult.ToLower()))
                        {
                            return true;
                        }
                    }
                    // A timeout of 0 skips this check, so the loop runs until the reply appears.
                    if (timeout != 0)
                    {
                        TimeSpan ts = newDate.Subtract(oldDate).Duration();
                        double r = ts.TotalMilliseconds;
                        if (r >= timeout)
                        {
                            return false;
                        }
                    }

                }
            }

        }

        

        /// <summary>
        /// Mode commands put FF where a channel number would go; in each pair used here, the reply
        /// code is the command code plus one.
        /// </summary>
        public Boolean SetRobotMode()
        {
            String cmd = "FFFF0100";
            String waitResult = "FFFF0200";
            return ExecuteCommand(cmd, waitResult, timeout);
        }

        public Boolean SetSemiAutomaticMode()
        {
            String cmd = "FFFF0300";
            String waitResult = "FFFF0400";
            return ExecuteCommand(cmd, waitResult, timeout);
        }


        public bool OpenScannerMode()
        {
            String cmd = "FFFF2000";
            String waitResult = "FFFF2100";
            return ExecuteCommand(cmd, waitResult, timeout);
        }

        public bool CloseScannerMode()
        {
            String cmd = "FFFF2200";
            String waitResult = "FFFF2300";
            return ExecuteCommand(cmd, waitResult, timeout);

        }

        /// <summary>
        /// Sends the status request code 11 for one channel and reads the answer from the buffer.
        /// If the helper turns channel 1 into "01", the request is FF011100 and a reply of FF011400
        /// gives Working.
        /// </summary>
        public Status QueryStatus(int channelID)
        {
            string channelIDHex = CommonFunction.ConvertDecimalToDoubleHex(channelID.ToString());
            string cmd = "FF" + channelIDHex + "1100";
            string standbyResult = "FF" + channelIDHex + "1200";
            string loadResult = "FF" + channelIDHex + "1300";
            string workingResult = "FF" + channelIDHex + "1400";
            string finishResult = "FF" + channelIDHex + "1500";
            string errorResult = "FF" + channelIDHex + "1600";
            // Cleared before sending so that only replies to this request are parsed.
            lock (containerLock) resultContainer = String.Empty;
            DateTime oldDate = DateTime.Now;

            String logStr = String.Format("[{0} S] {1}\r\n", DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss.fff]"), cmd);
            sw.Write(logStr);
            sw.Flush();
            if (!IsOpen())
            {
                OpenPort();
            }
            WriteHexToPort(cmd);
            while (true)
            {
                if (!IsOpen())
                {
                    OpenPort();
                }
                DateTime newDate = DateTime.Now;
                // Returns on the first buffer that looks like any reply, even one for another
                // channel; in that case no frame matches below and Standby is returned.
                if (resultContainer.StartsWith("FF") && resultContainer.Contains("00")) 
                {
                    Status status = Status.Standby;
                    // Cuts the buffer into 8-character frames from the start and ignores a
                    // trailing partial frame; the last matching frame wins, so "FF011400FF011500"
                    // gives Finish.
                    for (int i = 0; i < resultContainer.Length - 7; i += 8)
                    {
                        string result = resultContainer.Substring(i, 8);
                        if (result.ToLower().Contains(standbyResult.ToLower()))
                        {
                            status = Status.Standby;
                        }
                        else if (result.ToLower().Contains(loadResult.ToLower()))
                        {
                            status = Status.Loaded;
                        }
                        else if (result.ToLower().Contains(workingResult.ToLower()))
                        {
                            status = Status.Working;
                        }
                        else if (result.ToLower().Contains(finishResult.ToLower()))
                        {
                            status = Status.Finish;
                        }
                        else if (result.ToLower().Contains(errorResult.ToLower()))
                        {
                            status = Status.Error;
                        }
                    }
                    return status;
                    
                }
                // Unlike ExecuteCommand, this always uses the field timeout, so a missing reply
                // gives Status.Timeout.
                TimeSpan ts = newDate.Subtract(oldDate).Duration();
                double r = ts.TotalMilliseconds;
                if (r >= timeout) 
                {
                    return Status.Timeout;
                }


            }
        }

        /// <summary>
        /// Scans the text for frames of the form FF, two decimal digits, 1, one of 2 to 6, then 00,
        /// and records each match in plcStatus in order, so the last report for a channel wins.
        /// </summary>
        private void CheckStatus(String result)
        {
            if (!result.Equals(String.Empty))
            {
                MatchCollection matches = Regex.Matches(result, String.Format("FF{0}1{1}00", "\\d\\d", "[23456]{1}"));

                foreach (Match match in matches)
                {
                    // The two digits are read as hex, so "FF101400" sets channel 16 to Working,
                    // not channel 10.
                    int channelID = Convert.ToInt32(match.Value.Substring(2, 2), 16);
                    string status = match.Value.Substring(4, 2);
                    if (status.Equals("12"))
                    {
                        if (plcStatus.Keys.Contains(channelID))
                        {
                            plcStatus[channelID] = Status.Standby;
                        }
                        else plcStatus.Add(channelID, Status.Standby);

                    }
                    else if (status.Equals("13"))
                    {

                        if (plcStatus.Keys.Contains(channelID))
                        {
                            plcStatus[channelID] = Status.Loaded;
                        }
                        else plcStatus.Add(channelID, Status.Loaded);

                    }
                    else if (status.Equals("14"))
                    {

                        if (plcStatus.Keys.Contains(channelID))
                        {
                            plcStatus[channelID] = Status.Working;
                        }
                        else plcStatus.Add(channelID, Status.Working);

                    }
                    else if (status.Equals("15"))
                    {

                        if (plcStatus.Keys.Contains(channelID))
                        {
                            plcStatus[channelID] = Status.Finish;
                        }
                        else plcStatus.Add(channelID, Status.Finish);

                    }
                    else if (status.Equals("16"))
                    {

                        if (plcStatus.Keys.Contains(channelID))
                        {
                            plcStatus[channelID] = Status.Error;
                        }
                        else plcStatus.Add(channelID, Status.Error);

                    }
                    
                    if (statusLabel != null)
                    {
                        string text = String.Empty;
                        // Rebuilt from every known channel on each match, e.g. "1: Loaded 2:
                        // Standby ", and shown on the UI thread that owns the status bar.
                        foreach (KeyValuePair<int, Status> s in plcStatus)
                        {
                            text += s.Key + ": " + s.Value.ToString() + " ";
                        }
                        // BeginInvoke queues the update on the thread that owns the status bar and
                        // does not wait for it.
                        statusLabel.Owner.BeginInvoke(new MethodInvoker(() => statusLabel.Text = text));
                    }

                }
            }

        }

        /// <summary>
        /// Sends nothing and waits with no timeout for the channel's Loaded report (13), so it
        /// blocks until that report arrives and can only return true.
        /// </summary>
        public Boolean InsertModule(Int32 channelID)
        {
            string channelIDHex = CommonFunction.ConvertDecimalToDoubleHex(channelID.ToString());
            String waitResult = "FF" + channelIDHex + "1300";
            return ExecuteCommand(String.Empty, waitResult, 0);
        }

        /// <summary>
        /// Waits with no limit for a 1E frame from the channel; it sends nothing and can only
        /// return true.
        /// </summary>
        public Boolean PressStart(Int32 channelID)
        {
            string channelIDHex = CommonFunction.ConvertDecimalToDoubleHex(channelID.ToString());
            String waitResult = "FF" + channelIDHex + "1E00";
            return ExecuteCommand(String.Empty, waitResult, 0);
        }

        /// <summary>
        /// Sends code 05 and expects 06 within the timeout.
        /// </summary>
        public Boolean CloseJig(Int32 channelID)
        {
            string channelIDHex = CommonFunction.ConvertDecimalToDoubleHex(channelID.ToString());
            String cmd = "FF" + channelIDHex + "0500";
            String waitResult = "FF" + channelIDHex + "0600";
            return ExecuteCommand(cmd, waitResult, timeout);
        }

        /// <summary>
        /// Sends code 07 and expects 08 within the timeout.
        /// </summary>
        public Boolean OpenJig(Int32 channelID)
        {
            string channelIDHex = CommonFunction.ConvertDecimalToDoubleHex(channelID.ToString());
            String cmd = "FF" + channelIDHex + "0700";
            String waitResult = "FF" + channelIDHex + "0800";
            return ExecuteCommand(cmd, waitResult, timeout);
        }

        /// <summary>
        /// Waits with no limit for the channel's Standby report (12).
        /// </summary>
        public Boolean RemoveModule(Int32 channelID)
        {
            string channelIDHex = CommonFunction.ConvertDecimalToDoubleHex(channelID.ToString());
            String waitResult = "FF" + channelIDHex + "1200";
            return ExecuteCommand(String.Empty, waitResult, 0);
        }

        /// <summary>
        /// Sends code 1A and expects 1B within the timeout.
        /// </summary>
        public Boolean Open5V(Int32 channelID)
        {
            string channelIDHex = CommonFunction.ConvertDecimalToDoubleHex(channelID.ToString());
            String cmd = "FF" + channelIDHex + "1A00";
            String waitResult = "FF" + channelIDHex + "1B00";
            return ExecuteCommand(cmd, waitResult, timeout);
        }

        /// <summary>
        /// Sends code 1C and expects 1D within the timeout.
        /// </summary>
        public Boolean Close5V(Int32 channelID)
        {
            string channelIDHex = CommonFunction.ConvertDecimalToDoubleHex(channelID.ToString());
            String cmd = "FF" + channelIDHex + "1C00";
            String waitResult = "FF" + channelIDHex + "1D00";
            return ExecuteCommand(cmd, waitResult, timeout);
        }

        /// <summary>
        /// Powers the channel off, waits 200 ms, powers it on, then waits 300 ms before returning
        /// true. If Close5V fails, Open5V is never sent and the result is false.
        /// </summary>
        public bool RestartModule(Int32 channelID)
        {
            if (Close5V(channelID))
            {
                Thread.Sleep(200);
                if (Open5V(channelID))
                {
                    Thread.Sleep(300);
                    return true;
                }
            }
            return false;
        }

    }
}
