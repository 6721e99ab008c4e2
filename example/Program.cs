// 示例：应用层的一次调用——直墙上的波浪压力
using Sylavex.EngineeringService.LoadDesignSLs;

var wave = new LoadWavePressure
{
    Beta = 0,
    W = 20,
    D = 2000,
    Hm = 8,
    H = 8,
    BuildingGrade = 2,
    Gammaw = 10,
    BottomSlope = 0.02
};
// PwSub is called before any property below is read.
wave.PwSub();
// F3 rounds to three decimals; units are literal text.
Console.WriteLine($"Lm = {wave.Lm:F3} m");
Console.WriteLine($"Hp = {wave.Hp:F3} m");
Console.WriteLine($"Pw = {wave.Pw:F3} kN/m");
Console.WriteLine($"Ly = {wave.Ly:F3} m");
