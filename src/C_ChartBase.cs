using System;
using System.Drawing;

namespace system.FrameWork.micaps
{
    /// <summary>
    /// Base of every map layer of the viewer. The viewer sets map before it calls Draw.
    /// </summary>
    public abstract class C_ChartBase
    {
        public C_Map map;
        protected string cb_filename;
        protected int cb_fileType;

        public abstract int Z_Order { get; set; }
        public abstract void AddLayer(System.Collections.ArrayList list);
        public abstract object GetPropertyInstance();
        public abstract string Description();
        public abstract void Draw(Graphics pDC);
        public abstract DateTime NextDateTime();
        public abstract DateTime PreviousDateTime();
        public abstract string ReadXmlFile(string filename);
        public abstract string ReadFile(string filename);
        public abstract string ReadDB(object obj);
        public abstract DateTime getDateTimeFromFilename(string filename, out DateTime basetime, out int fcstminutes);
        public abstract string getFilenameByTimeInterval(string fullPathFile, int prevOrNext, DateTime specialTime, out double realInterval);
    }

    /// <summary>
    /// Base of the settings a layer shows in the viewer's property grid.
    /// </summary>
    public class C_ChartBase_Property
    {
    }

    /// <summary>
    /// One entry of the viewer's layer list: the layer and its drawing order.
    /// </summary>
    public class LayerZOrder
    {
        public C_ChartBase obj;
        public int zOrder;
    }
}
