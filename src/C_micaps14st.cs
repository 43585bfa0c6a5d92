using System;
using System.Drawing;

namespace renvofen.micaps3
{
    /// <summary>
    /// Paints the weather symbols of diamond 14 SYMBOLS entries, each centred on the pixel it is
    /// given.
    /// </summary>
    class C_micaps14st
    {
        //晴: open circle, size pixels across
        public void draw00(Graphics g, float x, float y, float size, Pen pen)
        {
            g.DrawEllipse(pen, x - size / 2, y - size / 2, size, size);
        }
        //多云: circle with its right half filled
        public void draw01(Graphics g, float x, float y, float size, Pen pen)
        {
            g.FillPie(new SolidBrush(pen.Color), x - size / 2, y - size / 2, size, size, -90, 180);
            g.DrawEllipse(pen, x - size / 2, y - size / 2, size, size);
        }
        //阴: filled circle
        public void draw02(Graphics g, float x, float y, float size, Pen pen)
        {
            g.FillEllipse(new SolidBrush(pen.Color), x - size / 2, y - size / 2, size, size);
            g.DrawEllipse(pen, x - size / 2, y - size / 2, size, size);
        }

        /// <summary>
        /// Draws the WMO present-weather symbol of code ww in a box of 80 * scale pixels. Codes
        /// without a drawing here draw nothing.
        /// </summary>
        public void DrawWeather(Graphics g, float x, float y, int ww, float scale, Pen pen)
        {
            float h = 40 * scale;//half the box
            float r = h / 4;//dot and star radius
            Brush brush = new SolidBrush(pen.Color);
            switch (ww)
            {
                case 7://扬沙: S with a vertical stroke
                    DrawS(g, pen, x, y, h);
                    g.DrawLine(pen, x, y - h, x, y + h);
                    break;
                case 10://轻雾: two bars
                    g.DrawLine(pen, x - h, y - h / 4, x + h, y - h / 4);
                    g.DrawLine(pen, x - h, y + h / 4, x + h, y + h / 4);
                    break;
                case 34://强沙尘暴: S with an arrow through it
                    DrawS(g, pen, x, y, h);
                    g.DrawLine(pen, x - h, y, x + h, y);
                    g.DrawLine(pen, x + h, y, x + h / 2, y - h / 3);
                    g.DrawLine(pen, x + h, y, x + h / 2, y + h / 3);
                    break;
                case 45://雾: three bars
                    g.DrawLine(pen, x - h, y - h / 2, x + h, y - h / 2);
                    g.DrawLine(pen, x - h, y, x + h, y);
                    g.DrawLine(pen, x - h, y + h / 2, x + h, y + h / 2);
                    break;
                case 60://雨: dots; 雪: stars
                case 70:
                    DrawGroup(g, pen, brush, x, y, h, 1, ww >= 70);
                    break;
                case 61:
                case 71:
                    DrawGroup(g, pen, brush, x, y, h, 2, ww >= 70);
                    break;
                case 63:
                case 73:
                    DrawGroup(g, pen, brush, x, y, h, 3, ww >= 70);
                    break;
                case 65:
                case 75:
                    DrawGroup(g, pen, brush, x, y, h, 4, ww >= 70);
                    break;
                case 66://冻雨: wave with one dot
                    DrawWave(g, pen, x, y + h / 3, h);
                    DrawDot(g, brush, x, y - h / 2, r);
                    break;
                case 67:
                    DrawWave(g, pen, x, y + h / 3, h);
                    DrawDot(g, brush, x - h / 3, y - h / 2, r);
                    DrawDot(g, brush, x + h / 3, y - h / 2, r);
                    break;
                case 68://雨夹雪: dot over star
                    DrawDot(g, brush, x, y - h / 2, r);
                    DrawStar(g, pen, x, y + h / 2, r);
                    break;
                case 80://阵雨: dot over a down triangle
                    DrawDot(g, brush, x, y - h / 2, r);
                    DrawTriangle(g, pen, x, y, h, true);
                    break;
                case 83://阵性雨夹雪: dot and star over a down triangle
                    DrawDot(g, brush, x - h / 2, y - h / 2, r);
                    DrawStar(g, pen, x + h / 2, y - h / 2, r);
                    DrawTriangle(g, pen, x, y, h, true);
                    break;
                case 87://阵性冰雹: up triangle over a down triangle
                    DrawTriangle(g, pen, x, y, h, false);
                    DrawTriangle(g, pen, x, y, h, true);
                    break;
            }
        }

