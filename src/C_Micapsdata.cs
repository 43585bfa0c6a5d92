/*
 * Turns a diamond 14 text chart into drawing calls on a Graphics. ReadFile checks the header and
 * then scans the file for section header lines: LINES, LINES SYMBOL, SYMBOLS, CLOSED CONTOURS and
 * STATION SITUATION. It fills one record array or list per section, reading through getNextLine,
 * which skips empty lines, and ToStringArray, which turns a line into a count-prefixed token
 * array. Draw walks those records in a fixed order (plain lines, symbol lines, point symbols, then
 * closed contours), so later sections paint over earlier ones, and it picks colours, text and
 * C_micaps14st routines from each record's code. getDateTimeFromFilename reads a base time and a
 * forecast offset from a 12-character file name, and getFilenameByTimeInterval uses it to pick a
 * file from a folder.
 */
using System;
using System.Text;
using System.Drawing;
using System.IO;
using system.FrameWork.micaps;
namespace renvofen.micaps3
{
    /// <summary>
    /// A map layer for diamond 14 chart files. ReadFile fills getData, and Draw paints it through
    /// map.MemTY. Calling ReadFile again replaces the whole chart, so a section the new file lacks
    /// is not drawn.
    /// </summary>
    class C_Micapsdata: C_ChartBase
    {
        /// <summary>
        /// Static, so it is shared by every C_Micapsdata instance: setting Z_Order on one layer
        /// changes the order reported by all of them.
        /// </summary>
        static protected int z_order = 121;
        /// <summary>
        /// Draw paints nothing while this is false; the constructor sets it to true.
        /// </summary>
        bool state = true;
        /// <summary>
        /// Holds the colour and fonts Draw reads (线条颜色, 线条字体, 标注字体); GetPropertyInstance hands out
        /// this same object, so edits made through it change the next Draw.
        /// </summary>
        C_Micapsdata_Property property;
        String filename;
        /// <summary>
        /// The third non-blank token of the header line, set by ReadFile and returned by
        /// Description; it stays null until a file passes the header check.
        /// </summary>
        String file_description;
        /// <summary>
        /// Starts as an empty struct so Draw has something to read before any file is loaded;
        /// ReadFile swaps in a new one only after the header check passes.
        /// </summary>
        micapsDataStruct getData = new micapsDataStruct();
        public C_Micapsdata()
        {
            state = true;
            property = new C_Micapsdata_Property();
        }
        ~C_Micapsdata()
        {
        }
        public override int Z_Order
        {
            get
            {
                return C_Micapsdata.z_order;
            }
            set
            {
                C_Micapsdata.z_order = value;
            }
        }
        /// <summary>
        /// Adds one LayerZOrder entry pointing at this layer, with the Z_Order value read at the
        /// moment of the call.
        /// </summary>
        public override void AddLayer(System.Collections.ArrayList list)
        {
            LayerZOrder layerRecord = new LayerZOrder();
            layerRecord.obj = this;
            layerRecord.zOrder = Z_Order;
            list.Add(layerRecord);
        }
        /// <summary>
        /// Returns the live property object, not a copy, so a property grid editing it affects
        /// drawing directly.
        /// </summary>
        public override object GetPropertyInstance()
        {
            return this.property;
        }
        /// <summary>
        /// Returns only the single header word kept by ReadFile, not the whole header line.
        /// </summary>
        public override string Description()
        {
            return file_description;
        }
        /// <summary>
        /// Each stored map coordinate goes through map.MemTY to get screen x and y before drawing.
        /// A section whose count is zero is skipped whole, and a new Pen or brush is built for each
        /// stroke or string.
        /// </summary>
        public override void Draw(System.Drawing.Graphics pDC)
        {
            // Checked before anything else, so a disabled layer costs nothing even when a chart is
            // loaded.
            if (state == false)
            {
                return;
            }
            // Reused as the out targets of every MemTY call below; each value is only valid until
            // the next MemTY call.
            float x, y;
            /*********************绘制曲线*************************/
            if (getData.linesNum > 0)
            {
            // Plain lines use the user's line colour and line font from property, and each line's
            // own width from the file.
            for (int i = 0; i < getData.linesNum; i++)
            {
                // One screen point per stored point, in file order; DrawLines joins them in that
                // order without closing the shape.
                PointF[] points = new PointF[getData.lineInfo[i].pntNum];
                for (int j = 0; j < getData.lineInfo[i].pntNum; j++)
                {
                    map.MemTY(getData.lineInfo[i].x[j], getData.lineInfo[i].y[j], out x, out y);
                    points[j].X = x;
                    points[j].Y = y;
                }
                pDC.DrawLines(
                    new Pen(property.线条颜色, getData.lineInfo[i].lineWidth),
                    points);
                //画标注
                for (int j = 0; j < getData.lineInfo[i].labelNum; j++)
                {
                    map.MemTY(getData.lineInfo[i].lx[j], getData.lineInfo[i].ly[j], out x, out y);
                    pDC.DrawString(
                        getData.lineInfo[i].label.ToString("f0"),
                        property.线条字体,
                        new System.Drawing.SolidBrush(property.线条颜色), x, y);
                }
            }
            }
            /*********************绘制带符号的曲线*************************/
            if (getData.lineSymbolNum > 0)
            {
            Color clr = Color.Blue;
            for (int i = 0; i < getData.lineSymbolNum; i++)
            {
                // The screen points are built before the code tests because code 38 needs them to
                // place its ticks.
                PointF[] points = new PointF[getData.lineSymbolInfo[i].pntNum];
                for (int j = 0; j < getData.lineSymbolInfo[i].pntNum; j++)
                {
                    map.MemTY(getData.lineSymbolInfo[i].x[j], getData.lineSymbolInfo[i].y[j], out x, out y);
                    points[j].X = x;
                    points[j].Y = y;
                }
                // Colour by code: 0 brown, 2 blue, 3 red, 4 and 5 purple, and 38 and 39 red in
                // their own blocks below.
                if(getData.lineSymbolInfo[i].code==0)
                    clr = Color.Brown;
                if(getData.lineSymbolInfo[i].code==2)
                    clr = Color.Blue;
                if(getData.lineSymbolInfo[i].code==3)
                    clr = Color.Red;
                if(getData.lineSymbolInfo[i].code==4)
                    clr = Color.Purple;
                if(getData.lineSymbolInfo[i].code==5)
                    clr = Color.Purple;
                if (getData.lineSymbolInfo[i].code == 38)//低压槽 红色
                {
                    clr = Color.Red;
                    // The marker sits near the line's last point, shifted by -1 in x and +0.8 in y
                    // in map units before conversion, so the gap is constant on the map rather
                    // than in pixels.
                    map.MemTY(getData.lineSymbolInfo[i].x[getData.lineSymbolInfo[i].pntNum - 1] - 1,
                        getData.lineSymbolInfo[i].y[getData.lineSymbolInfo[i].pntNum - 1] + 0.8f, out x, out y);
                    // Four corners of a 12-pixel square around the converted point. Only the
                    // bottom (p1-p2), left (p1-p4) and right (p3-p2) sides are drawn, so with
                    // screen y growing downward the square is open at the top.
                    PointF p1 = new PointF(x - 6, y + 6);
                    PointF p2 = new PointF(x + 6, y + 6);
                    PointF p3 = new PointF(x + 6, y - 6);
                    PointF p4 = new PointF(x - 6, y - 6);
                    pDC.DrawLine(new Pen(Color.Red, getData.lineSymbolInfo[i].lineWidth), p1, p2);
                    pDC.DrawLine(new Pen(Color.Red, getData.lineSymbolInfo[i].lineWidth), p1, p4);
                    pDC.DrawLine(new Pen(Color.Red, getData.lineSymbolInfo[i].lineWidth), p3, p2);
                    // Runs only when the line has at least three points, because the ticks go on
                    // interior points and pntNum - 1 > 1 means pntNum >= 3.
                    if (getData.lineSymbolInfo[i].pntNum - 1 > 1)
                    {
                        // p5 becomes the average of all screen points of the line, the end points
                        // included.
                        PointF p5 = new PointF();
                        for (int j = 0; j < getData.lineSymbolInfo[i].pntNum ; j++)
                        {
                            p5.X += points[j].X;
                            p5.Y += points[j].Y;
                        }
                        p5.X /= getData.lineSymbolInfo[i].pntNum;
                        p5.Y /= getData.lineSymbolInfo[i].pntNum;
                        // Each interior point, skipping the first and last, gets a 12-pixel tick
                        // pointing toward p5. For example, a point at (0,0) with p5 at (30,40) has
                        // dz = 50, so the tick ends at (7.2, 9.6).
                        for (int j = 1; j < getData.lineSymbolInfo[i].pntNum-1 ; j++)
                        {
                            PointF p6 = new PointF();
                            float dx = p5.X - points[j].X;
                            float dy = p5.Y - points[j].Y;
                            // Dividing dx and dy by this distance gives a unit direction, which is
                            // then scaled to the fixed 12-pixel length.
                            float dz = (float)Math.Sqrt(dx * dx + dy * dy);
                            p6.X = points[j].X + 12 * dx / dz;
                            p6.Y = points[j].Y + 12 * dy / dz;

                            pDC.DrawLine(new Pen(Color.Red, getData.lineSymbolInfo[i].lineWidth), points[j], p6); 
                        }
                    }
                    

                }
                // Draws fixed text, not a value read from the file, offset -4 in x and +2 in y in
                // map units from the line's last point.
                if (getData.lineSymbolInfo[i].code == 39)//高压脊 红色
                {
                    clr = Color.Red;
                    map.MemTY(getData.lineSymbolInfo[i].x[getData.lineSymbolInfo[i].pntNum - 1] - 4,
                        getData.lineSymbolInfo[i].y[getData.lineSymbolInfo[i].pntNum - 1] + 2f, out x, out y);
                    pDC.DrawString("35℃",
                            property.标注字体,
                            new System.Drawing.SolidBrush(Color.Red), x, y);
                }
                // The line itself is drawn after any code-specific marks, in clr as chosen above,
                // at the file's width.
                pDC.DrawLines(
                    new Pen(clr, getData.lineSymbolInfo[i].lineWidth),
                    points);
                for (int j = 0; j < getData.lineSymbolInfo[i].labelNum; j++)
                {
                }
            }
            }
        /*********************绘制fy4的符号*************************/
            if (getData.symbolsNum > 0)
            {
            // Each symbol is checked against every code test in turn; a code with no test draws
            // nothing.
            for (int i = 0; i < getData.symbolsNum; i++)
            {
                // A new drawing helper is made for each symbol; the weather and wind routines
                // below all go through it.
                C_micaps14st sign = new C_micaps14st();
                // Code 48 draws the record's memo text as it is, in blue, at the symbol point.
                if (getData.symbolInfo[i].code == 48)//标注文字
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    pDC.DrawString(getData.symbolInfo[i].memo,
                            property.标注字体,
                            new System.Drawing.SolidBrush(Color.Blue), x, y);
                }
                // Codes 60 to 62 draw a single letter at the point: G in blue, D and N in red.
                if (getData.symbolInfo[i].code == 60)//中心 gao
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    pDC.DrawString("G",
                            property.标注字体,
                            new System.Drawing.SolidBrush(Color.Blue), x, y);
                }
                if (getData.symbolInfo[i].code == 61)//中心 di
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    pDC.DrawString("D",
                            property.标注字体,
                            new System.Drawing.SolidBrush(Color.Red), x, y);
                }
                if (getData.symbolInfo[i].code == 62)//中心 中性
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    pDC.DrawString("N",
                            property.标注字体,
                            new System.Drawing.SolidBrush(Color.Red), x, y);
                }
                if (getData.symbolInfo[i].code == 63)//中心 台风 低压或台风中心"L"
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    pDC.DrawString("L",
                            property.标注字体,
                            new System.Drawing.SolidBrush(Color.Blue), x, y);
                }
                if (getData.symbolInfo[i].code == 63)//中心  台风 台风中心"L"
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    pDC.DrawString("L",
                            property.标注字体,
                            new System.Drawing.SolidBrush(Color.Blue), x, y);
                }
                //基本天气符号
                if (getData.symbolInfo[i].code == 50)//晴
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    // Codes 50 to 52 use the fixed draw00, draw01 and draw02 glyphs at size 10,
                    // all in a thin blue pen.
                    sign.draw00(pDC, x, y, 10, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 51)//多云
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.draw01(pDC, x, y, 10, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 52)//阴
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.draw02(pDC, x, y, 10, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 26)//雨
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    // Each weather code in the file is passed on as a different number to
                    // DrawWeather, here 26 becomes 60, and every call uses the same 0.3 scale and
                    // blue pen.
                    sign.DrawWeather(pDC, x, y, 60, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 47)//小雨
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 61, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 55)//中雨
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 63, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 64)//大雨
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 65, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 22)//大雪
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 71, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 21)//雪
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 73, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 31)//雾
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 87, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 28)//阵雷雨
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 67, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 30)//雨加雪
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 45, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 37)//闪电
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    // A 10-pixel circle centred on the point with two 3-pixel-wide strokes
                    // starting near its edge. The strokes are point-symmetric about the centre:
                    // one goes up and to the right, the other down and to the left.
                    pDC.DrawEllipse(new Pen(Color.Blue, 3), x - 5, y - 5, 10, 10);
                    pDC.DrawLine(new Pen(Color.Blue, 3), new PointF(x - 3, y - 4), new PointF(x + 5, y - 12));
                    pDC.DrawLine(new Pen(Color.Blue, 3), new PointF(x + 3, y + 4), new PointF(x - 5, y + 12));
                }
                if (getData.symbolInfo[i].code == 44)//积水
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    // The same three-sided, open-topped 12-pixel square as code 38 on symbol
                    // lines, but in a default-width red pen.
                    PointF p1 = new PointF(x - 6, y + 6);
                    PointF p2 = new PointF(x + 6, y + 6);
                    PointF p3 = new PointF(x + 6, y - 6);
                    PointF p4 = new PointF(x - 6, y - 6);
                    pDC.DrawLine(new Pen(Color.Red), p1, p2);
                    pDC.DrawLine(new Pen(Color.Red), p1, p4);
                    pDC.DrawLine(new Pen(Color.Red), p3, p2);
                }
                if (getData.symbolInfo[i].code == 29)//雷雨
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 10, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 46)//雷雨加冰雹
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 34, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 45)//雷雨大风
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 7, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 27)//雾
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 66, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 65)//大雾
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 83, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 66)//强浓雾
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 75, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 23)//小雪
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 70, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 24)//中雪
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 68, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 25)//暴雪
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWeather(pDC, x, y, 80, 0.3f, new Pen(Color.Blue));
                }
                if (getData.symbolInfo[i].code == 43)//渍水
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    // A four-point hook: up from (x-3, y+10) to (x-3, y-5), across to (x+3, y-5),
                    // then down to (x+3, y+2).
                    PointF[] points = new PointF[4];
                    points[0] = new PointF(x - 3, y + 10);
                    points[1] = new PointF(x - 3, y - 5);
                    points[2] = new PointF(x + 3, y - 5);
                    points[3] = new PointF(x + 3, y + 2);
                    pDC.DrawLines(new Pen(Color.Blue), points);
                }
                //画风向风杆符号
                if (getData.symbolInfo[i].code == 40)//2m/s
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    // memo holds an angle in radians. It is changed to degrees, negated, and
                    // shifted by -90, so 0 rad draws at -90°. Codes 40, 36, 33, 41, 34 and 35
                    // differ only in barb length.
                    sign.DrawWindXY(pDC, new PointF(x, y), 8f,
                        -1 * (float)Convert.ToDouble(getData.symbolInfo[i].memo) / (float)Math.PI * 180 - 90, 1.5f, Color.Blue, 0, 1);
                }
                if (getData.symbolInfo[i].code == 36)//4m/s
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWindXY(pDC, new PointF(x, y), 10f,
                        -1 * (float)Convert.ToDouble(getData.symbolInfo[i].memo) / (float)Math.PI * 180 - 90, 1.5f, Color.Blue, 0, 1);
                }
                if (getData.symbolInfo[i].code == 33)//6m/s
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWindXY(pDC, new PointF(x, y), 12f,
                        -1 * (float)Convert.ToDouble(getData.symbolInfo[i].memo) / (float)Math.PI * 180 - 90, 1.5f, Color.Blue, 0, 1);
                }
                if (getData.symbolInfo[i].code == 41)//8m/s
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWindXY(pDC, new PointF(x, y), 16f,
                        -1 * (float)Convert.ToDouble(getData.symbolInfo[i].memo) / (float)Math.PI * 180 - 90, 1.5f, Color.Blue, 0, 1);
                }
                if (getData.symbolInfo[i].code == 34)//10m/s
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWindXY(pDC, new PointF(x, y), 20f,
                        -1 * (float)Convert.ToDouble(getData.symbolInfo[i].memo) / (float)Math.PI * 180 - 90, 1.5f, Color.Blue, 0, 1);
                }
                if (getData.symbolInfo[i].code == 35)//12m/s
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    sign.DrawWindXY(pDC, new PointF(x, y), 24f,
                        -1 * (float)Convert.ToDouble(getData.symbolInfo[i].memo) / (float)Math.PI * 180 - 90, 1.5f, Color.Blue, 0, 1);
                }
                if (getData.symbolInfo[i].code == 42)//无风鬼风代码
                {
                    map.MemTY(getData.symbolInfo[i].x, getData.symbolInfo[i].y, out x, out y);
                    // Two length-20 barbs, one at the point at angle 0 and one moved by (9.75,
                    // -19.5) pixels at angle 180; no memo angle is read.
                    sign.DrawWindXY(pDC, new PointF(x, y), 20f, 0, 1.5f, Color.Blue, 0, 1);
                    sign.DrawWindXY(pDC, new PointF(x + 9.75f, y - 19.5f), 20f, 180, 1.5f, Color.Blue, 0, 1);
                }

            }
            }//符号绘制结束

            //画闭合等值线
            if (getData.closed_ContoursNum > 0)
            {
                // Closed contours are always blue and labelled with 标注字体, unlike plain lines,
                // which use the property line colour and line font.
                for (int i = 0; i < getData.closed_ContoursNum; i++)
                {
                    // DrawLines does not join the last point back to the first, so the outline is
                    // closed on screen only if the file repeats the first point at the end.
                    PointF[] points = new PointF[getData.closeLineInfo[i].pntNum];
                    for (int j = 0; j < getData.closeLineInfo[i].pntNum; j++)
                    {
                        map.MemTY(getData.closeLineInfo[i].x[j], getData.closeLineInfo[i].y[j], out x, out y);
                        points[j].X = x;
                        points[j].Y = y;
                    }
                    pDC.DrawLines(
                        new Pen(Color.Blue, getData.closeLineInfo[i].lineWidth),
                        points);
                    //画标注
                    for (int j = 0; j < getData.closeLineInfo[i].labelNum; j++)
                    {
                        // As with plain lines, each label position shows the one label value with
                        // no decimals.
                        map.MemTY(getData.closeLineInfo[i].lx[j], getData.closeLineInfo[i].ly[j], out x, out y);
                        pDC.DrawString(
                            getData.closeLineInfo[i].label.ToString("f0"),
                            property.标注字体,
                            new System.Drawing.SolidBrush(Color.Blue), x, y);
                    }
                }
            }
        }

        public override DateTime NextDateTime()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override DateTime PreviousDateTime()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        public override string ReadXmlFile(string filename)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Returns "File Not Exist" when opening throws for any reason, "not surface file" when the
        /// header fails, and otherwise "Sucess" spelled as shown, which callers must compare
        /// against exactly. Parse errors from Convert inside the sections are not caught here.
        /// </summary>
        public override string ReadFile(string filename)
        {
            System.IO.StreamReader fileReader = null;
            string returnValue,data;
            string[] strArr, strArr1;
            int nn = 0;
            int cc, dd,labn;
            int psize;
            try
            {
                // Text is decoded with Encoding.Default rather than a fixed encoding.
                fileReader = new StreamReader(File.OpenRead(filename), Encoding.Default);
            }
            catch (Exception)
            {
                return "File Not Exist";
            }
            /*读区文件头信息*/
            data = fileReader.ReadLine();
            // The header line must have at least one token, and its first two tokens must be
            // exactly "diamond" and "14". A null or empty line gives a count of 0 and is rejected.
            // Because || stops at the first true test, the null token slots are then never
            // compared.
            strArr = ToStringArray(data);
            /*检测是否为sfc数据文件*/
            if (Convert.ToInt32(strArr[0]) == 0 ||
            strArr[1] != "diamond" || strArr[2] != "14")
            {
                fileReader.Close();
                return "not surface file";
            }
            /*判断是什么类型的数据格式，判断是否有时效信息，时间信息*/
            strArr1 = data.Split(@" ".ToCharArray());

            // Counts non-blank pieces of the raw header split on single spaces, so the third one
            // kept is the same word as strArr[3]. For "diamond 14 surface chart" the description
            // is "surface".
            nn = 0;
            for (int i = 0; i < strArr1.Length; i++)
            {
                if (strArr1[i].Trim() != "")
                {
                    nn++;
                    if (nn == 3)
                    {
                        file_description = strArr1[i];
                    }
                }
            }
            this.filename = filename;
            // Records the file name and type 14 on the shared fields as well as on this instance.
            cb_filename = filename;
            cb_fileType = 14;
            // Replaced only here, after the header passes, so a file rejected above leaves the
            // previously loaded chart in place for Draw.
            getData = new micapsDataStruct();
            /*读区文件头信息*/
            data = fileReader.ReadLine();
            /*解析其他内容*/
            while (data != null)
            {
                // The second header line was read and thrown away just before the loop. From here
                // each turn reads the next non-empty line and tests it as a section header; a line
                // matching no test is skipped. The tests are separate ifs, not else-if, so each
                // later test sees strArr as the section before it left it, that is, its last line
                // read. At end of file the line is null, ToStringArray gives count "0" with null
                // tokens, every test fails, and the loop ends.
                data = getNextLine(fileReader);
                strArr = ToStringArray(data);
                // Matches only a line of exactly two tokens, the word LINES and a count.
                if (strArr[1] == "LINES" && strArr[0] == "2")
                {
                    getData.linesNum = Convert.ToInt32(strArr[2]);
                    getData.lineInfo = new lineData[getData.linesNum];
                    for (int i = 0; i < getData.linesNum; i++)/*一条线*/
                    {
                        // Per line, token 1 is the width and token 2 the point count; any further
                        // tokens on this line are ignored.
                        data = getNextLine(fileReader);
                        strArr = ToStringArray(data);
                        getData.lineInfo[i] = new lineData();
                        getData.lineInfo[i].lineWidth = Convert.ToInt32(strArr[1]);
                        getData.lineInfo[i].pntNum = Convert.ToInt32(strArr[2]);
                        getData.lineInfo[i].x = new float[getData.lineInfo[i].pntNum];
                        getData.lineInfo[i].y = new float[getData.lineInfo[i].pntNum];
                        getData.lineInfo[i].z = new float[getData.lineInfo[i].pntNum];
                        /*保存坐标信息*/
                        cc = 0;
                        // Coordinate lines are read until pntNum points are stored. Each line's
                        // token count divided by 3 is the number of x y z triples on it, so 12
                        // tokens give 4 points and 13 also give 4, the extra token being dropped.
                        // A line holding more triples than points remain runs past the arrays and
                        // throws IndexOutOfRangeException.
                        while (cc < getData.lineInfo[i].pntNum)
                        {
                            data = getNextLine(fileReader);
                            strArr = ToStringArray(data);
                            psize = Convert.ToInt32(strArr[0]) / 3;
                            for (int j = 0; j < psize; j++)
                            {
                                getData.lineInfo[i].x[cc] = Convert.ToSingle(strArr[j * 3 + 1]);
                                getData.lineInfo[i].y[cc] = Convert.ToSingle(strArr[j * 3 + 2]);
                                getData.lineInfo[i].z[cc] = Convert.ToSingle(strArr[j * 3 + 3]);
                                cc++;
                            }
                        }
                        /*读取标注信息*/
                        data = getNextLine(fileReader);
                        // The label header must be exactly two tokens, the label value and a label
                        // count, and the count must be above zero; otherwise no label arrays are
                        // built for this line.
                        strArr = ToStringArray(data);
                        if (strArr[0] == "2" && Convert.ToInt32(strArr[2]) > 0)/*有标注*/
                        {
                            getData.lineInfo[i].label = Convert.ToSingle(strArr[1]);
                            getData.lineInfo[i].labelNum = Convert.ToInt32(strArr[2]);
                            getData.lineInfo[i].lx = new float[getData.lineInfo[i].labelNum];
                            getData.lineInfo[i].ly = new float[getData.lineInfo[i].labelNum];
                            getData.lineInfo[i].lz = new float[getData.lineInfo[i].labelNum];
                            /*保存坐标信息*/
                            data = getNextLine(fileReader);
                            // All label positions are taken from this one following line; if it
                            // holds fewer triples than labelNum, the remaining slots keep their
                            // zero defaults and are drawn at map point (0,0).
                            strArr = ToStringArray(data);
                            cc = 0;
                            psize = Convert.ToInt32(strArr[0]) / 3;
                            for (dd = 0; dd < psize; dd++)/*一行内的坐标数目*/
                            {
                                getData.lineInfo[i].lx[cc] = Convert.ToSingle(strArr[dd * 3 + 1]);
                                getData.lineInfo[i].ly[cc] = Convert.ToSingle(strArr[dd * 3 + 2]);
                                getData.lineInfo[i].lz[cc] = Convert.ToSingle(strArr[dd * 3 + 3]);
                                cc++;
                            }
                        }
                    }
                }
                /*线符号*/
                if (strArr[1] == "LINES" && strArr[2] == "SYMBOL" && strArr[0] == "3")
                {
                    // Matches exactly three tokens: LINES, SYMBOL and a count.
                    getData.lineSymbolNum = Convert.ToInt32(strArr[3]);
                    getData.lineSymbolInfo = new lineSymbolData[getData.lineSymbolNum];
                    for (int i = 0; i < getData.lineSymbolNum; i++)/*一条线*/
                    {
                        // Each symbol line starts with a line whose token 1 is its code, followed
                        // by a width and point-count line in the same layout as plain lines.
                        getData.lineSymbolInfo[i] = new lineSymbolData();
                        data = getNextLine(fileReader);
                        strArr = ToStringArray(data);
                        getData.lineSymbolInfo[i].code = Convert.ToInt32(strArr[1]);
                        data = getNextLine(fileReader);
                        strArr = ToStringArray(data);
                        getData.lineSymbolInfo[i].lineWidth = Convert.ToInt32(strArr[1]);
                        getData.lineSymbolInfo[i].pntNum = Convert.ToInt32(strArr[2]);
                        getData.lineSymbolInfo[i].x = new float[getData.lineSymbolInfo[i].pntNum];
                        getData.lineSymbolInfo[i].y = new float[getData.lineSymbolInfo[i].pntNum];
                        getData.lineSymbolInfo[i].z = new float[getData.lineSymbolInfo[i].pntNum];
                        /*保存坐标信息*/
                        cc = 0;
                        while (cc < getData.lineSymbolInfo[i].pntNum)
                        {
                            data = getNextLine(fileReader);
                            strArr = ToStringArray(data);
                            psize = Convert.ToInt32(strArr[0]) / 3;
                            for (int j = 0; j < psize; j++)
                            {
                                getData.lineSymbolInfo[i].x[cc] = Convert.ToSingle(strArr[j * 3 + 1]);
                                getData.lineSymbolInfo[i].y[cc] = Convert.ToSingle(strArr[j * 3 + 2]);
                                getData.lineSymbolInfo[i].z[cc] = Convert.ToSingle(strArr[j * 3 + 3]);
                                cc++;
                            }
                        }
                        /*读取标注信息*/
                        data = getNextLine(fileReader);
                        strArr = ToStringArray(data);
                        // For symbol lines only the label count is kept. The label value and
                        // positions are not read, and their coordinate line is skipped.
                        getData.lineSymbolInfo[i].labelNum = 0;
                        if (strArr[0] == "2" && Convert.ToInt32(strArr[2]) > 0)/*有标注*/
                        {
                            getData.lineSymbolInfo[i].labelNum = Convert.ToInt32(strArr[2]);
                            data = getNextLine(fileReader);
                        }
                    }
                }
                //符号
                if (strArr[1] == "SYMBOLS" && strArr[0] == "2")
                {
                    // Matches exactly two tokens, SYMBOLS and a count; each record is then one
                    // line of code, x, y, z and memo.
                    getData.symbolsNum = Convert.ToInt32(strArr[2]);
                    getData.symbolInfo = new SymbolData[getData.symbolsNum];
                    for (int i = 0; i < getData.symbolsNum; i++)
                    {
                        getData.symbolInfo[i] = new SymbolData();
                        data = getNextLine(fileReader);
                        // Each symbol record is one line, and slot 5 (memo) holds free text such as
                        // a wind direction in radians.
                        strArr = ToStringArray(data);
                        // Only tokens 1 to 5 are read, so the memo is a single word; unused token
                        // slots are null, and Convert.ToSingle and Convert.ToInt32 turn a null
                        // into 0.
                        getData.symbolInfo[i].code = Convert.ToInt32(strArr[1]);
                        getData.symbolInfo[i].x = Convert.ToSingle(strArr[2]);
                        getData.symbolInfo[i].y = Convert.ToSingle(strArr[3]);
                        getData.symbolInfo[i].z = Convert.ToSingle(strArr[4]);
                        getData.symbolInfo[i].memo = strArr[5];
                    }
                }
                //闭合等值线
                // CLOSED CONTOURS
                if (strArr[1] == "CLOSED" && strArr[2] == "CONTOURS" && strArr[0] == "3")
                {
                    // Matches exactly three tokens, CLOSED, CONTOURS and a count; each contour
                    // then follows the plain-line layout of width and count, coordinates, then
                    // labels.
                    getData.closed_ContoursNum = Convert.ToInt32(strArr[3]);
                    getData.closeLineInfo = new closeLineData[getData.closed_ContoursNum];
                    for (int i = 0; i < getData.closed_ContoursNum; i++)/*一条线*/
                    {
                        data = getNextLine(fileReader);
                        strArr = ToStringArray(data);
                        getData.closeLineInfo[i] = new closeLineData();
                        getData.closeLineInfo[i].lineWidth = Convert.ToInt32(strArr[1]);
                        getData.closeLineInfo[i].pntNum = Convert.ToInt32(strArr[2]);
                        getData.closeLineInfo[i].x = new float[getData.closeLineInfo[i].pntNum];
                        getData.closeLineInfo[i].y = new float[getData.closeLineInfo[i].pntNum];
                        getData.closeLineInfo[i].z = new float[getData.closeLineInfo[i].pntNum];
                        /*保存坐标信息*/
                        cc = 0;
                        while (cc < getData.closeLineInfo[i].pntNum)
                        {
                            data = getNextLine(fileReader);
                            strArr = ToStringArray(data);
                            psize = Convert.ToInt32(strArr[0]) / 3;
                            for (int j = 0; j < psize; j++)
                            {
                                getData.closeLineInfo[i].x[cc] = Convert.ToSingle(strArr[j * 3 + 1]);
                                getData.closeLineInfo[i].y[cc] = Convert.ToSingle(strArr[j * 3 + 2]);
                                getData.closeLineInfo[i].z[cc] = Convert.ToSingle(strArr[j * 3 + 3]);
                                cc++;
                            }
                        }
                        /*读取标注信息*/
                        data = getNextLine(fileReader);
                        strArr = ToStringArray(data);
                        if (strArr[0] == "2" && Convert.ToInt32(strArr[2]) > 0)/*有标注*/
                        {
                            getData.closeLineInfo[i].label = Convert.ToSingle(strArr[1]);
                            getData.closeLineInfo[i].labelNum = Convert.ToInt32(strArr[2]);
                            getData.closeLineInfo[i].lx = new float[getData.closeLineInfo[i].labelNum];
                            getData.closeLineInfo[i].ly = new float[getData.closeLineInfo[i].labelNum];
                            getData.closeLineInfo[i].lz = new float[getData.closeLineInfo[i].labelNum];
                            /*保存坐标信息*/
                            data = getNextLine(fileReader);
                            strArr = ToStringArray(data);
                            cc = 0;
                            // Same triple count rule as for coordinates: tokens on the label line
                            // divided by 3.
                            labn = Convert.ToInt32(strArr[0]) / 3;
                            for (dd = 0; dd < labn; dd++)/*标注行内的坐标数目*/
                            {
                                getData.closeLineInfo[i].lx[cc] = Convert.ToSingle(strArr[dd * 3 + 1]);
                                getData.closeLineInfo[i].ly[cc] = Convert.ToSingle(strArr[dd * 3 + 2]);
                                getData.closeLineInfo[i].lz[cc] = Convert.ToSingle(strArr[dd * 3 + 3]);
                                cc++;
                            }
                        }
                    }
                }
                //站点说明信息
                if (strArr[1] == "STATION" && strArr[2] == "SITUATION" && strArr[0] == "2")
                {
                    // The station section has no count and runs to end of file.
                    nn = 0;
                    // Builds a singly linked list in file order: the first record becomes
                    // getData.stationInfo, and each later one is hung on the previous record's
                    // next.
                    StationData pre = null,now;
                    while (data != null)
                    {
                        data = getNextLine(fileReader);
                        if (data == null)
                            break;
                        strArr = ToStringArray(data);
                        now = new StationData();
                        // Token 1 is the station id and token 2 its memo; further tokens on the
                        // line are ignored.
                        now.station = strArr[1];//区站号
                        now.memo = strArr[2];
                        if (nn == 0)
                        {
                            pre = now;
                            getData.stationInfo = pre;
                        }
                        else
                        {
                            pre.next = now;
                            pre = now;
                        }
                        nn++;
                    }
                }

            }
            // Reached only after the loop ends at end of file, whatever sections were or were not
            // found.
            returnValue = "Sucess";
            fileReader.Close();
            return (returnValue);
        }
        /// <summary>
        /// Returns the next line with at least one character, or null at end of file. A line of
        /// only spaces counts as non-empty and is returned; ToStringArray then gives it a count of
        /// 0.
        /// </summary>
        public string getNextLine(StreamReader fileReader)
        {
            string data;
            data = fileReader.ReadLine();
            if (data == null)
                return (null);
            // Skips any run of empty lines, so blank lines between sections or records never reach
            // the parsers.
            while (data != null && data.Length < 1)
            {
                data = fileReader.ReadLine();
            }
            return (data);
        }
        #region 从数据库读入数据

        public override string ReadDB(object obj)
        {
            return "not implemented";
        }

        #endregion
        /// <summary>
        /// Splits on single spaces only, so tabs stay inside tokens. Slot 0 holds the token count
        /// as text and tokens start at slot 1, for example "  3 1.5  2 " gives {"3", "3", "1.5",
        /// "2", null, ...}.
        /// </summary>
        public static string[] ToStringArray(string line)
        {
            string[] tokens, words;
            // A fixed 100 slots, so at most 99 tokens fit; a longer line throws
            // IndexOutOfRangeException, and every slot past the last token is null.
            tokens = new string[100];
            // Null and empty input both give a count of "0" with all tokens null, which every
            // section test above treats as no match.
            if (line == null)
            {
                tokens[0] = "0";
                return tokens;
            }
            if (line.Length == 0)
            {
                tokens[0] = "0";
                return tokens;
            }
            words = line.Split(@" ".ToCharArray());
            int nn = 0;
            for (int j = 0; j < words.Length; j++)
            {
                if (words[j].Trim() != "")
                {
                    nn++;
                    tokens[nn] = words[j].Trim();
                }
            }
            // Set after the loop, so slot 0 is always a valid integer string that the callers'
            // Convert.ToInt32 can parse.
            tokens[0] = Convert.ToString(nn);
            return tokens;
        }

        /// <summary>
        /// Returns the valid time, base time plus forecast hours, and gives the base time and the
        /// forecast length in minutes through the out parameters.
        /// </summary>
        public override DateTime getDateTimeFromFilename(string filename, out System.DateTime basetime, out int fcstminutes)
        {
            DateTime tm = System.DateTime.MinValue;
            // Only the part after the last directory separator is parsed. LastIndexOf returns -1
            // when there is none, so the whole string is kept, giving the plain file name.
            string tail = filename.Substring(filename.LastIndexOf(Path.DirectorySeparatorChar) + 1, filename.Length - filename.LastIndexOf(Path.DirectorySeparatorChar) - 1);
            basetime = System.DateTime.MinValue;
            fcstminutes = -1;
            // The name layout is yymmddhh, one character at index 8 that is never read, then three
            // digits of forecast hours.
            if (tail.Length == 12)
            {
                // Any bad digit or out-of-range date is swallowed, and the method returns
                // DateTime.MinValue. basetime is also left at MinValue and fcstminutes at -1.
                try
                {
                    // Two-digit years are placed in 2000-2099.
                    int t_yy = Convert.ToInt32(tail.Substring(0, 2)) + 2000;
                    int t_mm = Convert.ToInt32(tail.Substring(2, 2));
                    int t_dd = Convert.ToInt32(tail.Substring(4, 2));
                    int t_hh = Convert.ToInt32(tail.Substring(6, 2));
                    int t_fcst = Convert.ToInt32(tail.Substring(9, 3));
                    // This is set before the date is built, so a name with valid digits but an
                    // impossible date, such as month 13, still returns MinValue but leaves
                    // fcstminutes at hours times 60 rather than -1. For forecast digits 024,
                    // fcstminutes is 1440.
                    fcstminutes = t_fcst*60;
                    tm = new System.DateTime(t_yy, t_mm, t_dd);
                    tm = tm.AddHours(t_hh);
                    basetime = tm;
                    // For hour digits 08 and forecast 024, basetime is the day at 08:00 and the
                    // returned time is the next day at 08:00.
                    tm = tm.AddHours(t_fcst);
                }
                catch (Exception)
                {
                    ;
                }
            }
            return tm;
        }

        /// <summary>
        /// prevOrNext does not affect the choice; only the absolute distance to specialTime counts.
        /// </summary>
        public override string getFilenameByTimeInterval(string fullPathFile, int prevOrNext, System.DateTime specialTime, out double realInterval)
        {
            // Lists every file in the folder of fullPathFile and returns the one whose
            // forecast-valid time is closest to specialTime. realInterval is that distance in
            // minutes.
            // fullPathFile must contain a directory separator, or Substring gets length -1 and throws.
            string path = fullPathFile.Substring(0, fullPathFile.LastIndexOf(Path.DirectorySeparatorChar));
            string[] filenames = System.IO.Directory.GetFiles(path, "*.*");
            // Sorted so that when two files are equally close, the strict comparison below keeps
            // the one earlier in sort order.
            System.Array.Sort<string>(filenames);
            System.DateTime nextPicTime;
            System.DateTime basetime;
            int fcstminutes;
            TimeSpan ts;
            string nextPic = "--";
            int n = 0;
            // Starts at the largest possible span so that the first parseable file always becomes
            // the first candidate.
            ts = TimeSpan.MaxValue;
            double delta;
            double interval = ts.TotalMinutes;
            for (int i = 0; i < filenames.Length; i++)
            {
                nextPicTime = this.getDateTimeFromFilename(filenames[i], out basetime, out fcstminutes);
                // A file whose name does not parse, so its time equals DateTime.MinValue, is
                // passed over.
                if(nextPicTime==System.DateTime.MinValue)
                {
                    continue;
                }

                // Earlier and later files are treated alike once the sign is dropped. For example,
                // with specialTime at 12:00, files valid at 09:00 (180 min) and 14:00 (120 min)
                // give the 14:00 file and realInterval 120.
                ts = nextPicTime - specialTime;
                delta = ts.TotalMinutes;
                if (delta < 0)
                    delta = -delta;
                // Strictly greater, so a later file at the same distance does not replace the
                // current pick.
                if(interval > delta)
                {
                    interval = delta;
                    n = i;
                }
            }
            realInterval = interval;
            // If no name parses, interval is still TimeSpan.MaxValue minutes and "--" is returned.
            if (interval == TimeSpan.MaxValue.TotalMinutes)
                return nextPic;
            return filenames[n];

        }
    }
}
