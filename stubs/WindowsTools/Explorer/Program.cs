// Stand-in for Windows Explorer, a Windows program MELROTOR runs as `Explorer.exe /e,/select,FILE`
// to show FILE in its folder: it opens that folder with xdg-open when that is present, else prints
// the folder's path.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace Explorer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string path = string.Join(" ", args);
            foreach (string option in new[] { "/e,", "/select," })
                if (path.StartsWith(option))
                    path = path.Substring(option.Length);
            string folder = File.Exists(path) ? Path.GetDirectoryName(path) : path;
            try
            {
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + folder + "\"") { UseShellExecute = false });
            }
            catch (Win32Exception)
            {
                Console.WriteLine(folder);
            }
        }
    }
}
