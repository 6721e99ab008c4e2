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

        Assert.Equal(1.73, stab.AB1, 2);
        foreach (double factor in new[] { stab.AB1, stab.AB2, stab.AB4, stab.AB0 })
            Assert.InRange(factor, 1.5, 1.8);
    }
}
