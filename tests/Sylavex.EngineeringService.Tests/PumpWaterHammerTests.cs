using Sylavex.EngineeringService.WaterHammers;

namespace Sylavex.EngineeringService.Tests;

public class PumpWaterHammerTests
{
    private static PumpWaterHammer Pipe(int condition) => new()
    {
        Condition = condition, n = 10, d = 1.0, FlagaCalculate = true, WallThickness = 10, TubeType = 0,
        fCalculateFlag = true, CoefficientOfRoughness = 0.012, PipeLength = 1000, jp = 8
    };

    private static PumpWaterHammer Pumps()
    {
        var hammer = Pipe(1);
        hammer.NumberOfPumpOne = 2;
        hammer.qn = 0.5;
        hammer.hn = 30;
        hammer.nn = 1450;
        hammer.mn = 1.2;
        hammer.gd = 5;
        hammer.PumpInstallationElevation = 0;
        hammer.SurgeTankWaterLevel = 25;
        return hammer;
    }

    [Fact]
    public void PwhSub_closing_the_valve_below_a_reservoir_raises_the_head()
    {
        var hammer = Pipe(0);
        hammer.tm = 16;
        hammer.qq = 1.5;
        hammer.qn = 1.5;
        hammer.ReservoirWaterLevel = 50;
        hammer.downstreamValveLevel = 0;
        hammer.downstreamValveTs = 10;

        hammer.PwhSub();

        Assert.Equal(1002.4, hammer.a, 1);
        var rows = hammer.PwhResultList;
        Assert.Equal(21, rows.Count);
        Assert.Equal(0, rows[0].time);
        Assert.Equal(1.5, rows[0].L4, 9);
        Assert.All(rows, row => Assert.Equal(50, row.L6, 9));
        Assert.True(rows.Max(row => row.tau) > 70);
        Assert.True(File.Exists("jieguom.txt"));

        // 100 s、每步输出：超过 900 行
        hammer.tm = 100;
        hammer.jp = 1;
        hammer.PwhSub();
        Assert.Equal(1003, hammer.PwhResultList.Count);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PwhSub_pumps_stopping_before_a_surge_tower_slow_down(bool twoPumpTypes)
    {
        var hammer = Pumps();
        hammer.tm = 10;
        if (twoPumpTypes)
        {
            hammer.FlagTwoPumpTpye = true;
            hammer.NumberOfPumpTwo = 1;
            hammer.qnj = 0.3;
            hammer.hnj = 30;
            hammer.nnj = 1450;
            hammer.mnj = 0.8;
            hammer.gdj = 5;
        }

        hammer.PwhSub();

        var rows = hammer.PwhResultList;
        Assert.Equal(13, rows.Count);
        Assert.All(rows, row => Assert.True(double.IsFinite(row.L0 + row.L2 + row.L4 + row.L6 + row.L8 + row.L10 + row.tau)));
        Assert.Equal(1, rows[0].L0, 9);
        Assert.True(rows[^1].L0 < 0.8);
        Assert.All(rows, row => Assert.Equal(25, row.tau, 9));
    }

    [Fact]
    public void PwhSub_starts_the_pumps_at_their_operating_point_or_gives_no_rows()
    {
        var hammer = Pumps();
        hammer.tm = 1;
        hammer.PipeLength = 3000;
        hammer.CoefficientOfRoughness = 0.02;
        hammer.SurgeTankWaterLevel = 10;

        hammer.PwhSub();
        Assert.Equal(1.14191, hammer.PwhResultList[0].L2, 5);

        // 扬程高于水泵关死扬程：无工作点，计算失败
        hammer.SurgeTankWaterLevel = 40;
        Assert.Equal(2, hammer.Calculate());
        hammer.PwhSub();
        Assert.Empty(hammer.PwhResultList);
    }
}
