// Stand-in for WinRAR, a Windows program that can't be had here: "WinRAR e ARCHIVE FOLDER" extracts
// a .Z (Unix compress) archive into FOLDER, under the archive's name without ".Z", through the LZW
// reader of the NuGet package SharpZipLib. Other commands and archive kinds are refused.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Lzw;

namespace WinRAR
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3 || args[0] != "e" || !args[1].EndsWith(".Z", StringComparison.OrdinalIgnoreCase))
            {
                Console.Error.WriteLine("usage: WinRAR e ARCHIVE.Z FOLDER");
                return 1;
            }
            string target = Path.Combine(args[2], Path.GetFileNameWithoutExtension(args[1]));
            using (Stream input = new LzwInputStream(File.OpenRead(args[1])))
            using (Stream output = File.Create(target))
                input.CopyTo(output);
            return 0;
        }
    }
}