        /// <summary>
        /// Draws a wind arrow from p, length pixels long, at angle degrees measured as GDI+ does
        /// (clockwise from the x axis), with its head at the far end. Every caller passes 0 and 1
        /// for the last two arguments, which change nothing here.
        /// </summary>
        public void DrawWindXY(Graphics g, PointF p, float length, float angle, float width, Color color, int reserved1, int reserved2)
        {
            Pen pen = new Pen(color, width);
            double a = angle * Math.PI / 180;
            PointF end = new PointF(p.X + length * (float)Math.Cos(a), p.Y + length * (float)Math.Sin(a));
            g.DrawLine(pen, p, end);
            //箭头: two strokes back from the end, 30 degrees either side of the shaft
            for (int k = -1; k <= 1; k += 2)
            {
                double b = a + Math.PI + k * Math.PI / 6;
                g.DrawLine(pen, end, new PointF(end.X + length / 3 * (float)Math.Cos(b), end.Y + length / 3 * (float)Math.Sin(b)));
            }
        }

        //n dots or stars: one at the centre, two side by side, three in a triangle, four in a diamond
        void DrawGroup(Graphics g, Pen pen, Brush brush, float x, float y, float h, int n, bool star)
        {
            float[] dx = { 0 };
            float[] dy = { 0 };
            if (n == 2)
            {
                dx = new float[] { -h / 2, h / 2 };
                dy = new float[] { 0, 0 };
            }
            if (n == 3)
            {
                dx = new float[] { 0, -h / 2, h / 2 };
                dy = new float[] { -h / 2, h / 3, h / 3 };
            }
            if (n == 4)
            {
                dx = new float[] { 0, -h / 2, h / 2, 0 };
                dy = new float[] { -h / 2, 0, 0, h / 2 };
            }
            for (int k = 0; k < dx.Length; k++)
            {
                if (star)
                    DrawStar(g, pen, x + dx[k], y + dy[k], h / 4);
                else
                    DrawDot(g, brush, x + dx[k], y + dy[k], h / 4);
            }
        }
        void DrawDot(Graphics g, Brush brush, float x, float y, float r)
        {
            g.FillEllipse(brush, x - r, y - r, 2 * r, 2 * r);
        }
        //six-armed star of radius r
        void DrawStar(Graphics g, Pen pen, float x, float y, float r)
        {
            for (int k = 0; k < 3; k++)
            {
                double a = Math.PI / 2 + k * Math.PI / 3;
                float dx = r * (float)Math.Cos(a);
                float dy = r * (float)Math.Sin(a);
                g.DrawLine(pen, x - dx, y - dy, x + dx, y + dy);
            }
        }
        //an S of height 2h: an upper arc open to the lower right, a lower arc open to the upper left
        void DrawS(Graphics g, Pen pen, float x, float y, float h)
        {
            g.DrawArc(pen, x - h / 2, y - h, h, h, -30, -240);
            g.DrawArc(pen, x - h / 2, y, h, h, -90, 240);
        }
        //a wave across 2h, up on the left and down on the right
        void DrawWave(Graphics g, Pen pen, float x, float y, float h)
        {
            g.DrawBezier(pen, x - h, y, x - h / 2, y - h, x + h / 2, y + h, x + h, y);
        }
        //a triangle on a base h wide along the line y, its tip h below (down) or above it
        void DrawTriangle(Graphics g, Pen pen, float x, float y, float h, bool down)
        {
            float tip = down ? y + h : y - h;
            g.DrawPolygon(pen, new PointF[] { new PointF(x - h / 2, y), new PointF(x + h / 2, y), new PointF(x, tip) });
        }
    }
}
