/*
 * These tests check the wave elements computed by Wave and the wall wave pressure computed by
 * LoadWavePressure. Results are compared with hand-worked values or with other cases. Each
 * pressure case calls PwSub at a different depth, which takes the calculation into the deep-water,
 * shallow-water and breast-wall branches.
 */
using Sylavex.EngineeringService.LoadDesignSLs;

namespace Sylavex.EngineeringService.Tests;

public class WaveTests
{
    /// <summary>
    /// Each call returns a new instance, so a method that changes properties, as WaveCeSub does,
    /// cannot affect another assertion.
    /// </summary>
    private static Wave Wave() => new() { WaveW = 20, WaveD = 2000, WaveHmAverage = 8, WaveH = 8 };

    private static LoadWavePressure PwSub(double depth)
    {
        // These inputs match Wave(), and only the depth H varies. Lm, Hp, Pw and Ly are read after
        // PwSub has run.
        var pressure = new LoadWavePressure { Beta = 0, W = 20, D = 2000, Hm = 8, H = depth, BuildingGrade = 2, Gammaw = 10, BottomSlope = 0.02 };
        pressure.PwSub();
        return pressure;
    }

    [Fact]
    public void Wave_elements_and_run_up_on_a_slope()
    {
        var wave = Wave();

        Assert.Equal(0.40550, wave.Wavehm, 5);
        Assert.Equal(12.46967, wave.WaveLm, 5);
        Assert.Equal(4.438 * Math.Sqrt(wave.Wavehm), wave.WaveTm, 9);
        Assert.Equal(wave.Wavehm * (1.95 - 0.8 * wave.Wavehm / 8), wave.WaveHpSL744(5), 9);
        Assert.Equal(wave.Wavehm * 2.42, wave.WaveHpSL274(1), 9);
        Assert.Equal(2.07466, wave.WaveRpInitSub(2, 1), 5);
        Assert.Equal(3.6e-6 * 400 * 2000 / (2 * 9.81 * 8), wave.WaveE, 9);
    }

    [Fact]
    public void Wavehm_of_the_reservoir_methods_grows_with_wind_and_fetch()
    {
        const double g = 9.81;
        // This is the dimensionless fetch gD/W², which is 9.81·2000/100 = 196.2. The trailing
        // factor 100/g in each expected value turns gh/W² back into a height for W = 10.
        double fetch = g * 2000 / (10 * 10);
        var wave = new Wave { WaveW = 10, WaveD = 2000, WaveHmAverage = 20, WaveH = 20, WaveWaveMethod = 2 };

        // 大型水库：gh5%/W² = 0.0076 W^(-1/12) (gD/W²)^(1/3)
        Assert.Equal(0.0076 * Math.Pow(10, -1.0 / 12) * Math.Pow(fetch, 1.0 / 3) * 100 / g, wave.WaveHpSL274(5), 9);

        // 鹤地水库：gh2%/W² = 0.00625 W^(1/6) (gD/W²)^(1/3)，gLm/W² = 0.0386 (gD/W²)^(1/2)
        wave.WaveWaveMethod = 1;
        // Changing WaveWaveMethod on the same instance switches the formula used for later
        // results.
        Assert.Equal(0.00625 * Math.Pow(10, 1.0 / 6) * Math.Pow(fetch, 1.0 / 3) * 100 / g, wave.WaveHpSL274(2), 9);
        Assert.Equal(0.0386 * Math.Sqrt(fetch) * 100 / g, wave.WaveLm, 9);
    }

