/*
 * Reads the satellite track array of one observation file with its navigation file and checks its
 * epochs, satellites and angles, then draws the sky plot and SNR plot controls into bitmaps and
 * samples pixels where each satellite of the current epoch should be drawn. The pixel positions
 * are worked out from the same layout the controls use: a circle of fixed radius for the sky plot
 * and a margined box for the SNR plot, both on 300 × 300 pixels.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using MELROTOR;
using PostProcess;
using Xunit;

public class MelrotorSkyPlotTests : IDisposable
{
    static readonly string Data = Path.Combine(Path.GetDirectoryName(typeof(MelrotorSkyPlotTests).Assembly.Location), "data", "melrotor");
    readonly string dir = Path.Combine(Path.GetTempPath(), "melrotorsky" + Guid.NewGuid().ToString("N"));

    public MelrotorSkyPlotTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    [Fact]
    public void TheSkyArrayOfAFileIsDrawnInTheSkyAndSnrPlots()
    {
        PostProjectDoc doc = new PostProjectDoc(dir, "S");
        doc.LoadObsFile(new[] { Path.Combine(Data, "site1.20o"), Path.Combine(Data, "brdc0010.20n") });
        ObsFile f = doc.ObsFileList.Single();

        // SatetrackList is filled by this call and must not be read before it.
        f.iReadSateArray();

        SateTrackList list = f.SatetrackList;
        // 10 minutes at 30 s gives 21 epochs, the last at 00:10:00.
        Assert.Equal(21, list.datas.Count);
        Assert.Equal(30.0, list.Interval);
        Assert.Equal(new DateTime(2020, 1, 1, 0, 10, 0), list.EndTime.ConvertToDatetime());
        // Every epoch holds the same 8 satellites, in ascending PRN order.
        Assert.All(list.datas, ep => Assert.Equal(new[] { "G02", "G05", "G06", "G12", "G15", "G19", "G24", "G29" }, ep.Sates.Select(s => s.Prn)));
        Assert.All(list.datas.SelectMany(ep => ep.Sates), s => Assert.True(s.Elevation > 0 && s.Elevation <= 90 && s.Azimuth >= 0 && s.Azimuth < 360 && s.SNR > 30));
        Assert.Equal(49.451, list.datas[0].Sates[0].SNR);
        // G19 at the first epoch, worked out by hand from its navigation record and the header position.
        OneSateTrack g19 = list.datas[0].Sates[5];
        Assert.Equal(32.882, g19.Azimuth, 2);
        Assert.Equal(46.837, g19.Elevation, 2);

        // currentgpstime is 300 s after the start, 10 steps of 30 s, so the epoch drawn as current
        // is datas[10].
        using (ctlSkyPloter sky = new ctlSkyPloter { Size = new Size(300, 300), data = list, startgpstime = list.StartTime.Clone(), currentgpstime = list.StartTime + 300, interval = 30 })
        using (ctlSNRPloter snr = new ctlSNRPloter { Size = new Size(300, 300), data = list })
        using (Bitmap skyBmp = new Bitmap(300, 300))
        using (Bitmap snrBmp = new Bitmap(300, 300))
        {
            // Draw is called before DrawToBitmap so the bitmaps capture the plotted data.
            sky.Draw();
            snr.Draw();
            sky.DrawToBitmap(skyBmp, new Rectangle(0, 0, 300, 300));
            snr.DrawToBitmap(snrBmp, new Rectangle(0, 0, 300, 300));
            // The satellites of the epoch at the current time are green dots at their azimuth and elevation.
            float radius = 150 - sky.Font.Height - 2;
            foreach (OneSateTrack s in list.datas[10].Sates)
            {
                // Elevation 90° maps to the centre and 0° to the rim; azimuth runs clockwise from
                // north with y pointing down, e.g. azimuth 90°, elevation 0° lands at (150 +
                // radius, 150).
                double r = radius * (90 - s.Elevation) / 90, a = s.Azimuth * Math.PI / 180;
                Assert.Equal(Color.Green.ToArgb(), skyBmp.GetPixel((int)Math.Round(150 + r * Math.Sin(a)), (int)Math.Round(150 - r * Math.Cos(a))).ToArgb());
            }
            // Each satellite's SNR curve passes through its SNR at its elevation.
            int fh = snr.Font.Height;
            // Plot area: left margin 4 + 3 font heights, top one font height, width 300 − 4·fh − 8
            // and height 300 − 3·fh − 2.
            Rectangle box = new Rectangle(4 + 3 * fh, fh, 300 - 4 * fh - 8, 300 - 3 * fh - 2);
            foreach (OneSateTrack s in list.datas[10].Sates)
            {
                // Elevation 0–90° spans the box width and SNR 0–60 rises from its bottom; e.g.
                // elevation 45° falls at the horizontal middle.
                int x = box.Left + (int)Math.Round(box.Width * s.Elevation / 90), y = box.Bottom - (int)Math.Round(box.Height * s.SNR / 60);
                // A 3 × 3 neighbourhood allows for rounding and line thickness; a pixel counts as
                // green when G exceeds both R and B by over 40.
                Assert.Contains(Enumerable.Range(-1, 3).SelectMany(dx => Enumerable.Range(-1, 3).Select(dy => snrBmp.GetPixel(x + dx, y + dy))), c => c.G > c.R + 40 && c.G > c.B + 40);
            }
        }
    }
}
