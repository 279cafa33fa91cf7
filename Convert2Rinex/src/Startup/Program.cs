/*
 * Starts the application: loads saved settings from the program folder, sets the thread's culture
 * from the chosen language, initialises the GPS time object and then runs the main form.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Threading;
using System.Globalization;
using Convert2Rinex;

namespace Startup
{
    static class Program
    {
        
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string exepath = Application.ExecutablePath;
            // Keeps the folder part including the trailing backslash, e.g. "C:\Tools\app.exe"
            // becomes "C:\Tools\".
            exepath = exepath.Substring(0, exepath.LastIndexOf(@"\") + 1);
            // Without a settings file, language 1 is used.
            if (File.Exists(exepath + @"Con2RinexSettings.txt"))
            {
                StreamReader sr = new StreamReader(exepath + @"Con2RinexSettings.txt");
                try
                {
                    Document.Read(sr);
                }
                catch (Exception ex)
                {
                    // A read error is only shown, so startup continues with whatever settings were
                    // read.
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    sr.Close();
                }
            }
            else Document.lang = 1;

            // Runs after the settings are read, so the language they select decides both cultures.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(Document.GetLanguageString());
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(Document.GetLanguageString());

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Done before the form starts.
            GPS.BaseStation.Receiver.GPSTime.InitGPSTime.InitGPSTimeObject();

            Application.Run(new Form1());
        }
    }
}
