using Sylavex.EngineeringService.ElasticFoundationBeams;
using Sylavex.EngineeringService.LoadDesignSLs;

namespace Sylavex.EngineeringService.Tests;

public class CantileverBeamCalculatorTests
{
    [Fact]
    public void MomentAt_is_negative_from_the_fixed_end_and_zero_at_the_free_end()
    {
        var loads = new List<Load>
        {
            new() { ForceType = 0, ForceSingleValue = 10, DistOA = 5, Angle = 90 },
            new() { ForceType = 2, ForceAValue = 4, DistOA = 0, DistAB = 5, Angle = 90 },
        };

        Assert.Equal(-100, CantileverBeamCalculator.MomentAt(5, loads, 0), 9);
        Assert.Equal(-48, CantileverBeamCalculator.MomentAt(5, loads, 2), 9);
        Assert.Equal(0, CantileverBeamCalculator.MomentAt(5, loads, 5), 9);
        Assert.Throws<ArgumentException>(() => CantileverBeamCalculator.MomentAt(5, loads, 5.1));
    }

    [Fact]
    public void MomentAt_ends_each_load_at_its_place()
    {
        var point = new List<Load> { new() { ForceType = 0, ForceSingleValue = 10, DistOA = 2, Angle = 90 } };
        Assert.Equal(-10, CantileverBeamCalculator.MomentAt(5, point, 1), 9);
        Assert.Equal(0, CantileverBeamCalculator.MomentAt(5, point, 3), 9);

        var couple = new List<Load> { new() { ForceType = 1, ForceM = 20, DistOA = 3, Angle = 90 } };
        Assert.Equal(-20, CantileverBeamCalculator.MomentAt(5, couple, 2), 9);
        Assert.Equal(0, CantileverBeamCalculator.MomentAt(5, couple, 4), 9);

        // 区间内：x 右侧那部分荷载的合力乘以其形心到 x 的距离；作用完毕后弯矩为零
        var uniform = new List<Load> { new() { ForceType = 2, ForceAValue = 4, DistOA = 0, DistAB = 2, Angle = 90 } };
        Assert.Equal(0, CantileverBeamCalculator.MomentAt(5, uniform, 3), 9);

        var triangle = new List<Load> { new() { ForceType = 3, ForceAValue = 6, DistOA = 1, DistAB = 3, Angle = 90 } };
        Assert.Equal(-6.75 * 1.5 * 15 / 27, CantileverBeamCalculator.MomentAt(5, triangle, 2.5), 9);
        Assert.Equal(0, CantileverBeamCalculator.MomentAt(5, triangle, 4.5), 9);

        var trapezoid = new List<Load> { new() { ForceType = 4, ForceAValue = 2, ForceBValue = 4, DistOA = 0, DistAB = 3, Angle = 90 } };
        Assert.Equal(-5.25 * 1.5 * 11 / 21, CantileverBeamCalculator.MomentAt(4, trapezoid, 1.5), 9);
        Assert.Equal(0, CantileverBeamCalculator.MomentAt(4, trapezoid, 3.5), 9);

        var horizontal = new List<Load> { new() { ForceType = 0, ForceSingleValue = 10, DistOA = 2, Angle = 0 } };
        Assert.Equal(0, CantileverBeamCalculator.MomentAt(5, horizontal, 0), 9);
    }
}
