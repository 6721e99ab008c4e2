using Sylavex.EngineeringService.LoadDesignSLs;

namespace Sylavex.EngineeringService.Tests;

public class LoadTests
{
    [Fact]
    public void Load_resolves_a_point_load_at_an_angle_into_components_and_moments()
    {
        var load = new Load { ForceType = 0, ForceSingleValue = 100, Angle = 30, Lx = 2, Ly = 3 };

        Assert.Equal(100, load.F, 9);
        Assert.Equal(100 * Math.Sqrt(3) / 2, load.Fx, 9);
        Assert.Equal(50, load.Fy, 9);
        Assert.Equal(load.Fx * 2, load.Mx, 9);
        Assert.Equal(150, load.My, 9);
        Assert.Equal(load.Mx + load.My, load.M, 9);
    }

    [Fact]
    public void Load_F_follows_the_ForceType()
    {
        var couple = new Load { ForceType = 1, ForceM = 50, DistOA = 2, Lx = 9, Ly = 9 };
        Assert.Equal(25, couple.F, 9);
        Assert.Equal(50, couple.M, 9);
        var coupleAtOrigin = new Load { ForceType = 1, ForceM = 5 };
        Assert.Equal(50, coupleAtOrigin.F, 9);

        Assert.Equal(12, new Load { ForceType = 2, ForceAValue = 4, ForceBValue = 99, DistAB = 3 }.F, 9);
        Assert.Equal(15, new Load { ForceType = 3, ForceAValue = 4, ForceBValue = 6, DistAB = 3 }.F, 9);
    }

    [Fact]
    public void LoadCombination_keeps_its_list_as_json_and_reads_it_back()
    {
        var combination = new LoadCombination
        {
            CombinationLoadList =
            [
                new CombinationLoad { CombinationName = "自重", LoadType = CombinationLoadType.LoadDeadWeight, FlagLoad = true },
                new CombinationLoad { CombinationName = "波浪压力", LoadType = CombinationLoadType.LoadWavePressure, FlagLoad = false },
            ]
        };

        var stored = new LoadCombination { CombinationLoadStr = combination.CombinationLoadStr };
        stored.GetCombinationLoad();
        var list = stored.CombinationLoadList;

        Assert.Equal(2, list.Count);
        Assert.Equal("波浪压力", list[1].CombinationName);
        Assert.Equal(CombinationLoadType.LoadWavePressure, list[1].LoadType);
        Assert.True(list[0].FlagLoad);
        Assert.Null(new LoadCombination().CombinationLoadList);
    }

    [Fact]
    public void DeadWeight_is_the_unit_weight_times_the_size()
    {
        Assert.Equal(576, LoadDeadWeight.DeadWeight(24, 2, 3, 4), 9);
        Assert.Equal(144, LoadDeadWeight.DeadWeight(24, 2, 3), 9);
        Assert.Equal(120, LoadDeadWeight.DeadWeight(24, 5), 9);
    }

    [Fact]
    public void Water_external_water_and_rock_pressure_are_computed_unless_set()
    {
        var water = new LoadWaterPressure { GammaW = 10, Hwa = 2, Hwb = 6 };
        Assert.Equal(160, water.P, 9);
        Assert.Equal(5.0 / 3, water.Lx, 9);

        var external = new LoadExternalWaterPressure { GammaW = 10, He = 4, Betae = 0.5, Pe = 35 };
        Assert.Equal(20, external.Pe, 9);
        external.FlagSetPe = true;
        external.Pe = 35;
        Assert.Equal(35, external.Pe, 9);

        var rock = new LoadRockPressure { GammaR = 25, Length = 3, Coefficient = 0.2, Q = 40 };
        Assert.Equal(15, rock.Q, 9);
        rock.FlagSetQ = true;
        rock.Q = 40;
        Assert.Equal(40, rock.Q, 9);
    }

    [Fact]
    public void StabilityCheckData_leaves_small_forces_blank_and_puts_the_moment_in_the_column_of_its_sign()
    {
        var row = new StabilityCheckData { Fx = 0.0005, Fy = 12.3456, L = 2, M = -5 };

        Assert.Equal("", row.FxDisplay);
        Assert.Equal("12.35", row.FyDisplay);
        Assert.Equal("2.00", row.LDisplay);
        Assert.Equal("", row.MplusDisplay);
        Assert.Equal("5.00", row.MminusDisplay);
        row.M = 5;
        Assert.Equal("5.00", row.MplusDisplay);
        Assert.Equal("", row.MminusDisplay);
    }
}
