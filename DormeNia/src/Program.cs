/*
 * Starts the program: it reads a language index from Settings.txt beside the executable, sets the
 * thread's UI and formatting culture from it, and opens Mainfrm on a file given as the first
 * command-line argument. When no such file is given, Main returns without showing any window.
 */
using System;
using System.Windows.Forms;

namespace DormeNia
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            int i = 0;
            string programpath = Application.ExecutablePath;
            // Keeps the trailing backslash, so file names can be appended directly.
            programpath = programpath.Substring(0, programpath.LastIndexOf("\\") + 1);

            if (System.IO.File.Exists(programpath + "Settings.txt"))
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(programpath + "Settings.txt");
                try
                {
                    // A missing, empty or non-numeric first line leaves i at 0, which selects
                    // zh-cn.
                    i = int.Parse(sr.ReadLine());
                }
                catch
                {
                }
                sr.Close();
            }

            string langcode;
            langcode = "";
            // An index outside 0 to 4 leaves langcode empty.
            if (i == 0)
            {
                langcode = "zh-cn";
            }
            else if (i == 1)
            {
                langcode = "en";
            }
            else if (i == 2)
            {
                langcode = "ru";
            }
            else if (i == 3)
            {
                langcode = "pt";
            }
            else if (i == 4)
            {
                langcode = "es-AR";
            }
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(langcode);
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(langcode);

            string[] args = Environment.GetCommandLineArgs();

            // args[0] is the executable path, so args[1] is the first user argument.
            if (args != null && args.Length >= 2)
            {
                string sourcefile = args[1];
                // ToUpper makes the extension check ignore case, so ".gns" also matches.
                if (System.IO.File.Exists(sourcefile) && (
                    System.IO.Path.GetExtension(sourcefile).ToUpper() == ".QUADATIA" ||
                    System.IO.Path.GetExtension(sourcefile).ToUpper() == ".GNS"))
                {
                    Application.Run(new Mainfrm(sourcefile));
                }
            }
        }
    }
}
