using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using FtpServer;
using SP3Gate;
using Xunit;

namespace Tests
{
    public class SP3GateTests
    {
        static readonly string Bin = Path.GetDirectoryName(typeof(SP3GateTests).Assembly.Location);
        const string Sp3Text = "#cP2024  3 10  0  0  0.00000000      96 ORBIT IGS14 HLM  IGS\n*  2024  3 10  0  0  0.00000000\nPG01  15000.000000 -20000.000000   8000.000000     10.000000\nEOF\n";

        /// <summary>Unix compress (.Z) of a short text: 9-bit literal codes only, as the format allows.</summary>
        static byte[] Compress(string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            // Keeps the number of 9-bit codes below the point where a decoder would widen codes
            // past 9 bits.
            Assert.True(data.Length < 250);
            // The three header bytes of the .Z format.
            List<byte> z = new List<byte> { 0x1f, 0x9d, 0x90 };
            int acc = 0, bits = 0;
            foreach (byte b in data)
            {
                // Codes are packed low bit first. For example, the first byte sits at bits 0–8,
                // one whole byte is emitted, and one bit stays for the next code to be shifted
                // above.
                acc |= b << bits;
                for (bits += 9; bits >= 8; bits -= 8, acc >>= 8)
                    z.Add((byte)acc);
            }
            // Flushes the leftover bits: three input bytes make 27 bits, the loop emits 24, and
            // this adds a fourth byte holding the last 3.
            if (bits > 0) z.Add((byte)acc);
            return z.ToArray();
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static string NewDir(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), name);
            // Fixed names under the temp folder are reused across runs, so leftovers are removed
            // first.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A server folder laid out as the mirrors, with the SP3 of GPS week 2304 day 0 (2024-03-03) and the broadcast file of 2024 day 70.</summary>
        static FtpStandIn Server(out string host)
        {
            string root = NewDir("ftp-root");
            Directory.CreateDirectory(Path.Combine(root, "pub/products/2304"));
            File.WriteAllBytes(Path.Combine(root, "pub/products/2304/igs23040.sp3.Z"), Compress(Sp3Text));
            Directory.CreateDirectory(Path.Combine(root, "pub/igs/data/2024/070"));
            File.WriteAllBytes(Path.Combine(root, "pub/igs/data/2024/070/brdc0700.24n.Z"), Compress("     2.10           N: GPS NAV DATA                         RINEX VERSION / TYPE\n"));
            int port = FreePort();
            host = "127.0.0.1:" + port;
            // Static, so any SP3Download created afterwards uses this host.
            SP3Download.FtpHost = host;
            SP3Download.zipExePath = Path.Combine(Bin, "WinRAR.exe");
            return new FtpStandIn(root, port);
        }

        [Fact]
        public void PreciseOrbitsOfADayArriveUnpacked()
        {
            string dir = NewDir("sp3gate-sp3");
            MailBox.Init();
            using (Server(out string host))
            {
                // The checks after the block expect each Start call to have finished before it
                // returns.
                new SP3Download { sp3Type = "igs", sp3time = "", filePath = dir, week = 2304, day = 0 }.Start(null);
                // The server holds no file for day 1, so this run gives the failure case.
                new SP3Download { sp3Type = "igs", sp3time = "", filePath = dir, week = 2304, day = 1 }.Start(null);
            }
            Assert.Equal(Sp3Text, File.ReadAllText(Path.Combine(dir, "2304", "igs23040.sp3")));
            // The packed file is kept beside the unpacked one, in a subfolder named by the week.
            Assert.True(File.Exists(Path.Combine(dir, "2304", "igs23040.sp3.Z")));
            Assert.Contains(MailBox.listMessages, m => m.StartsWith("Finished: ") && m.Contains("igs23040.sp3.Z"));
            // the day the server does not hold
            Assert.Contains(MailBox.listMessages, m => m.StartsWith("Failed: ") && m.Contains("igs23041.sp3.Z"));
            Assert.False(File.Exists(Path.Combine(dir, "2304", "igs23041.sp3")));
        }

