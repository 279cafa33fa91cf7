/*
 * Starts the Windows Forms program and runs frmMain. First it may pick the culture from the first
 * line of Settings.txt, which sits beside the executable. Errors are appended to ErrorLogs.txt in
 * the same folder. A startup error is written by the catch block in Main. A later error goes to
 * one of two global handlers, which write it and then end the process.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

namespace SP3Gate
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // UnhandledException catches exceptions on any thread, such as the download worker
            // threads. ThreadException catches exceptions raised in the forms message loop. Both
            // are registered before anything else can fail.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                //判断系统语言
                string strApp = Application.ExecutablePath;
                // Keeps the directory with its trailing backslash, so "C:\App\SP3Gate.exe" becomes
                // "C:\App\" and file names can be appended directly.
                strApp = strApp.Substring(0, strApp.LastIndexOf("\\") + 1);

                //判断设置文件是否存在
                if (System.IO.File.Exists(strApp + "Settings.txt"))
                {
                    System.IO.StreamReader file = new System.IO.StreamReader(strApp + "Settings.txt");
                    string strLanguage = "";
                    // Only the first line is read, and the value is the text after its first '=';
                    // "Language=1" gives "1". A line with no '=' throws IndexOutOfRangeException,
                    // and non-numeric text makes int.Parse throw. Either one lands in the catch
                    // below, which logs it, so Application.Run is never reached.
                    strLanguage = file.ReadLine().Split('=')[1];
                    file.Close();

                    // An empty value, or a code outside 0 to 4, leaves the system cultures in
                    // place.
                    if (strLanguage != "")
                    {
                        int iLanguage = int.Parse(strLanguage);
                        // Only Chinese changes both cultures. For codes 2 to 4, CurrentUICulture
                        // selects the translated resources while CurrentCulture stays "en", so
                        // numbers and dates, such as the times in MailBox messages, are formatted
                        // in English.
                        if (iLanguage == 0)  //中文
                        {
                            System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("zh-cn");
                            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("zh-cn");
                        }
                        else if (iLanguage == 1)  //英文
                        {
                            System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("en");
                            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en");
                        }
                        else if (iLanguage == 2)  //俄语
                        {
                            System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("ru");
                            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en");
                        }
                        else if (iLanguage == 3)  //葡萄牙语
                        {
                            System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("pt");
                            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en");
                        }
                        else if (iLanguage == 4)  //西班牙
                        {
                            System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("es-AR");
                            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en");
                        }
                    }
                }

	            Application.Run(new frmMain());
            }
            catch (Exception ex)
            {
                string strApp = Application.ExecutablePath;
                strApp = strApp.Substring(0, strApp.LastIndexOf("\\") + 1);

                // Opened with append set to true, so the log grows across runs and the file is
                // created if it does not exist.
                System.IO.StreamWriter sw = new System.IO.StreamWriter(strApp + "ErrorLogs.txt", true);
                // The dashed header marks errors caught in Main; the other handlers use '=' and
                // '>' headers. Only the message is written, not the stack trace.
                sw.WriteLine("-------------------------------------------" + System.DateTime.Now.ToString() + "-------------------------------------------------");
                sw.Write(ex.Message);
                sw.WriteLine(System.Environment.NewLine);
                sw.Close();
            }
        }

        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            string strApp = Application.ExecutablePath;
            strApp = strApp.Substring(0, strApp.LastIndexOf("\\") + 1);

            System.IO.StreamWriter sw = new System.IO.StreamWriter(strApp + "ErrorLogs.txt", true);
            sw.WriteLine("=====================================" + System.DateTime.Now.ToString() + "=====================================");
            sw.Write(e.Exception.Message);
            sw.WriteLine(System.Environment.NewLine);
            sw.Close();

            // Ends the process at once with the current exit code, once the log file has been
            // closed.
            System.Environment.Exit(System.Environment.ExitCode);
            Application.Exit();
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            string strApp = Application.ExecutablePath;
            strApp = strApp.Substring(0, strApp.LastIndexOf("\\") + 1);

            System.IO.StreamWriter sw = new System.IO.StreamWriter(strApp + "ErrorLogs.txt", true);
            sw.WriteLine(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>" + System.DateTime.Now.ToString() + "<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<");
            // Writes the whole exception object through ToString, which for an Exception includes
            // its type and stack trace, unlike the other two handlers.
            sw.Write(e.ExceptionObject);
            sw.WriteLine(System.Environment.NewLine);
            sw.Close();

            System.Environment.Exit(System.Environment.ExitCode);
            Application.Exit();
        }
    }
}
