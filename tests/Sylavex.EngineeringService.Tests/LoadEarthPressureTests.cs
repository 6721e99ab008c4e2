using Sylavex.EngineeringService.LoadDesignSLs;

namespace Sylavex.EngineeringService.Tests;

public class LoadEarthPressureTests
{
    [Fact]
    public void Rankine_gives_a_third_for_30_degrees_and_Fa_with_the_water_table_inside_the_backfill()
    {
        var earth = new LoadEarthPressure { EarthPressureMethod = 2, phi = 30, gammas = 18, gammasp = 10, HSoilbehind = 6, Hw = 2 };

        Assert.Equal(1.0 / 3, earth.Ka, 9);
        Assert.Equal(4, earth.h1, 9);
        Assert.Equal(2, earth.h2, 9);
        Assert.Equal(0.5 * 18 * 16 / 3 + 18 * 4 * 2 / 3.0 + 0.5 * 10 * 4 / 3, earth.Fa, 9);
    }

    [Fact]
    public void Earth_pressure_methods_give_their_own_Ka()
    {
        var coulomb = new LoadEarthPressure { EarthPressureMethod = 1, phi = 30, epsilon = 10, deltascale = 0.5, gammas = 18, HSoilbehind = 6 };
        Assert.Equal(0.378397, coulomb.Ka, 6);
        Assert.Equal(0.5 * 18 * 36 * 0.378397, coulomb.Fa, 3);
        Assert.Equal(1.0 / 3, LoadEarthPressure.kaCoulomb(30, 0), 9);

        // 特定荷载法：无黏聚力、无活荷载、墙背竖直且光滑时与朗肯一致；黏聚力使其减小
        var special = new LoadEarthPressure { EarthPressureMethod = 0, phi = 30, gammas = 18, HSoilbehind = 6 };
        Assert.Equal(1.0 / 3, special.Ka, 9);
        Assert.Equal(0.5 * 18 * 36 / 3, special.Fa, 9);
        special.cohesion = 10;
        Assert.True(special.Ka < 1.0 / 3);

        Assert.Equal(0, new LoadEarthPressure { EarthPressureMethod = 3, phi = 30 }.Ka);
    }

    [Fact]
    public void Slope_of_the_backfill_sets_beta_and_the_slip_angles()
    {
        var earth = new LoadEarthPressure { phi = 30, epsilon = 10, deltascale = 0.5 };

        Assert.Equal(26.565051, earth.betaCal(2), 6);
        Assert.Equal(earth.beta, earth.betaCal(2));
        Assert.Equal(43.631440, earth.theta1, 6);
        Assert.Equal(48.478075, earth.epsiloncr, 6);
        Assert.Equal(0, earth.betaCal(0));
    }
}
