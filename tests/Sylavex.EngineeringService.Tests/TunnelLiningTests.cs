using Sylavex.EngineeringService.TunnelStructures;

namespace Sylavex.EngineeringService.Tests;

public class TunnelLiningTests
{
    [Fact]
    public void Cal_writes_forces_and_displacements_of_an_arc_segment()
    {
        var lining = new TunnelLining { BX = 0, JX = false, JZ = 1, HX = 1, WO = 0, RZ = 25, TM = 25500000 };
        lining.JHsz[0] = 2;
        lining.Rsz[0] = 3;
        lining.FIsz[0] = 0;
        lining.Fsz[0] = Math.PI;
        lining.DOsz[0] = lining.DNsz[0] = 0.5;
        lining.EOsz[0] = lining.E1sz[0] = 100;
        lining.FOsz[0] = lining.F1sz[0] = 50;
        lining.Ksz[0] = 500000;
        lining.Msz[0] = 18;

        lining.Cal();

        var lines = File.ReadAllLines("G-5-1.out");
        int header = Array.IndexOf(lines, "部位\t序号\t轴力\t剪力\t弯矩\t切向位移mm\t法向位移mm\t转角位移*1000");
        var rows = lines.Skip(header + 1).Select(l => l.Split('\t').Select(double.Parse).ToArray()).ToArray();
        Assert.Equal(19, rows.Length);
        Assert.All(rows, row => Assert.True(row[2] < 0));
        Assert.Equal(0, rows[0][3], 3);
        Assert.Equal(0, rows[18][3], 3);
        Assert.Equal(-325.120, rows[0][2], 3);
        Assert.Equal(45.165, rows[18][4], 3);
    }
}
