/*
 * Declares plain data holders for one decoded chart data set. The main record holds date and time
 * fields, counted arrays of open lines, line symbols, point symbols and closed contours, and a
 * linked list of station entries. Each count field sits beside its array, and nothing here keeps
 * the two equal, so any code that fills or reads them must keep them in step. A separate settings
 * class exposes line width, color and fonts as attributed properties for a property-grid editor.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using system.FrameWork.micaps;

namespace renvofen.micaps3
{
    /**************************/
    /*********线结构定义*******/
    /**************************/
    public class lineData
    {
        //pntNum:此条线的点数
        public int pntNum;
        //此条线的线宽
        public int lineWidth;

        /// <summary>
        /// x, y and z are read as parallel arrays, so index i of each belongs to the same point.
        /// </summary>
        public float[] x;//经度数组
        public float[] y;//纬度数组
        public float[] z;//标值数组
        public float label;//此条线的标值

        public int labelNum;//标值点的个数
        /// <summary>
        /// lx, ly and lz form a second parallel set for label points, counted by labelNum rather
        /// than pntNum.
        /// </summary>
        public float[] lx;//标值点的坐标 经度
        public float[] ly;//标值点的坐标 纬度
        public float[] lz;//标值点的数据 数值
    };

    /**********************************/
    /**线的标注结构定义*/
    public class lineSymbolData
    {
        //pntNum:此条标注的个数
        public int pntNum;
        //此个标注的编码
        public int code;
        //线的宽度
        public int lineWidth;
        public float[] x;//经度数组
        public float[] y;//纬度数组
        public float[] z;//标值数组
        public int labelNum;//数据点的个数
    };

    /**********************************/
    /**标注结构定义*/
    public class SymbolData
    {
        //pntNum:此个标注的标号
        public int pntNum;
        //此个标注的编码
        public int code;
        public float x;//经度
        public float y;//纬度
        public float z;//标值
        public string memo; //附加信息
    };

    /**************************/
    /**闭合等值线结构定义*/
    public class closeLineData
    {
        //pntNum:此条线的点数
        public int pntNum;
        //此条线的线宽
        public int lineWidth;
        /// <summary>
        /// Same layout as lineData, kept as its own type so closed contours live in their own array
        /// on the main record.
        /// </summary>
        public float[] x;//经度数组
        public float[] y;//纬度数组
        public float[] z;//标值数组
        public float label;//此条线的标值

        public int labelNum;//标值点的个数
        public float[] lx;//标值点的坐标 经度
        public float[] ly;//标值点的坐标 纬度
        public float[] lz;//标值点的数据 数值
    };

    /******************************/
    /**station数据结构定义*/
    public class StationData
    {
        public string station;
        public string memo; //附加信息
        /// <summary>
        /// next chains station entries into a singly linked list, and a null next ends it.
        /// </summary>
        public StationData next;
    };
    /*************************************/
    /*************主数据结构定义**********/
    /************************************/
    public class micapsDataStruct
    {
        public int iyear;
        public int imonth;
        public int iday;
        public int ihour;
        public int ifcst;
        /// <summary>
        /// The arrays are public and never resized here, so a count larger than its array's length
        /// throws IndexOutOfRangeException once a loop uses it as the bound.
        /// </summary>
        public int linesNum;//结构LinesInfo数组数
        public lineData[] lineInfo;
        public int lineSymbolNum;
        public lineSymbolData[] lineSymbolInfo;
        public int symbolsNum;
        public SymbolData[] symbolInfo;
        public int closed_ContoursNum;//结构ClosedContoursInfo的个数
        public closeLineData[] closeLineInfo;
        public int STATION_SITUATION_NUM;
        /// <summary>
        /// Head of the station list; STATION_SITUATION_NUM is stored separately and not found by
        /// walking the list.
        /// </summary>
        public StationData stationInfo;
    };
    
    public class C_Micapsdata_Property : C_ChartBase_Property
    {
        private string appVersion;
        private int lineWidth;
        /// <summary>
        /// Field initialisers build a new 9-point regular font for each settings instance, used for
        /// line labels until 线条字体 replaces it.
        /// </summary>
        private System.Drawing.Font linefont=new System.Drawing.Font("宋体",9,System.Drawing.FontStyle.Regular);
        private System.Drawing.Color lineColor=System.Drawing.Color.Blue;
        private int symbolLineWidth;
        private System.Drawing.Font symbolfont=new System.Drawing.Font("宋体",12,System.Drawing.FontStyle.Regular);   
        private int closedLineWidth;
        private System.Drawing.Color closedLineColor;

        /// <summary>
        /// Only the version text is set here, so lineWidth starts at 0 and lineColor at Blue from
        /// the initialisers.
        /// </summary>
        public C_Micapsdata_Property()
        {
            appVersion="MICAPS14类数据 版本1.0";
        }

        /// <summary>
        /// ReadOnlyAttribute only makes the property grid show this as read-only, and the setter
        /// still works when called from code.
        /// </summary>
        [DescriptionAttribute("MICAPS14类数据版本"), CategoryAttribute("设置"), ReadOnlyAttribute(true) ]
        public string 版本
        {
            get {
                return appVersion;
            }
            set {
                appVersion = value;
            }
        }
        /// <summary>
        /// Category and Description group these properties and give the help text shown in the
        /// grid; the setter takes any int, including zero or negative, without checks.
        /// </summary>
        [Category("线条设置"),DescriptionAttribute("设置线条宽度")]
        public int 线条宽度
        {
            get
            {
                return lineWidth;
            }
            set
            {
                lineWidth=value;
            }
        }

        [Category("线条设置"),DescriptionAttribute("设置线条宽度")]
        public  System.Drawing.Color 线条颜色
        {
            get
            {
                return lineColor;
            }
            set
            {
                lineColor=value;
            }
        }

         [Category("线条设置"),DescriptionAttribute("设置线条标值字体、字号")]
        public  System.Drawing.Font 线条字体
        {
            get
            {
                return linefont;
            }
            set
            {
                linefont = value;
            }
        }

        [Category("标注"),DescriptionAttribute("设置标注字体、字号")]
        public  System.Drawing.Font 标注字体
        {
            get
            {
                return symbolfont;
            }
            set
            {
                symbolfont = value;
            }
        }
    }
}