    [Fact]
    public void WaveRpInitSub_takes_each_slope_case()
    {
        double gentle = Wave().WaveRpInitSub(1.25, 1);
        double steep = Wave().WaveRpInitSub(1.5, 1);

        // At a slope value of 1 the result equals this product.
        Assert.Equal(1.84 * 1 * Wave().WaveKw * 2.2 * 0.40550, Wave().WaveRpInitSub(1, 1), 4);
        // A slope of 1.375 lies halfway between 1.25 and 1.5, so the result is the mean of those
        // two cases.
        Assert.Equal((gentle + steep) / 2, Wave().WaveRpInitSub(1.375, 1), 9);
        // With these extra arguments, slope 2 gives the same result as plain slope 1.7, and in the
        // next line as slope 2.4.
        Assert.Equal(Wave().WaveRpInitSub(1.7, 1), Wave().WaveRpInitSub(2, 1, 0, 3, true, 0.85), 9);
        Assert.Equal(Wave().WaveRpInitSub(2.4, 1), Wave().WaveRpInitSub(2, 1, 0, 3, true, 0.85, true, 2, 3), 9);
        // A third argument of 10 scales the result by 0.98.
        Assert.Equal(0.98 * Wave().WaveRpInitSub(2, 1), Wave().WaveRpInitSub(2, 1, 10), 9);
        // A fourth argument of 2 scales the result by 2.23/1.84.
        Assert.Equal(2.23 / 1.84 * Wave().WaveRpInitSub(2, 1), Wave().WaveRpInitSub(2, 1, 0, 2), 9);
    }

    [Fact]
    public void WaveCeSub_raises_the_design_level_and_the_wind()
    {
        var wave = new Wave { WaveWz = 20, WaveDe = 2000, WaveHmNormal = 8, WaveHNormal = 8, WaveKdt = 1, Waveme = 2 };

        double normal = wave.WaveCeSub();
        double raised = wave.WaveCeSub(1, true, 2, 1, 0, 3);

        // The default call gives the same result as slope 2 with a fourth argument of 2.
        Assert.Equal(2.23 / 1.84 * Wave().WaveRpInitSub(2, 1), normal, 9);
        Assert.True(raised > normal);
        // The raised call leaves its adjusted wind, fetch and depth set on the object.
        Assert.Equal(40, wave.WaveW, 9);
        Assert.Equal(2003, wave.WaveD, 9);
        Assert.Equal(9, wave.WaveH, 9);
    }

    [Fact]
    public void Wave_pressure_on_a_wall_in_deep_water()
    {
        var pressure = PwSub(8);

        Assert.Equal(12.47, pressure.Lm, 2);
        Assert.Equal(0.774, pressure.Hp, 3);
        Assert.Equal(28.85, pressure.Pw, 2);
        Assert.Equal(6.23, pressure.Ly, 2);
        Assert.Equal((8 + 8 + pressure.Hz + pressure.Hp + 8 - pressure.Lm / 2) / 3, pressure.Ly, 9);
    }

    [Fact]
    public void Wave_pressure_in_shallow_water_and_on_a_breast_wall()
    {
        var shallow = PwSub(4);
        // A depth of 4 lies between Hcr and half the wavelength, which is about 6.23.
        Assert.True(shallow.Hcr <= 4 && 4 < shallow.Lm / 2);
        Assert.Equal(shallow.Hp / Math.Cosh(2 * Math.PI * 4 / shallow.Lm), shallow.Pf, 9);
        Assert.Equal(0.5 * 10 * ((shallow.Hp + shallow.Hz) * (4 + shallow.Pf) + 4 * shallow.Pf), shallow.Pw, 9);
        Assert.Equal(23.404, shallow.Pw, 3);

        var breast = PwSub(0.8);
        // A depth of 0.8 is below Hcr, so P0 is computed from Ki·Gammaw·Hp.
        Assert.True(0.8 < breast.Hcr);
        Assert.Equal(0.6, breast.Lambda);
        Assert.Equal(1.36, breast.Ki, 9);
        Assert.Equal(1.36 * 10 * breast.Hp, breast.P0, 9);
        Assert.Equal(10.3678, breast.Pw, 4);
        Assert.Equal(0.68025, breast.Ly, 5);
    }
}
