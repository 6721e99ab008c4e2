using Sylavex.EngineeringService.Sluices;

namespace Sylavex.EngineeringService.Tests;

public class SluiceTests
{
    private static Sluice Init(Action<Sluice> set)
    {
        var sluice = new Sluice();
        sluice.Init();
        set(sluice);
        return sluice;
    }

    [Fact]
    public void SluiceDischarge_converges_for_one_hole_several_holes_and_the_narrow_slot()
    {
        var single = Init(s => s.B0 = 8);
        Assert.True(single.SluiceDischarge());
        Assert.Equal(5.12, single.B0SumCal, 2);
        Assert.Equal(518.5, single.QCal, 1);
        Assert.Equal(single.QUnitCal * 8, single.QCal, 9);

        var multi = Init(s => { s.WaterLevelUpstream = 3.0; s.FlagMulti = true; s.Nk = 3; s.B0 = 2; });
        Assert.True(multi.SluiceDischarge());
        Assert.Equal(5.37, multi.B0SumCal, 2);
        Assert.Equal(338.3, multi.QCal, 1);
        Assert.Equal(1.5, multi.Dz);
        Assert.InRange(multi.Epsilon, 0.9, 1);

        // 孔多而窄：边墩厚不能为负，迭代仍收敛
        var many = Init(s => { s.WaterLevelUpstream = 3.0; s.FlagMulti = true; s.Nk = 6; s.B0 = 1; });
        Assert.True(many.SluiceDischarge());
        Assert.Equal(5.63, many.B0SumCal, 2);
        Assert.Equal(321.0, many.QCal, 1);

        var narrow = Init(s => { s.FlagNarrow = true; s.Bs = 8; s.B0 = 8; });
        Assert.True(narrow.SluiceDischarge());
        Assert.Equal(1, narrow.Epsilon);
        Assert.Equal(324.2, narrow.QCal, 1);
    }
}
