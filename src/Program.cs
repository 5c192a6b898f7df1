/*
 * Starts the Windows Forms application with MainForm after routing unhandled exceptions to error
 * message boxes. UI-thread exceptions go to Application_ThreadException, which reports them and
 * lets the message loop keep running. Exceptions from other threads go to
 * CurrentDomain_UnhandledException. An exception that escapes the try in Main is shown in a box
 * and then ends the process.
 */
using System;
using System.Windows.Forms;
using System.Threading;
namespace ObnoNor
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {            
            try
            {
                // This must run before any window is created, or it throws
                // InvalidOperationException. With CatchException, UI-thread exceptions are raised
                // as ThreadException instead of tearing down the message loop.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                //处理UI线程异常  
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                //处理非UI线程异常  
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                Application.EnableVisualStyles();
                // This must also come before the first window is created.
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
            catch (Exception exc)
            {
                string str = string.Empty;

                string datetime = "出现应用程序未处理的异常：" + DateTime.Now.ToString() + "\r\n";

                if (exc != null)
                {
                    str = string.Format(datetime + "异常类型：{0}\r\n异常消息：{1}\r\n异常信息：{2}\r\n", exc.GetType().Name, exc.Message, exc.StackTrace);
                }
                else
                {
                    str = string.Format("应用程序线程错误:{0}", exc);
                }
                System.Windows.Forms.MessageBox.Show(str, "系统错误:保存此窗口信息, 联系工具开发者，后重启该工具!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Exits with the current Environment.ExitCode, which is 0 unless something has set
                // it.
                Environment.Exit(Environment.ExitCode);
            }
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {

            string str = "";
            string datetime = "出现应用程序未处理的异常：" + DateTime.Now.ToString() + "\r\n";
            Exception error = e.Exception;
            if (error != null)
            {
                str = string.Format(datetime + "异常类型：{0}\r\n异常消息：{1}\r\n异常信息：{2}\r\n", error.GetType().Name, error.Message, error.StackTrace);
            }
            else
            {
                str = string.Format("应用程序线程错误:{0}", e);
            }
            // When the box is closed the handler returns and the application keeps processing
            // messages.
            System.Windows.Forms.MessageBox.Show(str, "系统错误:请勿关闭此窗口!", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            string str = "";
            // ExceptionObject is typed object, so a thrown non-Exception value makes the cast null
            // and takes the else branch.
            Exception error = e.ExceptionObject as Exception;
            string datetime = "出现应用程序未处理的异常：" + DateTime.Now.ToString() + "\r\n";
            if (error != null)
            {
                str = string.Format(datetime + "Application UnhandledException:{0};\n\r堆栈信息:{1}", error.Message, error.StackTrace);
            }
            else
            {
                str = string.Format("Application UnhandledError:{0}", e);
            }
            // This only reports the error. When e.IsTerminating is true, the process still ends
            // after the handler returns.
            System.Windows.Forms.MessageBox.Show(str, "系统错误:请勿关闭此窗口!", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
