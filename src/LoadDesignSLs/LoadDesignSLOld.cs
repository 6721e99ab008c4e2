namespace Sylavex.EngineeringService.LoadDesignSLs;

public class LoadDesignSLOld
{
    /// <summary>
    /// 自重
    /// </summary>
    public double Fa { get; set; }
    /// <summary>
    /// 地下水扬压力
    /// </summary>
    public double Fc { get; set; }
    /// <summary>
    /// 泥沙
    /// </summary>
    public double Fd { get; set; }
    /// <summary>
    /// 水重
    /// </summary>
    public double Fi { get; set; }
    /// <summary>
    /// 自动定义为波浪水平力，构筑物和设备的设计维护荷载，水面活荷载，车辆荷载，运行期检查维护人员和设备荷载
    /// </summary>
    public double Fj { get; set; }
    /// <summary>
    /// 温度作用及预压力等
    /// </summary>
    public double F0 { get; set; }
    /// <summary>
    /// 静水压力
    /// </summary>
    public double Fs { get; set; }
    /// <summary>
    /// 地震作用及其他
    /// </summary>
    public double Ft { get; set; }
    /// <summary>
    /// 防冻胀力
    /// </summary>
    public double Pfr { get; set; }
    /// <summary>
    /// 冰荷载强度
    /// </summary>
    public double Pir { get; set; }
    /// <summary>
    /// 静水压力集中值
    /// </summary>
    public double Pw { get; set; }
    /// <summary>
    /// 静水压力单位长度最大强度
    /// </summary>
    public double Pmax { get; set; }
    /// <summary>
    /// 静水压力单位长度最小强度
    /// </summary>
    public double Pmin { get; set; }
    /// <summary>
    /// 单位宽度下泥沙浮托力
    /// </summary>
    public double Ps { get; set; }

    /// <summary>
    /// 单位面积混凝土衬砌或砌体重力100-120KN/mm^3
    /// </summary>
    public double pcr { get; set; }
    /// <summary>
    /// 等效侧压力系数
    /// </summary>
    public double pe { get; set; }
    /// <summary>
    /// 土的单位面积防冻胀力KN/mm^3
    /// </summary>
    public double pfr { get; set; }
    /// <summary>
    /// 水的重度73.5KN/mm^3
    /// </summary>
    public double pg { get; set; }
    /// <summary>
    /// 渠壁的切向正压力
    /// </summary>
    public double ptr { get; set; }
    /// <summary>
    /// 渗透系数
    /// </summary>
    public double pw { get; set; }

    /// <summary>
    /// 垂直分力
    /// </summary>
    public double qh { get; set; }
    /// <summary>
    /// 水平分力
    /// </summary>
    public double qv { get; set; }
    /// <summary>
    /// 土的冻胀率
    /// </summary>
    public double s { get; set; }
    /// <summary>
    /// 土的单位重量
    /// </summary>
    public double w { get; set; }

    /// <summary>
    /// 水平正应力
    /// </summary>
    public double sigmah { get; set; }
    /// <summary>
    /// 水平切应力
    /// </summary>
    public double sigmaht { get; set; }
    /// <summary>
    /// 垂直正应力
    /// </summary>
    public double sigmav { get; set; }
    /// <summary>
    /// 垂直切应力
    /// </summary>
    public double sigmavt { get; set; }
    /// <summary>
    /// 剪应力
    /// </summary>
    public double taut { get; set; }
    /// <summary>
    /// 剪应力系数
    /// </summary>
    public double deltaHtau { get; set; }
    /// <summary>
    /// 温度差
    /// </summary>
    public double deltaTc { get; set; }
    /// <summary>
    /// 梯度温度内的衬砌材料温度差
    /// </summary>
    public double deltaTd { get; set; }
    /// <summary>
    /// 梯度温度内的衬砌材料温度差
    /// </summary>
    public double deltaTm { get; set; }
    /// <summary>
    /// 强度系数，取土的内摩擦角
    /// </summary>
    public double alphac { get; set; }
    /// <summary>
    /// 衬砌材料与土壤的粘结力
    /// </summary>
    public double c { get; set; }
    /// <summary>
    /// 冰的抗压强度，可取1000-2000KN/mm2
    /// </summary>
    public double cc { get; set; }
    /// <summary>
    ///泥沙与衬砌板块之间的滚动摩擦系数
    /// </summary>
    public double betac { get; set; }
    /// <summary>
    /// 衬砌材料的线胀系数
    /// </summary>
    public double gamma { get; set; }
    /// <summary>
    /// 衬砌材料的线胀系数
    /// </summary>
    public double gammac { get; set; }
    /// <summary>
    /// 水重参与混凝土衬砌、砌体衬砌抗滑、抗倾覆计算时，水重按可靠度要求减小的比例
    /// </summary>
    public double gammaR { get; set; }
    /// <summary>
    /// 衬砌体与土壤的有效重度，KN/mm3
    /// </summary>
    public double gammaSb { get; set; }
    /// <summary>
    /// 泥沙单位体积的干式质量KN/mm3
    /// </summary>
    public double gammaSd { get; set; }
    /// <summary>
    /// 水的重度
    /// </summary>
    public double gammaw { get; set; }
    /// <summary>
    /// 比奥数
    /// </summary>
    public double lambdac { get; set; }
    /// <summary>
    /// 土壤单位体积的湿式质量KN/mm3
    /// </summary>
    public double rhow { get; set; }
    /// <summary>
    /// 土壤内摩擦角度，渠道冻胀区面层外边坡与衬砌板块之间的土壤内摩擦角度
    /// </summary>
    public double phi { get; set; }
    //衬砌面层与土壤之间的内摩擦角
    public double phis { get; set; }
    /// <summary>
    /// 衬砌材料与土壤之间的摩擦系数
    /// </summary>
    public double A { get; set; }
    /// <summary>
    /// 分界线的水平尺寸
    /// </summary>
    public double B { get; set; }
    /// <summary>
    /// 渠床(顶板、底板)的计算厚度mm，一般取1mm
    /// </summary>
    public double hz { get; set; }
    /// <summary>
    /// 地下水扬压力平均强度折减系数
    /// </summary>
    public double deltai { get; set; }
}
