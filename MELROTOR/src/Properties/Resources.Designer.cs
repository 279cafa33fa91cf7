#region 命名空间...

using System;

#endregion

namespace MELROTOR.Properties
{
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
            {
            get
                {
                if (object.ReferenceEquals(resourceMan, null))
                    {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MELROTOR.Properties.Resources", typeof (Resources).Assembly);
                    resourceMan = temp;
                    }
                return resourceMan;
                }
            }

        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
            {
            get
                {
                return resourceCulture;
                }
            set
                {
                resourceCulture = value;
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap activity_window_16_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("activity_window_16_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap alarm
            {
            get
                {
                object obj = ResourceManager.GetObject("alarm", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap BMP00004
            {
            get
                {
                object obj = ResourceManager.GetObject("BMP00004", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 取消 的本地化字符串。
        /// </summary>
        internal static string btProcessBarCancel
            {
            get
                {
                return ResourceManager.GetString("btProcessBarCancel", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 计算中... 的本地化字符串。
        /// </summary>
        internal static string Caculation
            {
            get
                {
                return ResourceManager.GetString("Caculation", resourceCulture);
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap CHART
            {
            get
                {
                object obj = ResourceManager.GetObject("CHART", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap collapseall_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("collapseall_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 Point name,Lat(DDD.MMSSss),Lon(DDD.MMSSss),Height(m) 的本地化字符串。
        /// </summary>
        internal static string CSVHeader
            {
            get
                {
                return ResourceManager.GetString("CSVHeader", resourceCulture);
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap cursor_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("cursor_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap cursor_hand_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("cursor_hand_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap deal_with
            {
            get
                {
                object obj = ResourceManager.GetObject("deal_with", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap down
            {
            get
                {
                object obj = ResourceManager.GetObject("down", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap ellip
            {
            get
                {
                object obj = ResourceManager.GetObject("ellip", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap error
            {
            get
                {
                object obj = ResourceManager.GetObject("error", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap export1616
            {
            get
                {
                object obj = ResourceManager.GetObject("export1616", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap fileimport_32x32
            {
            get
                {
                object obj = ResourceManager.GetObject("fileimport_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap filenew_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("filenew_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap filesave_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("filesave_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 固定点 的本地化字符串。
        /// </summary>
        internal static string Fix_Pos
            {
            get
                {
                return ResourceManager.GetString("Fix_Pos", resourceCulture);
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap fixedpoint
            {
            get
                {
                object obj = ResourceManager.GetObject("fixedpoint", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap folder0_1616
            {
            get
                {
                object obj = ResourceManager.GetObject("folder0_1616", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 流动站接收站间的单位权比较 的本地化字符串。
        /// </summary>
        internal static string frmReceiverMessage
            {
            get
                {
                return ResourceManager.GetString("frmReceiverMessage", resourceCulture);
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap gnome_run_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("gnome_run_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap grid_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("grid_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap import
            {
            get
                {
                object obj = ResourceManager.GetObject("import", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap import1
            {
            get
                {
                object obj = ResourceManager.GetObject("import1", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap import2
            {
            get
                {
                object obj = ResourceManager.GetObject("import2", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap info
            {
            get
                {
                object obj = ResourceManager.GetObject("info", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap information
            {
            get
                {
                object obj = ResourceManager.GetObject("information", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap klines
            {
            get
                {
                object obj = ResourceManager.GetObject("klines", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap layer_resize
            {
            get
                {
                object obj = ResourceManager.GetObject("layer_resize", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 三维网平差 的本地化字符串。
        /// </summary>
        internal static string lb3DNetworkAdjustment
            {
            get
                {
                return ResourceManager.GetString("lb3DNetworkAdjustment", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平差后的基线(WGS84) 的本地化字符串。
        /// </summary>
        internal static string lbAdjustedBaselinesinWGS84
            {
            get
                {
                return ResourceManager.GetString("lbAdjustedBaselinesinWGS84", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平差后的点（地方NEU） 的本地化字符串。
        /// </summary>
        internal static string lbAdjustedPointsinLocalNEU
            {
            get
                {
                return ResourceManager.GetString("lbAdjustedPointsinLocalNEU", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平差坐标（WGS84_BLH） 的本地化字符串。
        /// </summary>
        internal static string lbAdjustedPointsinWGS84BLH
            {
            get
                {
                return ResourceManager.GetString("lbAdjustedPointsinWGS84BLH", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平差坐标（WGS84_XYZ） 的本地化字符串。
        /// </summary>
        internal static string lbAdjustedPointsinWGS84XYZ
            {
            get
                {
                return ResourceManager.GetString("lbAdjustedPointsinWGS84XYZ", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 整周模糊度 的本地化字符串。
        /// </summary>
        internal static string lbAmbiguities
            {
            get
                {
                return ResourceManager.GetString("lbAmbiguities", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 天线高： 的本地化字符串。
        /// </summary>
        internal static string lbAntennaheight
            {
            get
                {
                return ResourceManager.GetString("lbAntennaheight", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 天线SN： 的本地化字符串。
        /// </summary>
        internal static string lbAntennaSN
            {
            get
                {
                return ResourceManager.GetString("lbAntennaSN", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 天线类型： 的本地化字符串。
        /// </summary>
        internal static string lbAntennatype
            {
            get
                {
                return ResourceManager.GetString("lbAntennatype", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 异步环闭合 的本地化字符串。
        /// </summary>
        internal static string lbASyncLoopClosure
            {
            get
                {
                return ResourceManager.GetString("lbASyncLoopClosure", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 固定解精度结果 的本地化字符串。
        /// </summary>
        internal static string lbBaselineFixedError
            {
            get
                {
                return ResourceManager.GetString("lbBaselineFixedError", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线 的本地化字符串。
        /// </summary>
        internal static string lbBaselineName
            {
            get
                {
                return ResourceManager.GetString("lbBaselineName", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 气线报告 的本地化字符串。
        /// </summary>
        internal static string lbBaselineReport
            {
            get
                {
                return ResourceManager.GetString("lbBaselineReport", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线改正数 的本地化字符串。
        /// </summary>
        internal static string lbBaselineResiduals
            {
            get
                {
                return ResourceManager.GetString("lbBaselineResiduals", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平差输入基线向量（WGS84） 的本地化字符串。
        /// </summary>
        internal static string lbBaselinesInputinWGS84
            {
            get
                {
                return ResourceManager.GetString("lbBaselinesInputinWGS84", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线解 的本地化字符串。
        /// </summary>
        internal static string lbBaselinesolutions
            {
            get
                {
                return ResourceManager.GetString("lbBaselinesolutions", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 上报内容 的本地化字符串。
        /// </summary>
        internal static string lbContent
            {
            get
                {
                return ResourceManager.GetString("lbContent", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 E 的本地化字符串。
        /// </summary>
        internal static string lbEast
            {
            get
                {
                return ResourceManager.GetString("lbEast", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 不允许与已知点连接 的本地化字符串。
        /// </summary>
        internal static string lbEditmultiplier
            {
            get
                {
                return ResourceManager.GetString("lbEditmultiplier", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 卫星截至高度： 的本地化字符串。
        /// </summary>
        internal static string lbElevationmask
            {
            get
                {
                return ResourceManager.GetString("lbElevationmask", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 固定模糊度汇总 的本地化字符串。
        /// </summary>
        internal static string lbfixedambiguitysummary
            {
            get
                {
                return ResourceManager.GetString("lbfixedambiguitysummary", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 固定解精度结果 的本地化字符串。
        /// </summary>
        internal static string lbFixedError
            {
            get
                {
                return ResourceManager.GetString("lbFixedError", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 浮点模糊度汇总 的本地化字符串。
        /// </summary>
        internal static string lbfloatambiguitysummary
            {
            get
                {
                return ResourceManager.GetString("lbfloatambiguitysummary", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 频率： 的本地化字符串。
        /// </summary>
        internal static string lbFrequency
            {
            get
                {
                return ResourceManager.GetString("lbFrequency", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 水平方向的均方根误差 的本地化字符串。
        /// </summary>
        internal static string lbHorizontalRMS
            {
            get
                {
                return ResourceManager.GetString("lbHorizontalRMS", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 间隔： 的本地化字符串。
        /// </summary>
        internal static string lbInterval
            {
            get
                {
                return ResourceManager.GetString("lbInterval", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 L1/L2截至高度： 的本地化字符串。
        /// </summary>
        internal static string lbLcmask
            {
            get
                {
                return ResourceManager.GetString("lbLcmask", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 长度： 的本地化字符串。
        /// </summary>
        internal static string lbLenth
            {
            get
                {
                return ResourceManager.GetString("lbLenth", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 天线标志： 的本地化字符串。
        /// </summary>
        internal static string lbMarkercode
            {
            get
                {
                return ResourceManager.GetString("lbMarkercode", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 标记名： 的本地化字符串。
        /// </summary>
        internal static string lbMarkername
            {
            get
                {
                return ResourceManager.GetString("lbMarkername", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 测量到： 的本地化字符串。
        /// </summary>
        internal static string lbMeasuredto
            {
            get
                {
                return ResourceManager.GetString("lbMeasuredto", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 最小比率： 的本地化字符串。
        /// </summary>
        internal static string lbMinimumratio
            {
            get
                {
                return ResourceManager.GetString("lbMinimumratio", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 N 的本地化字符串。
        /// </summary>
        internal static string lbNorth
            {
            get
                {
                return ResourceManager.GetString("lbNorth", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 不连接 的本地化字符串。
        /// </summary>
        internal static string lbNotConnected
            {
            get
                {
                return ResourceManager.GetString("lbNotConnected", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 不参与平差 的本地化字符串。
        /// </summary>
        internal static string lbNotJoinAdjust
            {
            get
                {
                return ResourceManager.GetString("lbNotJoinAdjust", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 卫星星历类型： 的本地化字符串。
        /// </summary>
        internal static string lbOrbittype
            {
            get
                {
                return ResourceManager.GetString("lbOrbittype", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 处理控制 的本地化字符串。
        /// </summary>
        internal static string lbProcessingcontrols
            {
            get
                {
                return ResourceManager.GetString("lbProcessingcontrols", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 接收机SN： 的本地化字符串。
        /// </summary>
        internal static string lbReceiverSN
            {
            get
                {
                return ResourceManager.GetString("lbReceiverSN", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 接收机类型： 的本地化字符串。
        /// </summary>
        internal static string lbReceivertype
            {
            get
                {
                return ResourceManager.GetString("lbReceivertype", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 接收机版本： 的本地化字符串。
        /// </summary>
        internal static string lbReceiverversion
            {
            get
                {
                return ResourceManager.GetString("lbReceiverversion", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 参考站 的本地化字符串。
        /// </summary>
        internal static string lbReference
            {
            get
                {
                return ResourceManager.GetString("lbReference", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 相对精度 的本地化字符串。
        /// </summary>
        internal static string lbRelativeError
            {
            get
                {
                return ResourceManager.GetString("lbRelativeError", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 重复基线闭合 的本地化字符串。
        /// </summary>
        internal static string lbRepeatBaselineClosure
            {
            get
                {
                return ResourceManager.GetString("lbRepeatBaselineClosure", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 需要的解的类型： 的本地化字符串。
        /// </summary>
        internal static string lbRequiredsolutiontype
            {
            get
                {
                return ResourceManager.GetString("lbRequiredsolutiontype", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 最弱基线RMS 的本地化字符串。
        /// </summary>
        internal static string lbRMSforPoorestBaseline
            {
            get
                {
                return ResourceManager.GetString("lbRMSforPoorestBaseline", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 流动站 的本地化字符串。
        /// </summary>
        internal static string lbRover
            {
            get
                {
                return ResourceManager.GetString("lbRover", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 相对精度 的本地化字符串。
        /// </summary>
        internal static string lbRtvError
            {
            get
                {
                return ResourceManager.GetString("lbRtvError", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 单频定位基线长度差值限制： 的本地化字符串。
        /// </summary>
        internal static string lbSinglefrequencyfixedbaselinemask
            {
            get
                {
                return ResourceManager.GetString("lbSinglefrequencyfixedbaselinemask", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 开始时间： 的本地化字符串。
        /// </summary>
        internal static string lbStarttime
            {
            get
                {
                return ResourceManager.GetString("lbStarttime", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 静态差分： 的本地化字符串。
        /// </summary>
        internal static string lbStaticProcessing
            {
            get
                {
                return ResourceManager.GetString("lbStaticProcessing", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 测站 的本地化字符串。
        /// </summary>
        internal static string lbStationName
            {
            get
                {
                return ResourceManager.GetString("lbStationName", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 结束时间： 的本地化字符串。
        /// </summary>
        internal static string lbStoptime
            {
            get
                {
                return ResourceManager.GetString("lbStoptime", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 异步环 的本地化字符串。
        /// </summary>
        internal static string lbSyncLoopClosure
            {
            get
                {
                return ResourceManager.GetString("lbSyncLoopClosure", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 对流层延迟模型： 的本地化字符串。
        /// </summary>
        internal static string lbTroposphericdelaymodel
            {
            get
                {
                return ResourceManager.GetString("lbTroposphericdelaymodel", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 不限制 的本地化字符串。
        /// </summary>
        internal static string lbUnlimited
            {
            get
                {
                return ResourceManager.GetString("lbUnlimited", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 U 的本地化字符串。
        /// </summary>
        internal static string lbUp
            {
            get
                {
                return ResourceManager.GetString("lbUp", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 竖直方向的均方根误差 的本地化字符串。
        /// </summary>
        internal static string lbVerticalRMS
            {
            get
                {
                return ResourceManager.GetString("lbVerticalRMS", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 最弱基线和点 的本地化字符串。
        /// </summary>
        internal static string lbweakestBaselineandPoint
            {
            get
                {
                return ResourceManager.GetString("lbweakestBaselineandPoint", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 已知点坐标（WGS84） 的本地化字符串。
        /// </summary>
        internal static string lbWGS84ControlPointsInput
            {
            get
                {
                return ResourceManager.GetString("lbWGS84ControlPointsInput", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 大地高： 的本地化字符串。
        /// </summary>
        internal static string lbWGS84height
            {
            get
                {
                return ResourceManager.GetString("lbWGS84height", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 纬度： 的本地化字符串。
        /// </summary>
        internal static string lbWGS84latitude
            {
            get
                {
                return ResourceManager.GetString("lbWGS84latitude", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 经度： 的本地化字符串。
        /// </summary>
        internal static string lbWGS84longitude
            {
            get
                {
                return ResourceManager.GetString("lbWGS84longitude", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 X： 的本地化字符串。
        /// </summary>
        internal static string lbWGS84X
            {
            get
                {
                return ResourceManager.GetString("lbWGS84X", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 Y： 的本地化字符串。
        /// </summary>
        internal static string lbWGS84Y
            {
            get
                {
                return ResourceManager.GetString("lbWGS84Y", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 Z： 的本地化字符串。
        /// </summary>
        internal static string lbWGS84Z
            {
            get
                {
                return ResourceManager.GetString("lbWGS84Z", resourceCulture);
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap left
            {
            get
                {
                object obj = ResourceManager.GetObject("left", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap logo2
            {
            get
                {
                object obj = ResourceManager.GetObject("logo2", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap magnifier_zoom_in_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("magnifier_zoom_in_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap magnifier_zoom_out_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("magnifier_zoom_out_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 要删除当前选择的项吗？ 的本地化字符串。
        /// </summary>
        internal static string msgConfirmDelete
            {
            get
                {
                return ResourceManager.GetString("msgConfirmDelete", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 导出到外业之星文件，出错 的本地化字符串。
        /// </summary>
        internal static string MsgExportFailed
            {
            get
                {
                return ResourceManager.GetString("MsgExportFailed", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 项目已经打开过,要覆盖吗？ 的本地化字符串。
        /// </summary>
        internal static string msgExsitProject
            {
            get
                {
                return ResourceManager.GetString("msgExsitProject", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 请首先选中要操作的项 的本地化字符串。
        /// </summary>
        internal static string MsgFirstChoose
            {
            get
                {
                return ResourceManager.GetString("MsgFirstChoose", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 非法输入 的本地化字符串。
        /// </summary>
        internal static string msgInvalidInput
            {
            get
                {
                return ResourceManager.GetString("msgInvalidInput", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 尚未选择要删除的项 的本地化字符串。
        /// </summary>
        internal static string msgNOselecteditem
            {
            get
                {
                return ResourceManager.GetString("msgNOselecteditem", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 尚未选择要删除的项。 的本地化字符串。
        /// </summary>
        internal static string msgSaveProject
            {
            get
                {
                return ResourceManager.GetString("msgSaveProject", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 导出到外业之星文件，成功 的本地化字符串。
        /// </summary>
        internal static string MsgSucceed
            {
            get
                {
                return ResourceManager.GetString("MsgSucceed", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 没有，无 的本地化字符串。
        /// </summary>
        internal static string None
            {
            get
                {
                return ResourceManager.GetString("None", resourceCulture);
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap open
            {
            get
                {
                object obj = ResourceManager.GetObject("open", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 杆高 的本地化字符串。
        /// </summary>
        internal static string pole_height
            {
            get
                {
                return ResourceManager.GetString("pole_height", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 PPP浮点解 的本地化字符串。
        /// </summary>
        internal static string PPP_Float
            {
            get
                {
                return ResourceManager.GetString("PPP_Float", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 PPP整数解 的本地化字符串。
        /// </summary>
        internal static string PPP_Int
            {
            get
                {
                return ResourceManager.GetString("PPP_Int", resourceCulture);
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap process_stop_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("process_stop_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap property_blue_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("property_blue_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap publish_enabled_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("publish_enabled_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 PureE 的本地化字符串。
        /// </summary>
        internal static string PureE
            {
            get
                {
                return ResourceManager.GetString("PureE", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 PureH 的本地化字符串。
        /// </summary>
        internal static string PureH
            {
            get
                {
                return ResourceManager.GetString("PureH", resourceCulture);
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap removeall_disable_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("removeall_disable_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap report
            {
            get
                {
                object obj = ResourceManager.GetObject("report", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap right
            {
            get
                {
                object obj = ResourceManager.GetObject("right", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap RINEX32
            {
            get
                {
                object obj = ResourceManager.GetObject("RINEX32", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 虚拟站差分 的本地化字符串。
        /// </summary>
        internal static string RTD
            {
            get
                {
                return ResourceManager.GetString("RTD", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 RTK浮点解 的本地化字符串。
        /// </summary>
        internal static string RTK_Float
            {
            get
                {
                return ResourceManager.GetString("RTK_Float", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 RTK整数解 的本地化字符串。
        /// </summary>
        internal static string RTK_Int
            {
            get
                {
                return ResourceManager.GetString("RTK_Int", resourceCulture);
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap save_edit_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("save_edit_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 JPEG图片 (*.jpg)|*.jpg 的本地化字符串。
        /// </summary>
        internal static string saveImagejpegFilter
            {
            get
                {
                return ResourceManager.GetString("saveImagejpegFilter", resourceCulture);
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap selec
            {
            get
                {
                object obj = ResourceManager.GetObject("selec", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap selection_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("selection_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 单点定位 的本地化字符串。
        /// </summary>
        internal static string Single
            {
            get
                {
                return ResourceManager.GetString("Single", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 斜高 的本地化字符串。
        /// </summary>
        internal static string slope_height
            {
            get
                {
                return ResourceManager.GetString("slope_height", resourceCulture);
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap stock_draw_circle_arc_24x24
            {
            get
                {
                object obj = ResourceManager.GetObject("stock_draw-circle-arc_24x24", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 天线高(m) 的本地化字符串。
        /// </summary>
        internal static string Str_AntH
            {
            get
                {
                return ResourceManager.GetString("Str_AntH", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线大地B(m) 的本地化字符串。
        /// </summary>
        internal static string Str_Bb
            {
            get
                {
                return ResourceManager.GetString("Str_Bb", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线椭球高(m) 的本地化字符串。
        /// </summary>
        internal static string Str_Bh
            {
            get
                {
                return ResourceManager.GetString("Str_Bh", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线大地L(m) 的本地化字符串。
        /// </summary>
        internal static string Str_Bl
            {
            get
                {
                return ResourceManager.GetString("Str_Bl", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 截至高角(度) 的本地化字符串。
        /// </summary>
        internal static string Str_ele
            {
            get
                {
                return ResourceManager.GetString("Str_ele", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 东北解中的东方向RMS 的本地化字符串。
        /// </summary>
        internal static string Str_ERMS
            {
            get
                {
                return ResourceManager.GetString("Str_ERMS", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 东北解中的北方向RMS 的本地化字符串。
        /// </summary>
        internal static string Str_NRMS
            {
            get
                {
                return ResourceManager.GetString("Str_NRMS", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 几何图形精度因子 的本地化字符串。
        /// </summary>
        internal static string Str_PDOP
            {
            get
                {
                return ResourceManager.GetString("Str_PDOP", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 点名 的本地化字符串。
        /// </summary>
        internal static string Str_pointname
            {
            get
                {
                return ResourceManager.GetString("Str_pointname", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 参考站至流动站距离分量X(m) 的本地化字符串。
        /// </summary>
        internal static string Str_Rb
            {
            get
                {
                return ResourceManager.GetString("Str_Rb", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 参考站至流动站距离分量Z(m) 的本地化字符串。
        /// </summary>
        internal static string Str_Rh
            {
            get
                {
                return ResourceManager.GetString("Str_Rh", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 参考站至流动站距离分量Y(m) 的本地化字符串。
        /// </summary>
        internal static string Str_Rl
            {
            get
                {
                return ResourceManager.GetString("Str_Rl", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 状态 的本地化字符串。
        /// </summary>
        internal static string Str_solution
            {
            get
                {
                return ResourceManager.GetString("Str_solution", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 历元开始测量时间 的本地化字符串。
        /// </summary>
        internal static string Str_StoreTime1
            {
            get
                {
                return ResourceManager.GetString("Str_StoreTime1", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 历元结束测量时间 的本地化字符串。
        /// </summary>
        internal static string Str_StoreTime2
            {
            get
                {
                return ResourceManager.GetString("Str_StoreTime2", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 有效卫星数 的本地化字符串。
        /// </summary>
        internal static string Str_UsedSate
            {
            get
                {
                return ResourceManager.GetString("Str_UsedSate", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 第三轴中的天向RMS 的本地化字符串。
        /// </summary>
        internal static string Str_ZRMS
            {
            get
                {
                return ResourceManager.GetString("Str_ZRMS", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 二维约束平差输入地方坐标系已知点坐标(2D) 的本地化字符串。
        /// </summary>
        internal static string str2DConstrantAdjustInLocal
            {
            get
                {
                return ResourceManager.GetString("str2DConstrantAdjustInLocal", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 两维转换参数: 的本地化字符串。
        /// </summary>
        internal static string str2dherlmertpara
            {
            get
                {
                return ResourceManager.GetString("str2dherlmertpara", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 三维约束平差输入地方坐标系已知点坐标(3D) 的本地化字符串。
        /// </summary>
        internal static string str3DConstrantAdjustInLocal
            {
            get
                {
                return ResourceManager.GetString("str3DConstrantAdjustInLocal", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 三维转换参数: 的本地化字符串。
        /// </summary>
        internal static string str3dherlmertpara
            {
            get
                {
                return ResourceManager.GetString("str3dherlmertpara", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平差 的本地化字符串。
        /// </summary>
        internal static string strAdjust
            {
            get
                {
                return ResourceManager.GetString("strAdjust", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平差计算 的本地化字符串。
        /// </summary>
        internal static string strAdjustment
            {
            get
                {
                return ResourceManager.GetString("strAdjustment", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平差选项 的本地化字符串。
        /// </summary>
        internal static string strAdjustOptions
            {
            get
                {
                return ResourceManager.GetString("strAdjustOptions", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 无法找到平差结果文件 的本地化字符串。
        /// </summary>
        internal static string strAdjustResultNotFind
            {
            get
                {
                return ResourceManager.GetString("strAdjustResultNotFind", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 警告 的本地化字符串。
        /// </summary>
        internal static string strAlarm
            {
            get
                {
                return ResourceManager.GetString("strAlarm", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 整网 的本地化字符串。
        /// </summary>
        internal static string strAllNet
            {
            get
                {
                return ResourceManager.GetString("strAllNet", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 全部处理 的本地化字符串。
        /// </summary>
        internal static string strAlLsolveline
            {
            get
                {
                return ResourceManager.GetString("strAlLsolveline", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 天线参考点高(m) 的本地化字符串。
        /// </summary>
        internal static string strAnttenaBottomHeight
            {
            get
                {
                return ResourceManager.GetString("strAnttenaBottomHeight", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 升序 的本地化字符串。
        /// </summary>
        internal static string StrAscendingOrder
            {
            get
                {
                return ResourceManager.GetString("StrAscendingOrder", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 异步环检核 的本地化字符串。
        /// </summary>
        internal static string strASyncBSCheck
            {
            get
                {
                return ResourceManager.GetString("strASyncBSCheck", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 异步环 的本地化字符串。
        /// </summary>
        internal static string strAsyncLoop
            {
            get
                {
                return ResourceManager.GetString("strAsyncLoop", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 已授权 的本地化字符串。
        /// </summary>
        internal static string strAuthorized
            {
            get
                {
                return ResourceManager.GetString("strAuthorized", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平均边长(m) 的本地化字符串。
        /// </summary>
        internal static string strAvgLength
            {
            get
                {
                return ResourceManager.GetString("strAvgLength", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线-大地B 的本地化字符串。
        /// </summary>
        internal static string strB
            {
            get
                {
                return ResourceManager.GetString("strB", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 起点(大地B) 的本地化字符串。
        /// </summary>
        internal static string strBaseB
            {
            get
                {
                return ResourceManager.GetString("strBaseB", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 起点(东E) 的本地化字符串。
        /// </summary>
        internal static string strBaseE
            {
            get
                {
                return ResourceManager.GetString("strBaseE", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 起点(上H) 的本地化字符串。
        /// </summary>
        internal static string strBaseH
            {
            get
                {
                return ResourceManager.GetString("strBaseH", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 起点(椭球高) 的本地化字符串。
        /// </summary>
        internal static string strBaseL
            {
            get
                {
                return ResourceManager.GetString("strBaseL", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线平差水平向量标准差(m) 的本地化字符串。
        /// </summary>
        internal static string strBaselineHorizontalStd
            {
            get
                {
                return ResourceManager.GetString("strBaselineHorizontalStd", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线平差长度标准差(m) 的本地化字符串。
        /// </summary>
        internal static string strBaselineLengthStd
            {
            get
                {
                return ResourceManager.GetString("strBaselineLengthStd", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线没有被解算，请先处理基线 的本地化字符串。
        /// </summary>
        internal static string strBaselineNotSolved
            {
            get
                {
                return ResourceManager.GetString("strBaselineNotSolved", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线结果 的本地化字符串。
        /// </summary>
        internal static string strBaselines
            {
            get
                {
                return ResourceManager.GetString("strBaselines", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 请输入基线 的本地化字符串。
        /// </summary>
        internal static string strBaselinesInput
            {
            get
                {
                return ResourceManager.GetString("strBaselinesInput", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平差输入基线向量（地方坐标系） 的本地化字符串。
        /// </summary>
        internal static string strBaselinesInputfor2dconstrantlocal
            {
            get
                {
                return ResourceManager.GetString("strBaselinesInputfor2dconstrantlocal", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平差输入基线向量（地方坐标系） 的本地化字符串。
        /// </summary>
        internal static string strBaselinesInputfor3dconstrantlocal
            {
            get
                {
                return ResourceManager.GetString("strBaselinesInputfor3dconstrantlocal", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 已知点坐标（WGS84）平差输入基线向量（WGS84） 的本地化字符串。
        /// </summary>
        internal static string strBaselinesInputforconstrantwgs84
            {
            get
                {
                return ResourceManager.GetString("strBaselinesInputforconstrantwgs84", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线解算 的本地化字符串。
        /// </summary>
        internal static string strBaselineSolve
            {
            get
                {
                return ResourceManager.GetString("strBaselineSolve", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 正在处理： 的本地化字符串。
        /// </summary>
        internal static string strBaselineSolveING
            {
            get
                {
                return ResourceManager.GetString("strBaselineSolveING", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 处理选中基线 的本地化字符串。
        /// </summary>
        internal static string strBaselineSolveSelected
            {
            get
                {
                return ResourceManager.GetString("strBaselineSolveSelected", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线解算结果 的本地化字符串。
        /// </summary>
        internal static string strBaselinesResult
            {
            get
                {
                return ResourceManager.GetString("strBaselinesResult", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线解算结果汇总 的本地化字符串。
        /// </summary>
        internal static string strBaselinesSummary
            {
            get
                {
                return ResourceManager.GetString("strBaselinesSummary", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线平差高程分量标准差(m) 的本地化字符串。
        /// </summary>
        internal static string strBaselineVerticalStd
            {
            get
                {
                return ResourceManager.GetString("strBaselineVerticalStd", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 起点(北N) 的本地化字符串。
        /// </summary>
        internal static string strBaseN
            {
            get
                {
                return ResourceManager.GetString("strBaseN", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 起点(服务器坐标系Z) 的本地化字符串。
        /// </summary>
        internal static string strBaseZ
            {
            get
                {
                return ResourceManager.GetString("strBaseZ", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 D:\Download 的本地化字符串。
        /// </summary>
        internal static string strBroadcast
            {
            get
                {
                return ResourceManager.GetString("strBroadcast", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线长度(m) 的本地化字符串。
        /// </summary>
        internal static string strBslength
            {
            get
                {
                return ResourceManager.GetString("strBslength", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线边解算 的本地化字符串。
        /// </summary>
        internal static string strBslineSolution
            {
            get
                {
                return ResourceManager.GetString("strBslineSolution", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 组合换算系数 的本地化字符串。
        /// </summary>
        internal static string strCombineScaleFactor
            {
            get
                {
                return ResourceManager.GetString("strCombineScaleFactor", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 置信水准(0-1) 的本地化字符串。
        /// </summary>
        internal static string strConfidencelevel
            {
            get
                {
                return ResourceManager.GetString("strConfidencelevel", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 地方平面坐标系下二维约束网平差 的本地化字符串。
        /// </summary>
        internal static string strConstrant2DNetAdjustInLocal
            {
            get
                {
                return ResourceManager.GetString("strConstrant2DNetAdjustInLocal", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 三维约束网地方平面坐标系下三维约束网平差 的本地化字符串。
        /// </summary>
        internal static string strConstrant3DNetAdjustInLocal
            {
            get
                {
                return ResourceManager.GetString("strConstrant3DNetAdjustInLocal", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 WGS84坐标系下约束网三维平差 的本地化字符串。
        /// </summary>
        internal static string strConstrant3DNetAdjustInWGS84
            {
            get
                {
                return ResourceManager.GetString("strConstrant3DNetAdjustInWGS84", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 WGS84坐标系约束平差 的本地化字符串。
        /// </summary>
        internal static string strConstrantAdjustInWGS84
            {
            get
                {
                return ResourceManager.GetString("strConstrantAdjustInWGS84", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 施工 的本地化字符串。
        /// </summary>
        internal static string strConstruction
            {
            get
                {
                return ResourceManager.GetString("strConstruction", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 已知点Excel文件(*.xls) 的本地化字符串。
        /// </summary>
        internal static string strControlPtFile
            {
            get
                {
                return ResourceManager.GetString("strControlPtFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 数据转换 的本地化字符串。
        /// </summary>
        internal static string strConverting
            {
            get
                {
                return ResourceManager.GetString("strConverting", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 Rinex转换保存位置： 的本地化字符串。
        /// </summary>
        internal static string strConvertingRinex
            {
            get
                {
                return ResourceManager.GetString("strConvertingRinex", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 坐标 的本地化字符串。
        /// </summary>
        internal static string strCoordinate
            {
            get
                {
                return ResourceManager.GetString("strCoordinate", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 坐标系统设置 的本地化字符串。
        /// </summary>
        internal static string strCoordinateSetting
            {
            get
                {
                return ResourceManager.GetString("strCoordinateSetting", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 科傻 的本地化字符串。
        /// </summary>
        internal static string strCosaDataExchange
            {
            get
                {
                return ResourceManager.GetString("strCosaDataExchange", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 CP文件读取出错 的本地化字符串。
        /// </summary>
        internal static string strCPFileReadError
            {
            get
                {
                return ResourceManager.GetString("strCPFileReadError", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 正在生成报告 的本地化字符串。
        /// </summary>
        internal static string strCreatingReport
            {
            get
                {
                return ResourceManager.GetString("strCreatingReport", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 数据概述 的本地化字符串。
        /// </summary>
        internal static string strDataSummary
            {
            get
                {
                return ResourceManager.GetString("strDataSummary", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 投影中央子午线 的本地化字符串。
        /// </summary>
        internal static string strDatumName
            {
            get
                {
                return ResourceManager.GetString("strDatumName", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 要删除选中的项吗？ 的本地化字符串。
        /// </summary>
        internal static string strDeleteConfirm
            {
            get
                {
                return ResourceManager.GetString("strDeleteConfirm", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 决定于设置的参考方差估值 的本地化字符串。
        /// </summary>
        internal static string strDependsonsigmadifined
            {
            get
                {
                return ResourceManager.GetString("strDependsonsigmadifined", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 降序 的本地化字符串。
        /// </summary>
        internal static string StrDescendingOrder
            {
            get
                {
                return ResourceManager.GetString("StrDescendingOrder", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 描述 的本地化字符串。
        /// </summary>
        internal static string strDescription
            {
            get
                {
                return ResourceManager.GetString("strDescription", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 磁盘空间不足，请处理。 的本地化字符串。
        /// </summary>
        internal static string strDiskspaceisless
            {
            get
                {
                return ResourceManager.GetString("strDiskspaceisless", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 L(D线）： 的本地化字符串。
        /// </summary>
        internal static string strDLenght
            {
            get
                {
                return ResourceManager.GetString("strDLenght", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 D线长度限差 的本地化字符串。
        /// </summary>
        internal static string strDlengthLimit
            {
            get
                {
                return ResourceManager.GetString("strDlengthLimit", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 D线以后的线不再转换方式 的本地化字符串。
        /// </summary>
        internal static string strDLineNotChangeDir
            {
            get
                {
                return ResourceManager.GetString("strDLineNotChangeDir", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 DXF文件已经保存为： 的本地化字符串。
        /// </summary>
        internal static string strDxfisSavedAs
            {
            get
                {
                return ResourceManager.GetString("strDxfisSavedAs", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 动态 的本地化字符串。
        /// </summary>
        internal static string strDynamic
            {
            get
                {
                return ResourceManager.GetString("strDynamic", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 测量时段串 的本地化字符串。
        /// </summary>
        internal static string strdynamictimeinfo
            {
            get
                {
                return ResourceManager.GetString("strdynamictimeinfo", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 E 的本地化字符串。
        /// </summary>
        internal static string strE
            {
            get
                {
                return ResourceManager.GetString("strE", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 截至高(度） 的本地化字符串。
        /// </summary>
        internal static string strECutoff
            {
            get
                {
                return ResourceManager.GetString("strECutoff", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 投影偏距(m) 的本地化字符串。
        /// </summary>
        internal static string strEleScaleFactor
            {
            get
                {
                return ResourceManager.GetString("strEleScaleFactor", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 高程控制 的本地化字符串。
        /// </summary>
        internal static string strElevationControl
            {
            get
                {
                return ResourceManager.GetString("strElevationControl", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 文件数大于： 的本地化字符串。
        /// </summary>
        internal static string strElinum
            {
            get
                {
                return ResourceManager.GetString("strElinum", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 地球椭球元数据丢失，请尝试重新安装! 的本地化字符串。
        /// </summary>
        internal static string strEllipseFileLost
            {
            get
                {
                return ResourceManager.GetString("strEllipseFileLost", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 参考椭球 的本地化字符串。
        /// </summary>
        internal static string strEllipsoid
            {
            get
                {
                return ResourceManager.GetString("strEllipsoid", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 大地高(m) 的本地化字符串。
        /// </summary>
        internal static string strEllipsoidH
            {
            get
                {
                return ResourceManager.GetString("strEllipsoidH", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 结束日期 的本地化字符串。
        /// </summary>
        internal static string strEndDate
            {
            get
                {
                return ResourceManager.GetString("strEndDate", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 结束时间 的本地化字符串。
        /// </summary>
        internal static string strEndTime
            {
            get
                {
                return ResourceManager.GetString("strEndTime", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 卫星星历文件: 的本地化字符串。
        /// </summary>
        internal static string strEphemerisFiles
            {
            get
                {
                return ResourceManager.GetString("strEphemerisFiles", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 错误 的本地化字符串。
        /// </summary>
        internal static string strError
            {
            get
                {
                return ResourceManager.GetString("strError", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 文件内部存在错误 的本地化字符串。
        /// </summary>
        internal static string strErrorInFile
            {
            get
                {
                return ResourceManager.GetString("strErrorInFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 精度 的本地化字符串。
        /// </summary>
        internal static string strErrorStd
            {
            get
                {
                return ResourceManager.GetString("strErrorStd", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 导出 的本地化字符串。
        /// </summary>
        internal static string strExport
            {
            get
                {
                return ResourceManager.GetString("strExport", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 失败 的本地化字符串。
        /// </summary>
        internal static string strFailed
            {
            get
                {
                return ResourceManager.GetString("strFailed", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 计算点定位失败 的本地化字符串。
        /// </summary>
        internal static string strFailedtoCalculatePostion
            {
            get
                {
                return ResourceManager.GetString("strFailedtoCalculatePostion", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 打开项目文件出错 的本地化字符串。
        /// </summary>
        internal static string strFailedtoOpenProject
            {
            get
                {
                return ResourceManager.GetString("strFailedtoOpenProject", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 已附加动态信息 的本地化字符串。
        /// </summary>
        internal static string strFileAttachedKinematicInfo
            {
            get
                {
                return ResourceManager.GetString("strFileAttachedKinematicInfo", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 转Rinex文件保存位置： 的本地化字符串。
        /// </summary>
        internal static string strFilesConverted2Rinex
            {
            get
                {
                return ResourceManager.GetString("strFilesConverted2Rinex", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 FIXED 的本地化字符串。
        /// </summary>
        internal static string strFixed
            {
            get
                {
                return ResourceManager.GetString("strFixed", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 FIXED解 的本地化字符串。
        /// </summary>
        internal static string strFixed_
            {
            get
                {
                return ResourceManager.GetString("strFixed_", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 FLOAT 的本地化字符串。
        /// </summary>
        internal static string strFloat
            {
            get
                {
                return ResourceManager.GetString("strFloat", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 FLOAT解 的本地化字符串。
        /// </summary>
        internal static string strFloat_
            {
            get
                {
                return ResourceManager.GetString("strFloat_", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 保存目录设置有问题，请检查R1R2目录是否也正确 的本地化字符串。
        /// </summary>
        internal static string strFolderFileWrong
            {
            get
                {
                return ResourceManager.GetString("strFolderFileWrong", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 自由三维网地方平面坐标系下三维平差 的本地化字符串。
        /// </summary>
        internal static string strFree3DNetAdjust
            {
            get
                {
                return ResourceManager.GetString("strFree3DNetAdjust", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 WGS84坐标系自由平差 的本地化字符串。
        /// </summary>
        internal static string strFreeAdjustInWGS84
            {
            get
                {
                return ResourceManager.GetString("strFreeAdjustInWGS84", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 频率(MHz) 的本地化字符串。
        /// </summary>
        internal static string strFrequency
            {
            get
                {
                return ResourceManager.GetString("strFrequency", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 地方高程异常（m） 的本地化字符串。
        /// </summary>
        internal static string strGeoidH
            {
            get
                {
                return ResourceManager.GetString("strGeoidH", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 已知点文件(*.gns) 的本地化字符串。
        /// </summary>
        internal static string strGNSFile
            {
            get
                {
                return ResourceManager.GetString("strGNSFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 正在生成报告，请等待。。。。 的本地化字符串。
        /// </summary>
        internal static string strGoReport
            {
            get
                {
                return ResourceManager.GetString("strGoReport", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 改化文件(*.GRD) 的本地化字符串。
        /// </summary>
        internal static string strGridFile
            {
            get
                {
                return ResourceManager.GetString("strGridFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线-地方坐标Up 的本地化字符串。
        /// </summary>
        internal static string strH
            {
            get
                {
                return ResourceManager.GetString("strH", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 高差改正参数 的本地化字符串。
        /// </summary>
        internal static string strHeightFittingParameter
            {
            get
                {
                return ResourceManager.GetString("strHeightFittingParameter", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似  正常高 的本地化字符串。
        /// </summary>
        internal static string strHightType0
            {
            get
                {
                return ResourceManager.GetString("strHightType0", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 大地高 的本地化字符串。
        /// </summary>
        internal static string strHightType1
            {
            get
                {
                return ResourceManager.GetString("strHightType1", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 北京54正常高 的本地化字符串。
        /// </summary>
        internal static string strHightType2
            {
            get
                {
                return ResourceManager.GetString("strHightType2", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 XXX正常高 的本地化字符串。
        /// </summary>
        internal static string strHightType3
            {
            get
                {
                return ResourceManager.GetString("strHightType3", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 正常高 的本地化字符串。
        /// </summary>
        internal static string strHightType4
            {
            get
                {
                return ResourceManager.GetString("strHightType4", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 测量时段名 的本地化字符串。
        /// </summary>
        internal static string strHisurvey
            {
            get
                {
                return ResourceManager.GetString("strHisurvey", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 水平方向的标准差 的本地化字符串。
        /// </summary>
        internal static string strHorizontalstd
            {
            get
                {
                return ResourceManager.GetString("strHorizontalstd", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 信噪比（SNR)等质量控制项低于设置的阈值： 的本地化字符串。
        /// </summary>
        internal static string strBRANOVOWarn
            {
            get
                {
                return ResourceManager.GetString("strBRANOVOWarn", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 测段ID 的本地化字符串。
        /// </summary>
        internal static string strID
            {
            get
                {
                return ResourceManager.GetString("strID", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 导入 的本地化字符串。
        /// </summary>
        internal static string strImport
            {
            get
                {
                return ResourceManager.GetString("strImport", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 文件输入 的本地化字符串。
        /// </summary>
        internal static string strImportFiles
            {
            get
                {
                return ResourceManager.GetString("strImportFiles", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 转换Hisurvey成功 的本地化字符串。
        /// </summary>
        internal static string StrimportHisurveyProFailed
            {
            get
                {
                return ResourceManager.GetString("StrimportHisurveyProFailed", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 转换Hisurvey成功 的本地化字符串。
        /// </summary>
        internal static string StrimportHisurveyProSuccess
            {
            get
                {
                return ResourceManager.GetString("StrimportHisurveyProSuccess", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 文件数小于: 的本地化字符串。
        /// </summary>
        internal static string strinElinum
            {
            get
                {
                return ResourceManager.GetString("strinElinum", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 信息 的本地化字符串。
        /// </summary>
        internal static string strInformation
            {
            get
                {
                return ResourceManager.GetString("strInformation", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 输入错误 的本地化字符串。
        /// </summary>
        internal static string strInputError
            {
            get
                {
                return ResourceManager.GetString("strInputError", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 输入无效 的本地化字符串。
        /// </summary>
        internal static string strInputInvalid
            {
            get
                {
                return ResourceManager.GetString("strInputInvalid", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 间隔 的本地化字符串。
        /// </summary>
        internal static string strInterval
            {
            get
                {
                return ResourceManager.GetString("strInterval", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 扁率的倒数 的本地化字符串。
        /// </summary>
        internal static string strInverseFlattenning
            {
            get
                {
                return ResourceManager.GetString("strInverseFlattenning", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 当前的基准信息已经升级，需要更新您的项目中基准信息，是否现在更新？ 的本地化字符串。
        /// </summary>
        internal static string strIsupdateDatumdata
            {
            get
                {
                return ResourceManager.GetString("strIsupdateDatumdata", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线-Z 的本地化字符串。
        /// </summary>
        internal static string strL
            {
            get
                {
                return ResourceManager.GetString("strL", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 约束网中基线限差(相对误差) 的本地化字符串。
        /// </summary>
        internal static string strLimit
            {
            get
                {
                return ResourceManager.GetString("strLimit", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 请加载含有时统分量的文件 的本地化字符串。
        /// </summary>
        internal static string strLoadRSP
            {
            get
                {
                return ResourceManager.GetString("strLoadRSP", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 闭合环相对误差(1/n) 的本地化字符串。
        /// </summary>
        internal static string strLoopRelativeError
            {
            get
                {
                return ResourceManager.GetString("strLoopRelativeError", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 闭合环总长度(m) 的本地化字符串。
        /// </summary>
        internal static string strLoopTotalLength
            {
            get
                {
                return ResourceManager.GetString("strLoopTotalLength", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 长半轴(m) 的本地化字符串。
        /// </summary>
        internal static string strMajorAxis
            {
            get
                {
                return ResourceManager.GetString("strMajorAxis", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 模式 的本地化字符串。
        /// </summary>
        internal static string strMode
            {
            get
                {
                return ResourceManager.GetString("strMode", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 导出到外业之星文件，不支持多文件 的本地化字符串。
        /// </summary>
        internal static string strMutiNotAllowed
            {
            get
                {
                return ResourceManager.GetString("strMutiNotAllowed", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线-地方坐标N 的本地化字符串。
        /// </summary>
        internal static string strN
            {
            get
                {
                return ResourceManager.GetString("strN", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 名称 的本地化字符串。
        /// </summary>
        internal static string strName
            {
            get
                {
                return ResourceManager.GetString("strName", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 导航卫星文件GPS和BD双星系不匹配 的本地化字符串。
        /// </summary>
        internal static string strNavfileTypNotSame
            {
            get
                {
                return ResourceManager.GetString("strNavfileTypNotSame", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 三维地面网平差 的本地化字符串。
        /// </summary>
        internal static string strNetworkAdjustment
            {
            get
                {
                return ResourceManager.GetString("strNetworkAdjustment", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 新建项目 的本地化字符串。
        /// </summary>
        internal static string strNewProject
            {
            get
                {
                return ResourceManager.GetString("strNewProject", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 否 的本地化字符串。
        /// </summary>
        internal static string strNo
            {
            get
                {
                return ResourceManager.GetString("strNo", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 没有选择基线 的本地化字符串。
        /// </summary>
        internal static string strNoBaselineSelected
            {
            get
                {
                return ResourceManager.GetString("strNoBaselineSelected", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 数据文件数为0 的本地化字符串。
        /// </summary>
        internal static string strNoDataFile
            {
            get
                {
                return ResourceManager.GetString("strNoDataFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 没有选择要进行转换的文件类型 的本地化字符串。
        /// </summary>
        internal static string strNoFileTypeSelected
            {
            get
                {
                return ResourceManager.GetString("strNoFileTypeSelected", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 非控制点 的本地化字符串。
        /// </summary>
        internal static string strNotControl
            {
            get
                {
                return ResourceManager.GetString("strNotControl", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 通知 的本地化字符串。
        /// </summary>
        internal static string strNotice
            {
            get
                {
                return ResourceManager.GetString("strNotice", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线没有被解算 的本地化字符串。
        /// </summary>
        internal static string strNotSolved
            {
            get
                {
                return ResourceManager.GetString("strNotSolved", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平差后的点 的本地化字符串。
        /// </summary>
        internal static string strNumberofAdjustedPoints
            {
            get
                {
                return ResourceManager.GetString("strNumberofAdjustedPoints", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 GPS基线数 的本地化字符串。
        /// </summary>
        internal static string strNumberofGPSBaselines
            {
            get
                {
                return ResourceManager.GetString("strNumberofGPSBaselines", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 异步环数 的本地化字符串。
        /// </summary>
        internal static string strNumofASyncLoops
            {
            get
                {
                return ResourceManager.GetString("strNumofASyncLoops", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 GPS基线数 的本地化字符串。
        /// </summary>
        internal static string strNumofBaselines
            {
            get
                {
                return ResourceManager.GetString("strNumofBaselines", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 处理文件数为： 的本地化字符串。
        /// </summary>
        internal static string strNumofFiles
            {
            get
                {
                return ResourceManager.GetString("strNumofFiles", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 重复基线数 的本地化字符串。
        /// </summary>
        internal static string strNumofRepeatedBaselines
            {
            get
                {
                return ResourceManager.GetString("strNumofRepeatedBaselines", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 测站数 的本地化字符串。
        /// </summary>
        internal static string strNumofStations
            {
            get
                {
                return ResourceManager.GetString("strNumofStations", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 同步环数 的本地化字符串。
        /// </summary>
        internal static string strNumofSyncLoops
            {
            get
                {
                return ResourceManager.GetString("strNumofSyncLoops", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 观测文件(*.*) 的本地化字符串。
        /// </summary>
        internal static string strObservationFiles
            {
            get
                {
                return ResourceManager.GetString("strObservationFiles", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 采样间隔 的本地化字符串。
        /// </summary>
        internal static string strObsInterval
            {
            get
                {
                return ResourceManager.GetString("strObsInterval", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 确定 的本地化字符串。
        /// </summary>
        internal static string StrOk
            {
            get
                {
                return ResourceManager.GetString("StrOk", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 打开 的本地化字符串。
        /// </summary>
        internal static string strOpenProject
            {
            get
                {
                return ResourceManager.GetString("strOpenProject", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 合格 的本地化字符串。
        /// </summary>
        internal static string strPassed
            {
            get
                {
                return ResourceManager.GetString("strPassed", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 路径不正确 的本地化字符串。
        /// </summary>
        internal static string strPathnotValid
            {
            get
                {
                return ResourceManager.GetString("strPathnotValid", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 位置精度因子 的本地化字符串。
        /// </summary>
        internal static string strPDOP
            {
            get
                {
                return ResourceManager.GetString("strPDOP", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 天线相位中心高(m) 的本地化字符串。
        /// </summary>
        internal static string strPhaseCenterHeight
            {
            get
                {
                return ResourceManager.GetString("strPhaseCenterHeight", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平面控制 的本地化字符串。
        /// </summary>
        internal static string strPlaneControl
            {
            get
                {
                return ResourceManager.GetString("strPlaneControl", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平面+高程控制 的本地化字符串。
        /// </summary>
        internal static string strPlaneElevationControl
            {
            get
                {
                return ResourceManager.GetString("strPlaneElevationControl", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 请先创建或者打开一个工程 的本地化字符串。
        /// </summary>
        internal static string strPleaseCreateoropenaprojectfirst
            {
            get
                {
                return ResourceManager.GetString("strPleaseCreateoropenaprojectfirst", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 输出DXF文件完成，输出文件位于： 的本地化字符串。
        /// </summary>
        internal static string strPlotDXF
            {
            get
                {
                return ResourceManager.GetString("strPlotDXF", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 数据保存完毕 的本地化字符串。
        /// </summary>
        internal static string strPlotDXF2
            {
            get
                {
                return ResourceManager.GetString("strPlotDXF2", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 点 的本地化字符串。
        /// </summary>
        internal static string strPointName
            {
            get
                {
                return ResourceManager.GetString("strPointName", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 控制点 的本地化字符串。
        /// </summary>
        internal static string strPoints
            {
            get
                {
                return ResourceManager.GetString("strPoints", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 故障探测点点名: 的本地化字符串。
        /// </summary>
        internal static string strPointsFile
            {
            get
                {
                return ResourceManager.GetString("strPointsFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 采集点文件(*.gps)|*.gps 的本地化字符串。
        /// </summary>
        internal static string strPointsFile2
            {
            get
                {
                return ResourceManager.GetString("strPointsFile2", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 点文件(*.CSV)|*.csv|所有文件(*.*)|*.* 的本地化字符串。
        /// </summary>
        internal static string strPointsFile3
            {
            get
                {
                return ResourceManager.GetString("strPointsFile3", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 位置解(m) 的本地化字符串。
        /// </summary>
        internal static string strPostionStd
            {
            get
                {
                return ResourceManager.GetString("strPostionStd", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 后处理差分 的本地化字符串。
        /// </summary>
        internal static string strPPK
            {
            get
                {
                return ResourceManager.GetString("strPPK", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 定位质量不好，请选择数据质量好的观测数据 的本地化字符串。
        /// </summary>
        internal static string strPPKReportWarn
            {
            get
                {
                return ResourceManager.GetString("strPPKReportWarn", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 后处理差分例子解 的本地化字符串。
        /// </summary>
        internal static string strPPKSample
            {
            get
                {
                return ResourceManager.GetString("strPPKSample", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 精密星历 的本地化字符串。
        /// </summary>
        internal static string strPrecise
            {
            get
                {
                return ResourceManager.GetString("strPrecise", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 主要 的本地化字符串。
        /// </summary>
        internal static string strPrincipal
            {
            get
                {
                return ResourceManager.GetString("strPrincipal", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 已授权试用 的本地化字符串。
        /// </summary>
        internal static string strProbation
            {
            get
                {
                return ResourceManager.GetString("strProbation", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 导出文件 的本地化字符串。
        /// </summary>
        internal static string strProcess
            {
            get
                {
                return ResourceManager.GetString("strProcess", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 处理全部 的本地化字符串。
        /// </summary>
        internal static string strProcessAll
            {
            get
                {
                return ResourceManager.GetString("strProcessAll", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 开始处理基线 的本地化字符串。
        /// </summary>
        internal static string strProcessBaseline
            {
            get
                {
                return ResourceManager.GetString("strProcessBaseline", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 处理 的本地化字符串。
        /// </summary>
        internal static string strProcessing
            {
            get
                {
                return ResourceManager.GetString("strProcessing", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 处理选项 的本地化字符串。
        /// </summary>
        internal static string strProcessingOptions
            {
            get
                {
                return ResourceManager.GetString("strProcessingOptions", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 测段 的本地化字符串。
        /// </summary>
        internal static string strProject
            {
            get
                {
                return ResourceManager.GetString("strProject", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 项目信息 的本地化字符串。
        /// </summary>
        internal static string strProjectInfo
            {
            get
                {
                return ResourceManager.GetString("strProjectInfo", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 项目文件不存在！ 的本地化字符串。
        /// </summary>
        internal static string strProjectInvalid
            {
            get
                {
                return ResourceManager.GetString("strProjectInvalid", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 投影方式 的本地化字符串。
        /// </summary>
        internal static string strProjectionMethod
            {
            get
                {
                return ResourceManager.GetString("strProjectionMethod", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 请输入项目名称 的本地化字符串。
        /// </summary>
        internal static string strProjectName
            {
            get
                {
                return ResourceManager.GetString("strProjectName", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 项目特性 的本地化字符串。
        /// </summary>
        internal static string strProjectProperties
            {
            get
                {
                return ResourceManager.GetString("strProjectProperties", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 项目报告 的本地化字符串。
        /// </summary>
        internal static string strProjectReport
            {
            get
                {
                return ResourceManager.GetString("strProjectReport", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 正在安装Office Word 组件，
        ///该组件用于生成Word报告。
        ///它是免费的，您可以在网络上下载安装。
        ///如果不是保存在本地，您可以登录微软网站http://office.microsoft.com下载安装。
        ///（安装时根据引导选择USer maintaince，下载相应的组件） 的本地化字符串。
        /// </summary>
        internal static string strPromptOffice
            {
            get
                {
                return ResourceManager.GetString("strPromptOffice", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 html报告 .htm|.htm 的本地化字符串。
        /// </summary>
        internal static string strProReportHtm
            {
            get
                {
                return ResourceManager.GetString("strProReportHtm", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 PDF文件 .pdf|.pdf 的本地化字符串。
        /// </summary>
        internal static string strProReportPDF
            {
            get
                {
                return ResourceManager.GetString("strProReportPDF", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 测量处理软件(结果文件) .txt|*.txt 的本地化字符串。
        /// </summary>
        internal static string strProReportTxt
            {
            get
                {
                return ResourceManager.GetString("strProReportTxt", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 文档报告 .doc|.doc 的本地化字符串。
        /// </summary>
        internal static string strProReportWord
            {
            get
                {
                return ResourceManager.GetString("strProReportWord", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 已知点E、N坐标文件内的坐标错误，跳过该点 的本地化字符串。
        /// </summary>
        internal static string strPtError
            {
            get
                {
                return ResourceManager.GetString("strPtError", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线质量检核 的本地化字符串。
        /// </summary>
        internal static string strQCProcess
            {
            get
                {
                return ResourceManager.GetString("strQCProcess", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 质量检核： 的本地化字符串。
        /// </summary>
        internal static string strQualityChecks
            {
            get
                {
                return ResourceManager.GetString("strQualityChecks", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 检验比率 的本地化字符串。
        /// </summary>
        internal static string strRatio
            {
            get
                {
                return ResourceManager.GetString("strRatio", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 验前单位权方差(m) 的本地化字符串。
        /// </summary>
        internal static string strRatioofStandardErrorofUnitWeight
            {
            get
                {
                return ResourceManager.GetString("strRatioofStandardErrorofUnitWeight", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 正在读入文件 的本地化字符串。
        /// </summary>
        internal static string strReadingFile
            {
            get
                {
                return ResourceManager.GetString("strReadingFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 读取卫星星历文件失败 的本地化字符串。
        /// </summary>
        internal static string strReadNavigationFileFailed
            {
            get
                {
                return ResourceManager.GetString("strReadNavigationFileFailed", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 天线参考点高(m) 的本地化字符串。
        /// </summary>
        internal static string strReceiverBottomHeight
            {
            get
                {
                return ResourceManager.GetString("strReceiverBottomHeight", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 钟差(m) 的本地化字符串。
        /// </summary>
        internal static string strReceiverClockError
            {
            get
                {
                return ResourceManager.GetString("strReceiverClockError", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 恢复备份 的本地化字符串。
        /// </summary>
        internal static string strRecoverFailed
            {
            get
                {
                return ResourceManager.GetString("strRecoverFailed", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 是否从备份文件中恢复项目数据？ 的本地化字符串。
        /// </summary>
        internal static string strRecoverFromCopy
            {
            get
                {
                return ResourceManager.GetString("strRecoverFromCopy", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 注册 的本地化字符串。
        /// </summary>
        internal static string strReg
            {
            get
                {
                return ResourceManager.GetString("strReg", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 校验码不正确请重新输入 的本地化字符串。
        /// </summary>
        internal static string strRegCodeWrong
            {
            get
                {
                return ResourceManager.GetString("strRegCodeWrong", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 注册成功 的本地化字符串。
        /// </summary>
        internal static string strRegSucceed
            {
            get
                {
                return ResourceManager.GetString("strRegSucceed", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 拒绝 的本地化字符串。
        /// </summary>
        internal static string strRejected
            {
            get
                {
                return ResourceManager.GetString("strRejected", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 相对误差 的本地化字符串。
        /// </summary>
        internal static string strRelativeError
            {
            get
                {
                return ResourceManager.GetString("strRelativeError", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 重复基线 的本地化字符串。
        /// </summary>
        internal static string strRepeatBaseline
            {
            get
                {
                return ResourceManager.GetString("strRepeatBaseline", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 重复基线 的本地化字符串。
        /// </summary>
        internal static string strRepeatedBaseline
            {
            get
                {
                return ResourceManager.GetString("strRepeatedBaseline", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 报告 的本地化字符串。
        /// </summary>
        internal static string strReport
            {
            get
                {
                return ResourceManager.GetString("strReport", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 报表设置 的本地化字符串。
        /// </summary>
        internal static string strReportOptions
            {
            get
                {
                return ResourceManager.GetString("strReportOptions", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 地方直角坐标系二维约束平差成果 的本地化字符串。
        /// </summary>
        internal static string strResultOf2DConstrantAdjustInLocal
            {
            get
                {
                return ResourceManager.GetString("strResultOf2DConstrantAdjustInLocal", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 地方平面坐标系下constrant3D平差结果 的本地化字符串。
        /// </summary>
        internal static string strResultOf3DConstrantAdjustInLocal
            {
            get
                {
                return ResourceManager.GetString("strResultOf3DConstrantAdjustInLocal", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 WGS84坐标系约束平差结果 的本地化字符串。
        /// </summary>
        internal static string strResultOfConstrantAdjustInWGS84
            {
            get
                {
                return ResourceManager.GetString("strResultOfConstrantAdjustInWGS84", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 WGS84坐标系自由平差结果 的本地化字符串。
        /// </summary>
        internal static string strResultOfFreeAdjustInWGS84
            {
            get
                {
                return ResourceManager.GetString("strResultOfFreeAdjustInWGS84", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 Rinex转换 的本地化字符串。
        /// </summary>
        internal static string strRinexConvert
            {
            get
                {
                return ResourceManager.GetString("strRinexConvert", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 Rinex格式(*.*) 的本地化字符串。
        /// </summary>
        internal static string strRinexFile
            {
            get
                {
                return ResourceManager.GetString("strRinexFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 转Rinex过程的提示信息会在这里显示。。。 的本地化字符串。
        /// </summary>
        internal static string strRinexMessage
            {
            get
                {
                return ResourceManager.GetString("strRinexMessage", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 水平方向的均方根误差 的本地化字符串。
        /// </summary>
        internal static string strRMSE
            {
            get
                {
                return ResourceManager.GetString("strRMSE", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 水平方向的均方根误差 的本地化字符串。
        /// </summary>
        internal static string strRMSN
            {
            get
                {
                return ResourceManager.GetString("strRMSN", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 竖直方向的均方根误差 的本地化字符串。
        /// </summary>
        internal static string strRMSZ
            {
            get
                {
                return ResourceManager.GetString("strRMSZ", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线和环闭合 的本地化字符串。
        /// </summary>
        internal static string strRtbsandLoop
            {
            get
                {
                return ResourceManager.GetString("strRtbsandLoop", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 RTD报告 的本地化字符串。
        /// </summary>
        internal static string strRTDReport
            {
            get
                {
                return ResourceManager.GetString("strRTDReport", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 当前工程中存在相同的控制点 的本地化字符串。
        /// </summary>
        internal static string strSameCPointNameinProject
            {
            get
                {
                return ResourceManager.GetString("strSameCPointNameinProject", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 卫星数量(星) 的本地化字符串。
        /// </summary>
        internal static string strSatNum
            {
            get
                {
                return ResourceManager.GetString("strSatNum", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 卫星数量 的本地化字符串。
        /// </summary>
        internal static string strSats
            {
            get
                {
                return ResourceManager.GetString("strSats", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 长度比例系数 的本地化字符串。
        /// </summary>
        internal static string strScale
            {
            get
                {
                return ResourceManager.GetString("strScale", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 正在查询文件 的本地化字符串。
        /// </summary>
        internal static string strSearchTupo
            {
            get
                {
                return ResourceManager.GetString("strSearchTupo", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 解类型 的本地化字符串。
        /// </summary>
        internal static string strSecond
            {
            get
                {
                return ResourceManager.GetString("strSecond", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 设置 的本地化字符串。
        /// </summary>
        internal static string StrSettings
            {
            get
                {
                return ResourceManager.GetString("StrSettings", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 Tau检验的显著性水平(0-1) 的本地化字符串。
        /// </summary>
        internal static string strSignificanceLevelforTauTest
            {
            get
                {
                return ResourceManager.GetString("strSignificanceLevelforTauTest", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 天空图 的本地化字符串。
        /// </summary>
        internal static string strSkyplot
            {
            get
                {
                return ResourceManager.GetString("strSkyplot", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 斜高(m) 的本地化字符串。
        /// </summary>
        internal static string strSlantHeight
            {
            get
                {
                return ResourceManager.GetString("strSlantHeight", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 单位选择：非动态，则使用静态数据处理 的本地化字符串。
        /// </summary>
        internal static string strSLineNotDynamicCoord
            {
            get
                {
                return ResourceManager.GetString("strSLineNotDynamicCoord", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 参数文档文件(Doc格式)Files|*.doc 的本地化字符串。
        /// </summary>
        internal static string strSloveReport
            {
            get
                {
                return ResourceManager.GetString("strSloveReport", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 SNR曲线图 的本地化字符串。
        /// </summary>
        internal static string strSNRPlot
            {
            get
                {
                return ResourceManager.GetString("strSNRPlot", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 软件名称 的本地化字符串。
        /// </summary>
        internal static string strSoftName
            {
            get
                {
                return ResourceManager.GetString("strSoftName", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 解的类型 的本地化字符串。
        /// </summary>
        internal static string strSolutionType
            {
            get
                {
                return ResourceManager.GetString("strSolutionType", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 解算失败 的本地化字符串。
        /// </summary>
        internal static string strSolveFailed
            {
            get
                {
                return ResourceManager.GetString("strSolveFailed", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 解算完成 的本地化字符串。
        /// </summary>
        internal static string strSolveFinished
            {
            get
                {
                return ResourceManager.GetString("strSolveFinished", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 SP3文件 的本地化字符串。
        /// </summary>
        internal static string strSP3File
            {
            get
                {
                return ResourceManager.GetString("strSP3File", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 起始日期 的本地化字符串。
        /// </summary>
        internal static string strStartDate
            {
            get
                {
                return ResourceManager.GetString("strStartDate", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 起始时间 的本地化字符串。
        /// </summary>
        internal static string strStartTime
            {
            get
                {
                return ResourceManager.GetString("strStartTime", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 静态 的本地化字符串。
        /// </summary>
        internal static string strStatic
            {
            get
                {
                return ResourceManager.GetString("strStatic", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 状态 的本地化字符串。
        /// </summary>
        internal static string strStatus
            {
            get
                {
                return ResourceManager.GetString("strStatus", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 相对精度(1/x) 的本地化字符串。
        /// </summary>
        internal static string strStdDev
            {
            get
                {
                return ResourceManager.GetString("strStdDev", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 异常值t检验的显著性水平 的本地化字符串。
        /// </summary>
        internal static string strSTolerance
            {
            get
                {
                return ResourceManager.GetString("strSTolerance", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 停止报告 的本地化字符串。
        /// </summary>
        internal static string strStopReport
            {
            get
                {
                return ResourceManager.GetString("strStopReport", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 卫星PRN 的本地化字符串。
        /// </summary>
        internal static string strSVID
            {
            get
                {
                return ResourceManager.GetString("strSVID", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 同步环检核 的本地化字符串。
        /// </summary>
        internal static string strSyncBSCheck
            {
            get
                {
                return ResourceManager.GetString("strSyncBSCheck", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 同步环 的本地化字符串。
        /// </summary>
        internal static string strSyncLoop
            {
            get
                {
                return ResourceManager.GetString("strSyncLoop", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 测量系统 的本地化字符串。
        /// </summary>
        internal static string strSystem
            {
            get
                {
                return ResourceManager.GetString("strSystem", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 目标高(m) 的本地化字符串。
        /// </summary>
        internal static string strTargetH
            {
            get
                {
                return ResourceManager.GetString("strTargetH", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 可疑点检测的域放量参数 的本地化字符串。
        /// </summary>
        internal static string strTaulimit
            {
            get
                {
                return ResourceManager.GetString("strTaulimit", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 三维控制 的本地化字符串。
        /// </summary>
        internal static string strThreeDimControl
            {
            get
                {
                return ResourceManager.GetString("strThreeDimControl", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 历元时间 的本地化字符串。
        /// </summary>
        internal static string strTime
            {
            get
                {
                return ResourceManager.GetString("strTime", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 TimeSpan 的本地化字符串。
        /// </summary>
        internal static string strTimeSpan
            {
            get
                {
                return ResourceManager.GetString("strTimeSpan", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 time spanfor args格式是小时：分钟 的本地化字符串。
        /// </summary>
        internal static string strTimeSpan2
            {
            get
                {
                return ResourceManager.GetString("strTimeSpan2", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线限差 的本地化字符串。
        /// </summary>
        internal static string strTolerance
            {
            get
                {
                return ResourceManager.GetString("strTolerance", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 追踪 的本地化字符串。
        /// </summary>
        internal static string strTracking
            {
            get
                {
                return ResourceManager.GetString("strTracking", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 Trimble 的本地化字符串。
        /// </summary>
        internal static string strTrimbleDataExchange
            {
            get
                {
                return ResourceManager.GetString("strTrimbleDataExchange", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 网格 的本地化字符串。
        /// </summary>
        internal static string strTriple
            {
            get
                {
                return ResourceManager.GetString("strTriple", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 WIDE解 的本地化字符串。
        /// </summary>
        internal static string strTriple_
            {
            get
                {
                return ResourceManager.GetString("strTriple_", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 二维控制 的本地化字符串。
        /// </summary>
        internal static string strTwoDimControl
            {
            get
                {
                return ResourceManager.GetString("strTwoDimControl", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 二维+三维控制 的本地化字符串。
        /// </summary>
        internal static string strTwoThreeDimControl
            {
            get
                {
                return ResourceManager.GetString("strTwoThreeDimControl", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 未经授权 的本地化字符串。
        /// </summary>
        internal static string strUnAuthorized
            {
            get
                {
                return ResourceManager.GetString("strUnAuthorized", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 未注册 的本地化字符串。
        /// </summary>
        internal static string strUnreg
            {
            get
                {
                return ResourceManager.GetString("strUnreg", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 使用卫星数 的本地化字符串。
        /// </summary>
        internal static string strUsed
            {
            get
                {
                return ResourceManager.GetString("strUsed", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 用户输入 的本地化字符串。
        /// </summary>
        internal static string strUserInput
            {
            get
                {
                return ResourceManager.GetString("strUserInput", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 取值范围 的本地化字符串。
        /// </summary>
        internal static string strValue
            {
            get
                {
                return ResourceManager.GetString("strValue", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 可变参数 的本地化字符串。
        /// </summary>
        internal static string strVariable
            {
            get
                {
                return ResourceManager.GetString("strVariable", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 竖直高(m) 的本地化字符串。
        /// </summary>
        internal static string strVerticalHeight
            {
            get
                {
                return ResourceManager.GetString("strVerticalHeight", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 高程解(m) 的本地化字符串。
        /// </summary>
        internal static string strVerticalStd
            {
            get
                {
                return ResourceManager.GetString("strVerticalStd", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 警告 的本地化字符串。
        /// </summary>
        internal static string StrWarning
            {
            get
                {
                return ResourceManager.GetString("StrWarning", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 Warning! Title cannot contain punctuation marks有错误，请检查点名和project名称。 特殊字符。 的本地化字符串。
        /// </summary>
        internal static string strWarnODir
            {
            get
                {
                return ResourceManager.GetString("strWarnODir", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 最弱基线和点 的本地化字符串。
        /// </summary>
        internal static string strWeakestbaselineandPoint
            {
            get
                {
                return ResourceManager.GetString("strWeakestbaselineandPoint", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 GPS周 的本地化字符串。
        /// </summary>
        internal static string strWeek
            {
            get
                {
                return ResourceManager.GetString("strWeek", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 最差点及其相关基线改正值 的本地化字符串。
        /// </summary>
        internal static string strWorst
            {
            get
                {
                return ResourceManager.GetString("strWorst", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 x2检验的取值范围(0-1) 的本地化字符串。
        /// </summary>
        internal static string strx2TestRange
            {
            get
                {
                return ResourceManager.GetString("strx2TestRange", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 Chi检验结果 的本地化字符串。
        /// </summary>
        internal static string strx2TestResult
            {
            get
                {
                return ResourceManager.GetString("strx2TestResult", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 Chi检验值 的本地化字符串。
        /// </summary>
        internal static string strx2TestValue
            {
            get
                {
                return ResourceManager.GetString("strx2TestValue", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 ruler（基线相对精度） 的本地化字符串。
        /// </summary>
        internal static string strXYZTolerance
            {
            get
                {
                return ResourceManager.GetString("strXYZTolerance", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 是 的本地化字符串。
        /// </summary>
        internal static string strYes
            {
            get
                {
                return ResourceManager.GetString("strYes", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线-向上 的本地化字符串。
        /// </summary>
        internal static string strZ
            {
            get
                {
                return ResourceManager.GetString("strZ", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 ZHD格式(不加密文件) .quadatia|.quadatia|All Files(*.*)|*.* 的本地化字符串。
        /// </summary>
        internal static string strQUADATIAFile
            {
            get
                {
                return ResourceManager.GetString("strQUADATIAFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap tuos
            {
            get
                {
                object obj = ResourceManager.GetObject("tuos", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap tuos1
            {
            get
                {
                object obj = ResourceManager.GetObject("tuos1", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 未知的 的本地化字符串。
        /// </summary>
        internal static string Unknown
            {
            get
                {
                return ResourceManager.GetString("Unknown", resourceCulture);
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap up
            {
            get
                {
                object obj = ResourceManager.GetObject("up", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 垂向高 的本地化字符串。
        /// </summary>
        internal static string vert_height
            {
            get
                {
                return ResourceManager.GetString("vert_height", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 广域增强 的本地化字符串。
        /// </summary>
        internal static string WAAS
            {
            get
                {
                return ResourceManager.GetString("WAAS", resourceCulture);
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap window_fullscreen_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("window_fullscreen_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap windows_list_16x16
            {
            get
                {
                object obj = ResourceManager.GetObject("windows_list_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap QUADATIA32
            {
            get
                {
                object obj = ResourceManager.GetObject("QUADATIA32", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap quadatiaLOGO2
            {
            get
                {
                object obj = ResourceManager.GetObject("quadatiaLOGO2", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找 System.Drawing.Bitmap 类型的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap 公司logo
            {
            get
                {
                object obj = ResourceManager.GetObject("公司logo", resourceCulture);
                return ((global::System.Drawing.Bitmap) (obj));
                }
            }

        /// <summary>
        ///   查找类似 网图 的本地化字符串。
        /// </summary>
        internal static string strNetworkMap
            {
            get
                {
                return ResourceManager.GetString("strNetworkMap", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 观测文件 的本地化字符串。
        /// </summary>
        internal static string strObsFiles
            {
            get
                {
                return ResourceManager.GetString("strObsFiles", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 已知点 的本地化字符串。
        /// </summary>
        internal static string strKnownPoints
            {
            get
                {
                return ResourceManager.GetString("strKnownPoints", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 星历 的本地化字符串。
        /// </summary>
        internal static string strEphemeris
            {
            get
                {
                return ResourceManager.GetString("strEphemeris", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 观测数据 的本地化字符串。
        /// </summary>
        internal static string strObsData
            {
            get
                {
                return ResourceManager.GetString("strObsData", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线残差 的本地化字符串。
        /// </summary>
        internal static string strBaselineResiduals
            {
            get
                {
                return ResourceManager.GetString("strBaselineResiduals", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 原始点 的本地化字符串。
        /// </summary>
        internal static string strRawPoints
            {
            get
                {
                return ResourceManager.GetString("strRawPoints", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 选择 的本地化字符串。
        /// </summary>
        internal static string strSelect
            {
            get
                {
                return ResourceManager.GetString("strSelect", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平移 的本地化字符串。
        /// </summary>
        internal static string strPan
            {
            get
                {
                return ResourceManager.GetString("strPan", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 放大 的本地化字符串。
        /// </summary>
        internal static string strZoomIn
            {
            get
                {
                return ResourceManager.GetString("strZoomIn", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 缩小 的本地化字符串。
        /// </summary>
        internal static string strZoomOut
            {
            get
                {
                return ResourceManager.GetString("strZoomOut", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 区域放大 的本地化字符串。
        /// </summary>
        internal static string strZoomInRegion
            {
            get
                {
                return ResourceManager.GetString("strZoomInRegion", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 全图 的本地化字符串。
        /// </summary>
        internal static string strZoomAll
            {
            get
                {
                return ResourceManager.GetString("strZoomAll", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 格网 的本地化字符串。
        /// </summary>
        internal static string strGrid
            {
            get
                {
                return ResourceManager.GetString("strGrid", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 误差椭圆 的本地化字符串。
        /// </summary>
        internal static string strErrorEllipse
            {
            get
                {
                return ResourceManager.GetString("strErrorEllipse", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 动态点 的本地化字符串。
        /// </summary>
        internal static string strKinematicPoints
            {
            get
                {
                return ResourceManager.GetString("strKinematicPoints", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 重新计算 的本地化字符串。
        /// </summary>
        internal static string strRecompute
            {
            get
                {
                return ResourceManager.GetString("strRecompute", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 应用 的本地化字符串。
        /// </summary>
        internal static string strApply
            {
            get
                {
                return ResourceManager.GetString("strApply", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 输出 的本地化字符串。
        /// </summary>
        internal static string strOutput
            {
            get
                {
                return ResourceManager.GetString("strOutput", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 质量检查 的本地化字符串。
        /// </summary>
        internal static string strQualityCheck
            {
            get
                {
                return ResourceManager.GetString("strQualityCheck", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 质检 的本地化字符串。
        /// </summary>
        internal static string strQC
            {
            get
                {
                return ResourceManager.GetString("strQC", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 HTML报告 的本地化字符串。
        /// </summary>
        internal static string strHtmlReport
            {
            get
                {
                return ResourceManager.GetString("strHtmlReport", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 报告目录 的本地化字符串。
        /// </summary>
        internal static string strReportFolder
            {
            get
                {
                return ResourceManager.GetString("strReportFolder", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 S文件 的本地化字符串。
        /// </summary>
        internal static string strSFile
            {
            get
                {
                return ResourceManager.GetString("strSFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 文件名 的本地化字符串。
        /// </summary>
        internal static string strFileName
            {
            get
                {
                return ResourceManager.GetString("strFileName", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 类型 的本地化字符串。
        /// </summary>
        internal static string strType
            {
            get
                {
                return ResourceManager.GetString("strType", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 时长 的本地化字符串。
        /// </summary>
        internal static string strDuration
            {
            get
                {
                return ResourceManager.GetString("strDuration", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 历元数 的本地化字符串。
        /// </summary>
        internal static string strEpochNum
            {
            get
                {
                return ResourceManager.GetString("strEpochNum", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 纬度 的本地化字符串。
        /// </summary>
        internal static string strLatitude
            {
            get
                {
                return ResourceManager.GetString("strLatitude", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 经度 的本地化字符串。
        /// </summary>
        internal static string strLongitude
            {
            get
                {
                return ResourceManager.GetString("strLongitude", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 天线类型 的本地化字符串。
        /// </summary>
        internal static string strAntennaType
            {
            get
                {
                return ResourceManager.GetString("strAntennaType", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 接收机类型 的本地化字符串。
        /// </summary>
        internal static string strReceiverType
            {
            get
                {
                return ResourceManager.GetString("strReceiverType", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 量高方式 的本地化字符串。
        /// </summary>
        internal static string strMeasureType
            {
            get
                {
                return ResourceManager.GetString("strMeasureType", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 控制类型 的本地化字符串。
        /// </summary>
        internal static string strControlType
            {
            get
                {
                return ResourceManager.GetString("strControlType", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 启用 的本地化字符串。
        /// </summary>
        internal static string strEnable
            {
            get
                {
                return ResourceManager.GetString("strEnable", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 禁用 的本地化字符串。
        /// </summary>
        internal static string strDisable
            {
            get
                {
                return ResourceManager.GetString("strDisable", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线名 的本地化字符串。
        /// </summary>
        internal static string strBaselineName
            {
            get
                {
                return ResourceManager.GetString("strBaselineName", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 起点 的本地化字符串。
        /// </summary>
        internal static string strStartPoint
            {
            get
                {
                return ResourceManager.GetString("strStartPoint", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 终点 的本地化字符串。
        /// </summary>
        internal static string strEndPoint
            {
            get
                {
                return ResourceManager.GetString("strEndPoint", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 时长(分) 的本地化字符串。
        /// </summary>
        internal static string strDurationMin
            {
            get
                {
                return ResourceManager.GetString("strDurationMin", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 长度 的本地化字符串。
        /// </summary>
        internal static string strLength
            {
            get
                {
                return ResourceManager.GetString("strLength", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 水平长度 的本地化字符串。
        /// </summary>
        internal static string strHorizontalLength
            {
            get
                {
                return ResourceManager.GetString("strHorizontalLength", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 高差 的本地化字符串。
        /// </summary>
        internal static string strHeightDiff
            {
            get
                {
                return ResourceManager.GetString("strHeightDiff", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 限差 的本地化字符串。
        /// </summary>
        internal static string strTol
            {
            get
                {
                return ResourceManager.GetString("strTol", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 环名 的本地化字符串。
        /// </summary>
        internal static string strLoopName
            {
            get
                {
                return ResourceManager.GetString("strLoopName", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 分量限差 的本地化字符串。
        /// </summary>
        internal static string strComponentTol
            {
            get
                {
                return ResourceManager.GetString("strComponentTol", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 全长限差 的本地化字符串。
        /// </summary>
        internal static string strLengthTol
            {
            get
                {
                return ResourceManager.GetString("strLengthTol", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 撤销 的本地化字符串。
        /// </summary>
        internal static string strUndo
            {
            get
                {
                return ResourceManager.GetString("strUndo", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 清除 的本地化字符串。
        /// </summary>
        internal static string strClear
            {
            get
                {
                return ResourceManager.GetString("strClear", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 序号 的本地化字符串。
        /// </summary>
        internal static string strIndex
            {
            get
                {
                return ResourceManager.GetString("strIndex", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 天线 的本地化字符串。
        /// </summary>
        internal static string strAntenna
            {
            get
                {
                return ResourceManager.GetString("strAntenna", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基站 的本地化字符串。
        /// </summary>
        internal static string strBaseStation
            {
            get
                {
                return ResourceManager.GetString("strBaseStation", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 时间 的本地化字符串。
        /// </summary>
        internal static string strDateTime
            {
            get
                {
                return ResourceManager.GetString("strDateTime", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 转换为RINEX 的本地化字符串。
        /// </summary>
        internal static string strConvertToRinex
            {
            get
                {
                return ResourceManager.GetString("strConvertToRinex", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 转换设置 的本地化字符串。
        /// </summary>
        internal static string strConvertSettings
            {
            get
                {
                return ResourceManager.GetString("strConvertSettings", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 打开RINEX目录 的本地化字符串。
        /// </summary>
        internal static string strOpenRinexFolder
            {
            get
                {
                return ResourceManager.GetString("strOpenRinexFolder", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 属性 的本地化字符串。
        /// </summary>
        internal static string strProperties
            {
            get
                {
                return ResourceManager.GetString("strProperties", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 打开文件 的本地化字符串。
        /// </summary>
        internal static string strOpenFile
            {
            get
                {
                return ResourceManager.GetString("strOpenFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 静态/动态切换 的本地化字符串。
        /// </summary>
        internal static string strSwitchStaticDynamic
            {
            get
                {
                return ResourceManager.GetString("strSwitchStaticDynamic", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 单点定位结果 的本地化字符串。
        /// </summary>
        internal static string strSinglePosResult
            {
            get
                {
                return ResourceManager.GetString("strSinglePosResult", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 观测数据图 的本地化字符串。
        /// </summary>
        internal static string strObsDataPlot
            {
            get
                {
                return ResourceManager.GetString("strObsDataPlot", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 重读卫星并显示天空图 的本地化字符串。
        /// </summary>
        internal static string strRereadSkyplot
            {
            get
                {
                return ResourceManager.GetString("strRereadSkyplot", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 加载RSP文件 的本地化字符串。
        /// </summary>
        internal static string strLoadRSPFile
            {
            get
                {
                return ResourceManager.GetString("strLoadRSPFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 查看走停信息 的本地化字符串。
        /// </summary>
        internal static string strViewStopGo
            {
            get
                {
                return ResourceManager.GetString("strViewStopGo", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 删除走停信息 的本地化字符串。
        /// </summary>
        internal static string strDeleteStopGo
            {
            get
                {
                return ResourceManager.GetString("strDeleteStopGo", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string strDelete
            {
            get
                {
                return ResourceManager.GetString("strDelete", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 转为已知点 的本地化字符串。
        /// </summary>
        internal static string strConvertToControl
            {
            get
                {
                return ResourceManager.GetString("strConvertToControl", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 删除已知点 的本地化字符串。
        /// </summary>
        internal static string strDeleteControlPoint
            {
            get
                {
                return ResourceManager.GetString("strDeleteControlPoint", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 输出误差椭圆 的本地化字符串。
        /// </summary>
        internal static string strExportErrorEllipse
            {
            get
                {
                return ResourceManager.GetString("strExportErrorEllipse", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 新建 的本地化字符串。
        /// </summary>
        internal static string strNew
            {
            get
                {
                return ResourceManager.GetString("strNew", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 保存 的本地化字符串。
        /// </summary>
        internal static string strSave
            {
            get
                {
                return ResourceManager.GetString("strSave", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 处理基线 的本地化字符串。
        /// </summary>
        internal static string strSolveBaseline
            {
            get
                {
                return ResourceManager.GetString("strSolveBaseline", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 反转方向 的本地化字符串。
        /// </summary>
        internal static string strReverse
            {
            get
                {
                return ResourceManager.GetString("strReverse", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 基线报告 的本地化字符串。
        /// </summary>
        internal static string strBaselineReport
            {
            get
                {
                return ResourceManager.GetString("strBaselineReport", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 导出动态坐标 的本地化字符串。
        /// </summary>
        internal static string strExportKinematicCoord
            {
            get
                {
                return ResourceManager.GetString("strExportKinematicCoord", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 导出PPK文件 的本地化字符串。
        /// </summary>
        internal static string strExportPPKFile
            {
            get
                {
                return ResourceManager.GetString("strExportPPKFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 打开报告目录 的本地化字符串。
        /// </summary>
        internal static string strOpenReportFolder
            {
            get
                {
                return ResourceManager.GetString("strOpenReportFolder", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 保存图片 的本地化字符串。
        /// </summary>
        internal static string strSavePicture
            {
            get
                {
                return ResourceManager.GetString("strSavePicture", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 工作区 的本地化字符串。
        /// </summary>
        internal static string strWorkSpace
            {
            get
                {
                return ResourceManager.GetString("strWorkSpace", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 高度角(度) 的本地化字符串。
        /// </summary>
        internal static string strElevationDeg
            {
            get
                {
                return ResourceManager.GetString("strElevationDeg", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 项目 的本地化字符串。
        /// </summary>
        internal static string strProjectMenu
            {
            get
                {
                return ResourceManager.GetString("strProjectMenu", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 关闭 的本地化字符串。
        /// </summary>
        internal static string strClose
            {
            get
                {
                return ResourceManager.GetString("strClose", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 闭合环基线数 的本地化字符串。
        /// </summary>
        internal static string strLoopLines
            {
            get
                {
                return ResourceManager.GetString("strLoopLines", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 退出 的本地化字符串。
        /// </summary>
        internal static string strExit
            {
            get
                {
                return ResourceManager.GetString("strExit", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 导入控制点 的本地化字符串。
        /// </summary>
        internal static string strLoadControlPoints
            {
            get
                {
                return ResourceManager.GetString("strLoadControlPoints", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 保存控制点 的本地化字符串。
        /// </summary>
        internal static string strSaveControlPoints
            {
            get
                {
                return ResourceManager.GetString("strSaveControlPoints", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 打开原始点文件 的本地化字符串。
        /// </summary>
        internal static string strOpenRawFile
            {
            get
                {
                return ResourceManager.GetString("strOpenRawFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 由PPK文件更新原始点 的本地化字符串。
        /// </summary>
        internal static string strUpdateRawPoints
            {
            get
                {
                return ResourceManager.GetString("strUpdateRawPoints", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 平差报告 的本地化字符串。
        /// </summary>
        internal static string strAdjustReport
            {
            get
                {
                return ResourceManager.GetString("strAdjustReport", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 视图 的本地化字符串。
        /// </summary>
        internal static string strView
            {
            get
                {
                return ResourceManager.GetString("strView", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 刷新网图 的本地化字符串。
        /// </summary>
        internal static string strRefreshMap
            {
            get
                {
                return ResourceManager.GetString("strRefreshMap", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 保存项目{0}吗？ 的本地化字符串。
        /// </summary>
        internal static string strSaveProjectAsk
            {
            get
                {
                return ResourceManager.GetString("strSaveProjectAsk", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 不是原始点文件：{0} 的本地化字符串。
        /// </summary>
        internal static string strNotRawFile
            {
            get
                {
                return ResourceManager.GetString("strNotRawFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 {0}中没有PPK结果 的本地化字符串。
        /// </summary>
        internal static string strNoPPKResults
            {
            get
                {
                return ResourceManager.GetString("strNoPPKResults", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 无法保存原始点文件{0} 的本地化字符串。
        /// </summary>
        internal static string strRawFileSaveFailed
            {
            get
                {
                return ResourceManager.GetString("strRawFileSaveFailed", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 无法读取原始点文件{0} 的本地化字符串。
        /// </summary>
        internal static string strRawFileReadFailed
            {
            get
                {
                return ResourceManager.GetString("strRawFileReadFailed", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 没有原始点的时间与{0}中的结果相同：未做任何更改 的本地化字符串。
        /// </summary>
        internal static string strNoRawPointMatched
            {
            get
                {
                return ResourceManager.GetString("strNoRawPointMatched", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 已由{1}更新{0}个原始点 的本地化字符串。
        /// </summary>
        internal static string strRawPointsUpdated
            {
            get
                {
                return ResourceManager.GetString("strRawPointsUpdated", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 不是RINEX文件：{0} 的本地化字符串。
        /// </summary>
        internal static string strNotRinexFile
            {
            get
                {
                return ResourceManager.GetString("strNotRinexFile", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 不读取RINEX类型{0}：{1} 的本地化字符串。
        /// </summary>
        internal static string strRinexTypeNotRead
            {
            get
                {
                return ResourceManager.GetString("strRinexTypeNotRead", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 {0}中没有历元 的本地化字符串。
        /// </summary>
        internal static string strNoEpochs
            {
            get
                {
                return ResourceManager.GetString("strNoEpochs", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 {0}：{1}颗及以上卫星的共同历元太少（{2}个，至少需要{3}个）；基线未解算。 的本地化字符串。
        /// </summary>
        internal static string strFewCommonEpochs
            {
            get
                {
                return ResourceManager.GetString("strFewCommonEpochs", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 {0}：没有4颗及以上卫星的共同历元；基线未解算。 的本地化字符串。
        /// </summary>
        internal static string strNoCommonEpochs
            {
            get
                {
                return ResourceManager.GetString("strNoCommonEpochs", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 广播星历 的本地化字符串。
        /// </summary>
        internal static string strBroadcastEphemeris
            {
            get
                {
                return ResourceManager.GetString("strBroadcastEphemeris", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 TORDAZA 控制点文件 (*.cp) 的本地化字符串。
        /// </summary>
        internal static string strCPFileCp
            {
            get
                {
                return ResourceManager.GetString("strCPFileCp", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 地方坐标 的本地化字符串。
        /// </summary>
        internal static string strLocalCoordinate
            {
            get
                {
                return ResourceManager.GetString("strLocalCoordinate", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 数据完整率下限(%) 的本地化字符串。
        /// </summary>
        internal static string strMinDataRatio
            {
            get
                {
                return ResourceManager.GetString("strMinDataRatio", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 MP1上限(m) 的本地化字符串。
        /// </summary>
        internal static string strMP1Limit
            {
            get
                {
                return ResourceManager.GetString("strMP1Limit", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 MP2上限(m) 的本地化字符串。
        /// </summary>
        internal static string strMP2Limit
            {
            get
                {
                return ResourceManager.GetString("strMP2Limit", resourceCulture);
                }
            }

        /// <summary>
        ///   查找类似 每千个观测值周跳数上限 的本地化字符串。
        /// </summary>
        internal static string strSlipsLimit
            {
            get
                {
                return ResourceManager.GetString("strSlipsLimit", resourceCulture);
                }
            }
        }
}
