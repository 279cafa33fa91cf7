/*
 * Holds the settings an adjustment run reads. These include whether failed baselines still join
 * the free adjustment, the integer mode codes, the chi-square level, the a priori baseline error
 * model for each axis, and the tolerances for the Kangcha check. The field initializers are the
 * defaults a new configuration starts with. The ISerializable pair stores each setting under its
 * field name, so a saved configuration restores with the same values.
 */
using System;
using System.Runtime.Serialization;

namespace NetAdjust
{
    /// <summary>
    /// 控制约束平差基线处理中用到的重要参数
    /// </summary>
    [Serializable()]
    public class NetAdjustConfig : ISerializable
    {
        /// <summary>
        /// 是否把未通过检验的基线向量也参与自由平差
        /// </summary>
        public bool IsUneligibleLineJoinAjust = false;
        /// <summary>
        /// 自由网平差类型，DYW或CASIO
        /// </summary>
        public int FreeAjustType = 0;
        /// <summary>
        /// 约束平差中是否解七参数
        /// </summary>
        public bool isCalcuedSevenParm = false;
        /// <summary>
        /// 高程拟合类型
        /// </summary>
        public int HeightFitMod = 2;



        /// <summary>
        /// WGS84的固定误差（米）
        /// </summary>
        public double FixedTolerance = 0.005;
        /// <summary>
        /// WGS84的每公里误差（ppm）
        /// </summary>
        public double ScaledTolerance = 1;
        /// <summary>
        /// x2检核显著性水平
        /// </summary>
        public double SignificaceLevel = 1;
        /// <summary>
        /// 方位角中误差加权的权系数
        /// </summary>
        public double BSStdLoef = 10;

        /// <summary>
        /// Integer code kept as-is and not checked here. Each X, Y and Z pair that follows gives a
        /// fixed part in metres and a proportional part in ppm. As unit arithmetic, 1 ppm of a 2000
        /// m baseline is 0.002 m, against the 0.005 m fixed default.
        /// </summary>
        public int BaslineDType = 0;
        /// <summary>
        /// X固定误差（米）
        /// </summary>
        public double FixedBaselineStdX = 0.005;
        /// <summary>
        /// X每公里误差（ppm）
        /// </summary>
        public double ScaledBaselineStdX = 1;
        /// <summary>
        /// Y固定误差（米）
        /// </summary>
        public double FixedBaselineStdY = 0.005;
        /// <summary>
        /// Y每公里误差（ppm）
        /// </summary>
        public double ScaledBaselineStdY = 1;
        /// <summary>
        /// Z固定误差（米）
        /// </summary>
        public double FixedBaselineStdZ = 0.005;
        /// <summary>
        /// Z每公里误差（ppm）
        /// </summary>
        public double ScaledBaselineStdZ = 1;

        /// <summary>
        /// 是否使用用杠差检核模式
        /// </summary>
        public bool IsUsedKangchaMode = false;
        /// <summary>
        /// 杠差检核时固定误差部分
        /// </summary>
        public float Kangcha_k0 = 2.5f;
        /// <summary>
        /// 杠差检核时比例误差部分
        /// </summary>
        public float Kangcha_k1 = 3;

        /// <summary>
        /// Starts from the field initializer defaults, for example HeightFitMod 2, BSStdLoef 10 and
        /// Kangcha_k0 2.5.
        /// </summary>
        public NetAdjustConfig()
        { }

        /// <summary>
        /// Reads the keys GetObjectData writes. Only BSStdLoef is optional: when the stream lacks
        /// it, the field keeps its default of 10. Any other missing key throws and stops the load.
        /// </summary>
        public NetAdjustConfig(SerializationInfo info, StreamingContext context)
        {
            this.IsUneligibleLineJoinAjust = info.GetBoolean("IsUneligibleLineJoinAjust");
            this.FreeAjustType = info.GetInt32("FreeAjustType");
            this.isCalcuedSevenParm = info.GetBoolean("isCalcuedSevenParm");
            this.HeightFitMod = info.GetInt32("HeightFitMod"); ;


            this.FixedTolerance = info.GetDouble("FixedTolerance");
            this.ScaledTolerance = info.GetDouble("ScaledTolerance");
            this.SignificaceLevel = info.GetDouble("SignificaceLevel");
            try
            {
                this.BSStdLoef = info.GetDouble("BSStdLoef");
            }
            catch (Exception ex)
            { }

            this.BaslineDType = info.GetInt32("BaslineDType");
            this.FixedBaselineStdX = info.GetDouble("FixedBaselineStdX");
            this.ScaledBaselineStdX = info.GetDouble("ScaledBaselineStdX");
            this.FixedBaselineStdY = info.GetDouble("FixedBaselineStdY");
            this.ScaledBaselineStdY = info.GetDouble("ScaledBaselineStdY");
            this.FixedBaselineStdZ = info.GetDouble("FixedBaselineStdZ");
            this.ScaledBaselineStdZ = info.GetDouble("ScaledBaselineStdZ");
            this.IsUsedKangchaMode = info.GetBoolean("IsUsedKangchaMode");
            // Kangcha_k0 and Kangcha_k1 are float fields, read with GetSingle to match the float
            // values AddValue stored.
            this.Kangcha_k0 = info.GetSingle("Kangcha_k0");
            this.Kangcha_k1 = info.GetSingle("Kangcha_k1");

        }

        /// <summary>
        /// Writes every setting, BSStdLoef included, so a configuration saved by this method reads
        /// back without needing the fallback in the constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("IsUneligibleLineJoinAjust", this.IsUneligibleLineJoinAjust);
            info.AddValue("FreeAjustType", this.FreeAjustType);
            info.AddValue("isCalcuedSevenParm", this.isCalcuedSevenParm);
            info.AddValue("HeightFitMod", this.HeightFitMod);


            info.AddValue("FixedTolerance", this.FixedTolerance);
            info.AddValue("ScaledTolerance", this.ScaledTolerance);

            info.AddValue("SignificaceLevel", this.SignificaceLevel);
            info.AddValue("BSStdLoef", this.BSStdLoef);

            info.AddValue("BaslineDType", this.BaslineDType);
            info.AddValue("FixedBaselineStdX", this.FixedBaselineStdX);
            info.AddValue("ScaledBaselineStdX", this.ScaledBaselineStdX);
            info.AddValue("FixedBaselineStdY", this.FixedBaselineStdY);
            info.AddValue("ScaledBaselineStdY", this.ScaledBaselineStdY);
            info.AddValue("FixedBaselineStdZ", this.FixedBaselineStdZ);
            info.AddValue("ScaledBaselineStdZ", this.ScaledBaselineStdZ);
            info.AddValue("IsUsedKangchaMode", this.IsUsedKangchaMode);
            info.AddValue("Kangcha_k0", this.Kangcha_k0);
            info.AddValue("Kangcha_k1", this.Kangcha_k1);
        }
    }
}