        [Fact]
        public void BroadcastEphemerisOfADayArrivesUnpacked()
        {
            string dir = NewDir("sp3gate-brdc");
            MailBox.Init();
            using (Server(out string host))
                new BrdcDownload { Host = host, filePath = dir, year = 2024, doy = 70, zipExePath = SP3Download.zipExePath }.Start(null);
            // Output lands in a folder named year_doy, and the file name joins the day of year
            // 070, session 0 and the two-digit year.
            Assert.StartsWith("     2.10           N: GPS NAV DATA", File.ReadAllText(Path.Combine(dir, "2024_70", "brdc0700.24n")));
            Assert.Contains(MailBox.listMessages, m => m == "Downloaded: brdc0700.24n.Z");
        }

        [Fact]
        public void CalendarJulianAndGpsTime()
        {
            UTCtime j2000 = new UTCtime { Y = 2000, M = 1, D = 1, H = 12 };
            JDtime jd = TimeTrans.CMTime2JDTime(j2000);
            // At noon the day number is whole and the seconds part is zero.
            Assert.Equal(2451545, jd.N);
            Assert.Equal(0, jd.sn);
            Assert.Equal(2451545L * 86400, j2000.GetSeconds());
            GPStime start = TimeTrans.JDTime2GPSTime(TimeTrans.CMTime2JDTime(new UTCtime { Y = 1980, M = 1, D = 6 }));
            Assert.Equal(0, start.wn);
            Assert.Equal(0, start.s);
            GPStime gt = TimeTrans.JDTime2GPSTime(TimeTrans.CMTime2JDTime(new UTCtime { Y = 2024, M = 3, D = 13, H = 6, Min = 30 }));
            Assert.Equal(2305, gt.wn);
            // The week starts on day 0, so day 3 plus 6.5 hours gives 259200 + 21600 + 1800
            // seconds.
            Assert.Equal(3 * 86400 + 6 * 3600 + 1800, gt.s);
            Assert.Equal(3, gt.GetDayofWeek());
            UTCtime back = TimeTrans.JDTime2CMTime(TimeTrans.GPSTime2JDTime(gt));
            Assert.Equal(new[] { 2024.0, 3, 13, 6, 30 }, new[] { back.Y, back.M, back.D, back.H, back.Min });
            // In a leap year: 31 + 29 + 13 = 73.
            Assert.Equal(73, back.GetDOY());
            // a fraction just short of the next minute stays in this minute
            gt.s += 59;
            // The fraction of a second is kept in ds, apart from the whole seconds in s.
            gt.ds = 0.95;
            UTCtime late = TimeTrans.JDTime2CMTime(TimeTrans.GPSTime2JDTime(gt));
            Assert.Equal(new[] { 6.0, 30, 59.95 }, new[] { late.H, late.Min, Math.Round(late.s, 6) });
        }

        [Fact]
        public void WindowDownloadsARangeAndListsTheMessages()
        {
            string dir = NewDir("sp3gate-window");
            // the window reads Settings.txt first, the test's server takes its place
            using (frmMain form = new frmMain())
            using (Server(out string host))
            {
                form.Show();
                form.dtFrom.Value = new DateTime(2024, 3, 3);
                // The range covers day 0 and day 1 of week 2304, one held by the server and one
                // missing.
                form.dtTo.Value = new DateTime(2024, 3, 4);
                form.tbFolder.Text = dir;
                form.btStart.PerformClick();
                // The timeout is in milliseconds, and false means the downloads did not all finish
                // in time.
                Assert.True(form.WaitForDownloads(60000));
                // Fills lbMessages, which is read on the next line.
                form.ShowMessages();
                string[] shown = form.lbMessages.Items.Cast<string>().ToArray();
                Assert.Contains(shown, m => m.Contains("igs23040.sp3.Z") && m.StartsWith("Finished: "));
                Assert.Contains(shown, m => m.Contains("igs23041.sp3.Z") && m.StartsWith("Failed: "));
                Assert.True(File.Exists(Path.Combine(dir, "2304", "igs23040.sp3")));
            }
        }
    }
}
