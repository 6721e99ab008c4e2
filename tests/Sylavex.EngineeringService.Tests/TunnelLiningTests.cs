using Sylavex.EngineeringService.TunnelStructures;

namespace Sylavex.EngineeringService.Tests;

public class TunnelLiningTests
{
    private static TunnelLining Lining(int segments)
    {
        var lining = new TunnelLining { BX = 0, JX = false, JZ = segments, HX = 1, WO = 0, RZ = 25, TM = 25500000 };
        for (int i = 0; i < segments; i++)
        {
            lining.JHsz[i] = 2;
            lining.Rsz[i] = 3;
            lining.FIsz[i] = i * Math.PI;
            lining.Fsz[i] = Math.PI;
            lining.DOsz[i] = lining.DNsz[i] = 0.5;
            lining.EOsz[i] = lining.E1sz[i] = 100;
            lining.FOsz[i] = lining.F1sz[i] = 50;
            lining.Ksz[i] = 500000;
            lining.Msz[i] = 18;
        }
        return lining;
    }

    private static double[][] Rows()
    {
        var lines = File.ReadAllLines("G-5-1.out");
        int header = Array.IndexOf(lines, "部位\t序号\t轴力\t剪力\t弯矩\t切向位移mm\t法向位移mm\t转角位移*1000");
        return lines.Skip(header + 1).Select(l => l.Split('\t').Select(double.Parse).ToArray()).ToArray();
    }

    [Fact]
    public void Cal_writes_forces_and_displacements_of_an_arc_segment()
    {
        Lining(1).Cal();

        var rows = Rows();
        Assert.Equal(19, rows.Length);
        Assert.All(rows, row => Assert.True(row[2] < 0));
        Assert.Equal(0, rows[0][3], 3);
        Assert.Equal(0, rows[18][3], 3);
        Assert.Equal(-325.120, rows[0][2], 3);
        Assert.Equal(45.165, rows[18][4], 3);

        // 衬砌厚度由 0.5 渐变到 0.8
        var tapered = Lining(1);
        tapered.DNsz[0] = 0.8;
        tapered.Cal();
        Assert.Equal(83.425, Rows()[18][4], 3);
    }

    [Fact]
    public void Cal_closes_a_ring_of_two_half_circles()
    {
        var ring = Lining(2);
        ring.JX = true;

        Assert.True(Task.Run(ring.Cal).Wait(TimeSpan.FromSeconds(60)));

        var rows = Rows();
        Assert.Equal(38, rows.Length);
        for (int k = 2; k < 8; k++)
            Assert.Equal(rows[0][k], rows[^1][k], 3);
    }
}
