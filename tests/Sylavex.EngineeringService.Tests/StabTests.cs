using Sylavex.EngineeringService.Stabs;

namespace Sylavex.EngineeringService.Tests;

public class StabTests
{
    private static readonly string[] Points =
        ["1\t-20\t-10", "2\t0\t-10", "3\t10\t0", "4\t30\t0", "5\t-20\t10", "6\t30\t10", "7\t-20\t-3", "8\t7\t-3"];

    private static readonly string[] Materials = ["2", "1\t30\t10\t30\t10\t20\t18\t0", "2\t25\t20\t25\t20\t21\t19\t0"];

    private static Stab ReadCircleData(string[] extraPoints, string[] phreatic)
    {
        var lines = new List<string> { "0\t0\t2\t5\t-20", "22", "9.81\t100", "6", "1\t2\t1", "2\t8\t1", "8\t3\t2", "3\t4\t2", "7\t8\t2", "5\t6\t2", "4", "1\t2\t3\t4" };
        lines.Add((Points.Length + extraPoints.Length).ToString());
        lines.AddRange(Points.Concat(extraPoints));
        lines.Add(phreatic.Length.ToString());
        lines.AddRange(phreatic);
        lines.AddRange(Materials);
        File.WriteAllLines("circle.int", lines);

        var stab = new Stab();
        stab.ReadCircleData();
        return stab;
    }

    [Fact]
    public void ReadCircleData_gives_the_factors_of_safety_of_a_dry_slope()
    {
        var stab = ReadCircleData([], []);

        Assert.Equal(2.11, stab.AB1, 2);
        foreach (double factor in new[] { stab.AB1, stab.AB2, stab.AB4, stab.AB0 })
            Assert.InRange(factor, 1.9, 2.2);
        Assert.Equal(23, File.ReadAllLines("profiledebug.out").Length);

        stab.WriteProfileData();
        var profile = File.ReadAllLines("profile.int");
        Assert.Equal("22", profile[0]);
        Assert.Equal("1\t-20\t-10", profile[10]);
    }

    [Fact]
    public void ReadCircleData_with_a_phreatic_line_lowers_the_factors()
    {
        var stab = ReadCircleData(["9\t-20\t-6", "10\t4\t-3", "11\t10\t0"], ["9\t10\t1", "10\t11\t2"]);

        Assert.Equal(1.76, stab.AB1, 2);
        foreach (double factor in new[] { stab.AB1, stab.AB2, stab.AB4, stab.AB0 })
            Assert.InRange(factor, 1.5, 1.8);
        // 浸润线只到 X=10：其外的土条无孔压
        var rows = File.ReadAllLines("profiledebug.out").Skip(1).Select(l => l.Split('\t')).ToArray();
        Assert.All(rows.Where(r => double.Parse(r[2]) > 10), r => Assert.Equal("0.000", r[5]));
        Assert.Contains(rows, r => double.Parse(r[5]) > 0.3);

        // 再读一次，浸润线不重复
        stab.WriteProfileData();
        int lines = File.ReadAllLines("profile.int").Length;
        stab.ReadCircleData();
        stab.WriteProfileData();
        Assert.Equal(lines, File.ReadAllLines("profile.int").Length);
    }

    [Fact]
    public void ReadCircleData_takes_the_layer_that_holds_the_phreatic_line()
    {
        // 浸润线在两层土的下层中：线下部分取下层土
        Assert.Equal(2.03, ReadCircleData(["9\t-20\t-1", "10\t4\t-1"], ["9\t10\t1"]).AB1, 2);
        // 浸润线在坡脚处高出地面
        Assert.Equal(1.88, ReadCircleData(["9\t-20\t-1", "10\t30\t-1"], ["9\t10\t1"]).AB1, 2);
    }

    [Fact]
    public void Profile_keeps_fractional_points_and_the_circle_can_be_laid_again()
    {
        var stab = ReadCircleData(["9\t-20.5\t-6.25"], []);
        stab.WriteProfileData();
        Assert.Contains("9\t-20.5\t-6.25", File.ReadAllLines("profile.int"));

        stab.CircleCal();
        Assert.Equal(1.43805, stab.B, 5);
    }

    [Fact]
    public void Circle_ends_on_the_last_weak_layer_when_it_cuts_only_that_one()
    {
        var stab = new Stab();
        int n = 12;
        var x = new double[n];
        var y = new double[n];
        var alf = new double[n];

        stab.Circle(0, 0, 11, 18, 6, n, 2, new[,] { { 1, 2, 1 }, { 2, 3, 1 } }, 2, [1, 2], 3, 0, [-20, 0, 20], [0, 0, 10], ref x, ref y, ref alf);

        // 圆心(18,6)、半径5 的圆与坡面 y=x/2 的两个交点
        Assert.Equal(13.026, x[0], 3);
        Assert.Equal(20.574, x[n - 1], 3);
        Assert.Equal(x[0] / 2, y[0], 3);
    }
}
