namespace system.FrameWork.micaps
{
    /// <summary>
    /// The view's projection: a plain longitude/latitude box stretched over the view's width and
    /// height in pixels, north up.
    /// </summary>
    public class C_Map
    {
        public float west, east, south, north;
        public int width, height;

        /// <summary>
        /// Turns a longitude and latitude into pixel x and y on the view.
        /// </summary>
        public void MemTY(float lon, float lat, out float x, out float y)
        {
            x = (lon - west) / (east - west) * width;
            y = (north - lat) / (north - south) * height;
        }
    }
}
