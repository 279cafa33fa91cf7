/*
 * Loads settings and antenna data from the executable's folder, sets the thread's cultures from
 * those settings, then runs the main form.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Globalization;
using AntennaAndReceiver;

namespace Convert2Rinex
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            
            string str = Application.ExecutablePath;
            // Keeps the path through its last backslash, so C:\a\b.exe becomes C:\a\, to which
            // file names are then appended.
            str = str.Substring(0, str.LastIndexOf("\\") + 1);
            if (File.Exists(str + "Con2RinexSettings.txt") == false)
            {
                // Without a settings file, only the language is set before the cultures are chosen
                // below.
                Document.lang = 0x01;
            }
            else
            {
                StreamReader sr = new StreamReader(str + "Con2RinexSettings.txt");
                try
                {
                    Document.Read(sr);
                }
                catch (Exception e)
                {
                    // Errors are shown, not rethrown, so startup continues; the reader is closed
                    // either way.
                    MessageBox.Show(e.Message);
                }
                finally
                { sr.Close(); }
            }

            str = Application.ExecutablePath;
            str = str.Substring(0, str.LastIndexOf("\\") + 1);
            
            AntennaAndReceiver.Antenna.Read(str);

            // Set before Form1 is built so its localized resources use the chosen UI language.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(Document.GetUILanguageString());
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(Document.GetThreadLanguageString());
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            
            Application.Run(new Form1());
        }
    }
}
