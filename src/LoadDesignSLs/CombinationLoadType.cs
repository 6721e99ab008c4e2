namespace Sylavex.EngineeringService.LoadDesignSLs
{
    /// <summary>
    /// 作用力类别
    /// </summary>
    public enum CombinationLoadType
    {
        //**序号**  **荷载分类**	*永久作用*	*可变作用*	**备注**
        //1	自重（包含永久设备自重）	√		含泥砂浮容重
        /// <summary>
        /// 0	自重（包含永久设备自重）
        /// </summary>
        LoadDeadWeight = 0,
        //2	正常蓄水位时的静水压力（包括内、外水压力）	√		静水压力采用水的密度，但根据工程具体情况，当坝体混凝土表层有强透水性填料时，内水压力按水的密度计算，而外水压力按相应洪水期施工对坝体的浮托力折减数0.8计算；有外水排水实施的坝体按相应洪水期施工对坝体的浮托力折减数0.9计算
        /// <summary>
        /// 1	正常蓄水位时的静水压力（包括内水压力）
        /// </summary>
        LoadWaterPressure = 1,
        /// <summary>
        /// 2	正常蓄水位时的静水压力（包括外水压力）
        /// </summary>
        LoadExternalWaterPressure = 2,
        //3	正常蓄水位时的扬压力	√			
        /// <summary>
        /// 3	正常蓄水位时的扬压力	√			
        /// </summary>
        LoadUpliftPressure = 3,

        //4	冲击波的动水压力		√		按SL744-2016计算
        /// <summary>
        /// 4	冲击波的动水压力		√		按SL744-2016计算
        /// </summary>
        LoadWaterHammerPressure = 4,
        //5	水库泥沙在静止落定以后呈真空容重状态时的压力；水库淤泥对护墙、岸坡等产生的压力	√			
        /// <summary>
        /// 5	水库泥沙在静止落定以后呈真空容重状态时的压力；水库淤泥对护墙、岸坡等产生的压力	√			
        /// </summary>
        LoadRockPressure = 5,
        //6	淤沙浮容重时的压力；对淤沙浮容重时的土压力	√			
        /// <summary>
        /// 6	淤沙浮容重时的压力；对淤沙浮容重时的土压力	√			
        /// </summary>
        LoadEarthPressure = 6,



        //**序号**  **荷载分类**	*永久作用*	*可变作用*	**备注**
        //7	土压力	√			
        /// <summary>
        /// 7	土压力	√			
        /// </summary>
        LoadSandPressure = 7,
        //8	风荷载		√		按SL744-2016计算
        /// <summary>
        /// 8	风荷载		√		按SL744-2016计算
        /// </summary>
        LoadWind = 8,
        //9	雪荷载		√		按DL5077-1997附录计算
        /// <summary>
        /// 9	雪荷载		√		按DL5077-1997附录计算
        /// </summary>
        LoadSnow = 9,
        //10	冰压力		√		按DL/T5394-2007和DL5077-1997附录计算
        /// <summary>
        /// 10	冰压力		√		按DL/T5394-2007和DL5077-1997附录计算
        /// </summary>
        LoadIcePressure = 10,
        //11	冰冻压力		√		按DL/T5507-2015  6.6.7条,pf=0.5l(l为挡墙结构计算墙高)  kN/m，冰压力荷载：pn=7.9d  kN/m。
        /// <summary>
        /// 冰冻压力		√		按DL/T5507-2015  6.6.7条,pf=0.5l(l为挡墙结构计算墙高)  kN/m，冰压力荷载：pn=7.9d  kN/m。
        /// 11	冰冻压力
        /// </summary>
        LoadFrostHeavingPressure = 11,
        //12	波浪压力		√			
        /// <summary>
        /// 12	波浪压力		√			
        /// </summary>
        LoadWavePressure = 12,
        //13	地震荷载		√		按SL744-2016计算
        /// <summary>
        /// 13	地震荷载		√		按SL744-2016计算
        /// </summary>
        LoadEarthquake = 13,
        //14	其它		√		
        //************************************************
        //*        1、可变作用请查《水工建筑物荷载设计规范》SL744-2016表C.0.1-1 *
        //*        2、本表未包含永久性预加力                               *
        //*        3、本表对各作用均假定作用方向与构件受力方向一致                   *
        //************************************************
        /// <summary>
        /// 14 其它		√	
        /// </summary>
        OtherLoad = 14
    }
}
