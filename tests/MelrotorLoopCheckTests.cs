/*
 * Solves a three-station session in a fresh project, then checks that the synchronous loop and a
 * repeat baseline pass quality checks whose limits scale with the mean line length. Each test gets
 * its own temporary folder, which Dispose deletes after clearing the static ProcessMain reference.
 */
using System;
using System.IO;
using System.Linq;
using MELROTOR;
using PostProcess;
using Xunit;

public class MelrotorLoopCheckTests : IDisposable
{
    static readonly string Data = Path.Combine(Path.GetDirectoryName(typeof(MelrotorLoopCheckTests).Assembly.Location), "data", "melrotor");
    /// <summary>
    /// The Guid keeps repeated runs from sharing a folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "melrotorloop" + Guid.NewGuid().ToString("N"));

    public MelrotorLoopCheckTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Document.ProcessMain = null;
        Directory.Delete(dir, true);
    }

    // Three stations about 1 km apart, one session: the three solved lines close the synchronous loop within the
    // E-grade limits (10 mm + 20 ppm); site1 imported again gives repeat baselines, which agree and pass.
    [Fact]
    public void SolvedLoopClosesAndRepeatBaselinePasses()
    {
        PostProjectDoc doc = new PostProjectDoc(dir, "L");
        Document.ProcessMain = doc;
        doc.LoadObsFile(new[] { "site1.20o", "site2.20o", "site3.20o", "brdc0010.20n" }.Select(f => Path.Combine(Data, f)).ToArray());
        Loop loop = Assert.Single(doc.SynchLoopList);
        SingleCel cel = Assert.Single(loop.CelList);
        loop.QualityCheck();
        // Before any line is solved, the cell fails its check.
        Assert.False(cel.IsOK);

        foreach (StaticLine l in doc.BaselineList)
            l.SloveStaticLineEx();
        loop.QualityCheck();
        Assert.True(cel.Ws < 0.005, "Ws " + cel.Ws);
        Assert.Equal(997, cel.avgLength, 0);
        // With a mean length of 997 m, sigma = sqrt(10^2 + (20 * 0.997)^2), about 22.3 mm. That
        // gives WxyzLimit of about 7.7 mm and WsLimit of about 13.4 mm.
        Assert.Equal(Math.Sqrt(3) / 5 * Math.Sqrt(100 + Math.Pow(20 * 0.997, 2)) / 1000, cel.WxyzLimit, 4);
        Assert.Equal(3 / 5.0 * Math.Sqrt(100 + Math.Pow(20 * 0.997, 2)) / 1000, cel.WsLimit, 4);
        Assert.True(cel.IsWx && cel.IsWy && cel.IsWz && cel.IsWs && cel.IsOK);

        // Loading site1 again adds a reversed repeat line with suffix _2, which must be solved
        // before the repeat check.
        doc.LoadObsFile(new[] { Path.Combine(Data, "site1.20o") });
        BaselineRepeat repeat = doc.BsRepeatList.Single(r => r.BaselineRepeatName == "SIT1-SIT2");
        Assert.Equal(new[] { "site1.20o-site2.20o", "site2.20o-site1.20o_2" }, repeat.RepeateBSNameList);
        ((StaticLine)doc.GetBaseLine("site2.20o-site1.20o_2")).SloveStaticLineEx();
        repeat.QualityCheck();
        Assert.True(repeat.dLen < 0.002 && repeat.dX < 0.002 && repeat.dY < 0.002 && repeat.dZ < 0.002, "dLen " + repeat.dLen);
        // The repeat limit is 2 * sqrt(2) * 22.3 mm, about 63 mm.
        Assert.Equal(2 * Math.Sqrt(2) * Math.Sqrt(100 + Math.Pow(20 * 0.997, 2)) / 1000, repeat.Lenglimt, 3);
        Assert.True(repeat.IsOK);
    }
}
