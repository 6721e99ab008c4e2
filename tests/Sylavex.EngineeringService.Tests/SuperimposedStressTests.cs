using Sylavex.EngineeringService.LoadDesignSLs;

namespace Sylavex.EngineeringService.Tests;

public class SuperimposedStressTests
{
    private static SuperimposedStress Stress(bool rectangle, int type, double x, double z, bool apex = false) =>
        new() { FlagRectangleLoad = rectangle, PType = type, P = 100, B = 2, L = 2, X = x, Z = z, FlagTrianglePosition = apex };

    [Fact]
    public void Corner_of_a_square_and_the_K_table()
    {
        var corner = Stress(true, 0, 0, 2);
        Assert.Equal(0.1752, corner.K, 4);
        Assert.Equal(corner.K * 100, corner.Sigmaz, 9);

        var rows = new[] { 1.0, 2.0 }.Select(z => new[] { 2.0, 4.0 }.Select(l =>
            new SuperimposedStress { FlagRectangleLoad = true, B = 2, L = l, Z = z }).ToList()).ToList();
        SuperimposedStress.SSTestWriteDate(rows, false, "矩形均布");
        var lines = File.ReadAllLines("SuperimposedStressTest.dat");
        Assert.Equal("矩形均布", lines[1]);
        Assert.Equal("n m\t1.0000\t2.0000\t", lines[3]);
        Assert.Equal($"1.0000\t{rows[1][0].K:F4}\t{rows[1][1].K:F4}\t", lines[5]);
    }

    [Fact]
    public void Triangle_loads_of_either_side_add_up_to_the_uniform_load()
    {
        Assert.Equal(0.0666, Stress(true, 1, 0, 2).K, 4);
        Assert.Equal(0.1086, Stress(true, 1, 0, 2, true).K, 4);
        Assert.Equal(Stress(true, 0, 0, 2).K, Stress(true, 1, 0, 2).K + Stress(true, 1, 0, 2, true).K, 9);
        Assert.Equal(Stress(false, 0, 3, 1).K, Stress(false, 1, 3, 1).K + Stress(false, 1, 3, 1, true).K, 9);
    }

    [Fact]
    public void Strip_uniform_and_horizontal_loads()
    {
        Assert.Equal(0.550, Stress(false, 0, 1, 2).K, 3);
        Assert.Equal(0, Stress(false, 2, 1, 2).K, 9);
        Assert.Equal(-1 / (2 * Math.PI), Stress(false, 2, 0, 2).K, 9);
        Assert.Equal(1, Stress(false, 0, 1, 0).K, 6);
        Assert.Equal(0.0666, Stress(true, 2, 0, 2).K, 4);
    }
}
