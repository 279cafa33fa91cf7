// Stand-in for WordPad, a Windows program MELROTOR runs as `wordpad.exe "FILE"`: it opens FILE with
// xdg-open when that is present, else prints FILE's path.
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace wordpad
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string file = string.Join(" ", args);
            try
            {
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + file + "\"") { UseShellExecute = false });
            }
            catch (Win32Exception)
            {
                Console.WriteLine(file);
            }
        }
    }
}
