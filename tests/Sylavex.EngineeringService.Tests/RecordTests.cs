using Sylavex.EngineeringService.Calculations;
using Sylavex.EngineeringService.PenstockDesigns;
using Sylavex.EngineeringService.SideChannelSurfaces;

namespace Sylavex.EngineeringService.Tests;

public class RecordTests
{
    [Fact]
    public void Calculation_keeps_id_tenant_and_cascade_id_and_joins_its_name()
    {
        var id = Guid.NewGuid();
        var tenant = Guid.NewGuid();
        var calculation = new Calculation(id, null, "SX", "初设", "泄洪闸", "方案一", "稳定计算", "JS-01", "Stab", "", tenant, false, "1.2.3");

        Assert.Equal(id, calculation.Id);
        Assert.Equal(tenant, calculation.TenantId);
        Assert.Equal("1.2.3", calculation.CascadeId);
        Assert.Equal("初设泄洪闸方案一稳定计算", calculation.CalculationName);
    }

    [Fact]
    public void ExposedPenstockStress_reduces_the_stresses_and_marks_the_sides_of_90_degrees()
    {
        var result = new ExposedPenstockStressResult
        {
            Part = "K", Theta = 89.999999, Position = "内", StressType = "环向",
            Sigmax = 100, SigmaTheta = 50, Sigmar = 0, TauxTheta = 10
        };

        Assert.Equal(Math.Sqrt(7500 + 300), result.Sigma0Cal(), 9);
        Assert.Equal(result.Sigma0, Math.Sqrt(7800), 9);
        Assert.Equal("Kθ=90°-内环向", result.Name);
        result.Theta = 90.000001;
        Assert.Equal("Kθ=90°+内环向", result.Name);
        result.Theta = 45;
        Assert.Equal("Kθ=45°内环向", result.Name);
    }

    [Fact]
    public void SideChannelSurface_is_the_bottom_plus_the_depth()
    {
        var result = new SideChannelSurfaceResult { Dgc = 102.5, Hz = 3.25 };

        Assert.Equal(105.75, result.Sw, 9);
    }
}
