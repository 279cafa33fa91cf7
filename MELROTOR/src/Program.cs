/*
 * Starts the application: installs crash handlers, loads language, antenna and project settings,
 * applies the chosen UI and number cultures, then shows the main window. Both crash handlers
 * append the exception message and stack trace to ErrorLogs.txt beside the executable, show a
 * notice in Chinese or English depending on Document.lang, and end the process.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.IO;
using AntennaAndReceiver;

namespace MELROTOR
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        { 
            // Both handlers are attached first so that exceptions in the loading steps below are
            // logged too. Application.ThreadException covers exceptions on the Windows Forms UI
            // thread, and AppDomain.UnhandledException covers the rest.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Document.ReadLang();

            string filePath = Application.ExecutablePath;
            // This keeps the folder with its trailing backslash, e.g. "C:\App\MELROTOR.exe" gives
            // "C:\App\". File names are then appended directly.
            filePath = filePath.Substring(0, filePath.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            // Antenna.Read runs before the thread cultures are set below, so any parsing it does
            // uses the culture the process started with. Document.Read and ReadLastProject run
            // afterwards, under the culture from GetThreadLanguageString.
            Antenna.Read(filePath);

            //设置控件文字语言
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(Document.GetUILanguageString());
            
            //设置数据格式语言
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(Document.GetThreadLanguageString());//程序输入输出数据都是以C#变量方式，而非本地化数字。

            Document.Read();
            Document.ReadLastProject();

            if (Document.IsAbroad)
            {
                Document.CheckAuthorize();
            }

            // Application.Run returns, and Main ends, when this form closes.
            Application.Run(frmMain.Instance);
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            string filePath = Application.ExecutablePath;
            filePath = filePath.Substring(0, filePath.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            System.IO.StreamWriter sw = new StreamWriter(filePath + "ErrorLogs.txt", true);
            // Each handler writes its own banner, '=' here and '>'/'<' in the other, so the log
            // shows which path caught the error. The writer appends, creating the file if it is
            // absent.
            sw.WriteLine("=====================================" + DateTime.Now.ToString() + "=====================================");
            sw.WriteLine(e.Exception.Message);
            sw.WriteLine(" ");
            sw.WriteLine(e.Exception.StackTrace);
            sw.Close();

            // A lang of 0 selects the Chinese message; any other value selects English.
            if (Document.lang == 0)
            {
                MessageBox.Show(@"软件错误崩溃! 请将错误log文件发送至技术支持邮箱! 错误log文件路径: " + filePath + "ErrorLogs.txt");
            }
            else
            {
                MessageBox.Show(@"Error occur! Please send the Error log file to technical supporting mailbox! Path of Error log file: " + filePath + "ErrorLogs.txt");
            }
            // Environment.Exit ends the process with the current exit code, so the application
            // does not carry on after a logged crash.
            Environment.Exit(Environment.ExitCode);
            Application.Exit();
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            string filePath = Application.ExecutablePath;
            filePath = filePath.Substring(0, filePath.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            System.IO.StreamWriter sw = new StreamWriter(filePath + "ErrorLogs.txt", true);
            sw.WriteLine(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>" + DateTime.Now.ToString() + "<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<");

            // ExceptionObject is typed as object, so it is cast to reach Message and StackTrace.
            Exception ex = (Exception)e.ExceptionObject;
            sw.WriteLine(ex.Message);
            sw.WriteLine(" ");
            sw.WriteLine(ex.StackTrace);
            sw.Close();

            if (Document.lang == 0)
            {
                MessageBox.Show(@"软件错误崩溃! 请将错误log文件发送至技术支持邮箱! 错误log文件路径: " + filePath + "ErrorLogs.txt");
            }
            else
            {
                MessageBox.Show(@"Error occur! Please send the Error log file to technical supporting mailbox! Path of Error log file: " + filePath + "ErrorLogs.txt");
            }
            Environment.Exit(Environment.ExitCode);
            Application.Exit();
        }
    }
}
