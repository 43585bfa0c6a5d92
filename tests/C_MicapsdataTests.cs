/*
 * Exercises a C_Micapsdata layer against a sample diamond 14 file and against files written into
 * fresh temporary folders. The tests cover the answer strings of ReadFile, drawing through a C_Map
 * onto a bitmap, adding the layer to a list, and reading times from file names. The drawing tests
 * share DrawSample, which sets up the view and paints the layer, and Marked, which looks for ink
 * near a spot.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using renvofen.micaps3;
using system.FrameWork.micaps;
using Xunit;

public class C_MicapsdataTests
{
    /// <summary>
    /// The sample is looked up in a sample folder under the test run's base directory, so it has to
    /// be deployed there beside the test binaries.
    /// </summary>
    static string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample", "23071508.024");

    static string TempFolder()
    {
        // A new GUID gives each call its own empty folder, so one test's files never turn up in
        // another test's folder listing.
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        return folder;
    }

    // The sample on a 700 x 500 view of 70-140 E, 10-60 N: 10 pixels a degree.
    static Bitmap DrawSample(C_Micapsdata layer)
    {
        C_Map map = new C_Map();
        map.west = 70;
        map.east = 140;
        map.south = 10;
        map.north = 60;
        map.width = 700;
        map.height = 500;
        // The map has to be set before Draw, because Draw needs the map to place points.
        layer.map = map;
        Bitmap bitmap = new Bitmap(700, 500);
        Graphics g = Graphics.FromImage(bitmap);
        g.Clear(Color.White);
        layer.Draw(g);
        g.Dispose();
        return bitmap;
    }

    /// <summary>
    /// This scans a 5 x 5 block around (x, y), so a mark one or two pixels off still counts. x and
    /// y must lie at least 2 pixels inside the bitmap, or GetPixel throws.
    /// </summary>
    static bool Marked(Bitmap bitmap, int x, int y)
    {
        for (int i = x - 2; i <= x + 2; i++)
            for (int j = y - 2; j <= y + 2; j++)
                if (bitmap.GetPixel(i, j).ToArgb() != Color.White.ToArgb())
                    return true;
        return false;
    }

    [Fact]
    public void ReadFileAnswersForSampleMissingAndForeignFiles()
    {
        C_Micapsdata layer = new C_Micapsdata();
        Assert.Equal("Sucess", layer.ReadFile(sample));
        Assert.Equal("23071508_024_surface_forecast", layer.Description());

        Assert.Equal("File Not Exist", new C_Micapsdata().ReadFile(Path.Combine(TempFolder(), "none.024")));
        // The name is valid, so the rejection here comes from the diamond 4 header alone.
        string foreign = Path.Combine(TempFolder(), "23071508.024");
        File.WriteAllText(foreign, "diamond 4 23071508_temperature\n");
        Assert.Equal("not surface file", new C_Micapsdata().ReadFile(foreign));
    }

    [Fact]
    public void DrawPaintsEachSectionWhereTheMapPutsIt()
    {
        C_Micapsdata layer = new C_Micapsdata();
        layer.ReadFile(sample);
        // Each degree is 10 pixels. For example, 105 E gives (105 - 70) * 10 = 350, and 30 N gives
        // (60 - 30) * 10 = 300.
        Bitmap bitmap = DrawSample(layer);
        // LINES: 105 E, 30 N, in 线条颜色
        Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(350, 300).ToArgb());
        // LINES SYMBOL code 38, red: 97.5 E, 42 N
        Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(275, 180).ToArgb());
        // CLOSED CONTOURS: 117 E, 20 N
        Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(470, 400).ToArgb());
        // SYMBOLS: the rain dot at 90 E, 22 N, the wind arrow at 130 E, 22 N, and nothing between
        Assert.True(Marked(bitmap, 200, 380));
        // 130 E and 22 N map to (600, 380). The blank spot at (400, 380) is 110 E, between the two
        // symbols.
        Assert.True(Marked(bitmap, 600, 380));
        Assert.False(Marked(bitmap, 400, 380));

        ((C_Micapsdata_Property)layer.GetPropertyInstance()).线条颜色 = Color.Red;
        // The test expects GetPropertyInstance to return the layer's own live settings, because
        // the change shows up on the next Draw.
        bitmap = DrawSample(layer);
        Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(350, 300).ToArgb());
    }

    [Fact]
    public void ReadFileAgainKeepsOnlyTheNewFileAndReadsSymbolLineLabels()
    {
        C_Micapsdata layer = new C_Micapsdata();
        layer.ReadFile(sample);
        // no LINES or CLOSED CONTOURS; the first of two symbol lines has a label and its place line
        string other = Path.Combine(TempFolder(), "23071520.000");
        File.WriteAllText(other, "diamond 14 two_symbol_lines\n23 07 15 20 0\nLINES SYMBOL 2\n38\n2 3\n"
            + "95.0 40.0 0.0 100.0 44.0 0.0 105.0 40.0 0.0\n1010 1\n100.0 44.5 0.0\n3\n2 2\n"
            + "80.0 30.0 0.0 90.0 30.0 0.0\n0 0\nSYMBOLS 1\n26 90.0 22.0 0.0 0\n");
        Assert.Equal("Sucess", layer.ReadFile(other));
        Bitmap bitmap = DrawSample(layer);
        // These pixels are white because the second ReadFile dropped the LINES and CLOSED CONTOURS
        // of the first file.
        Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(350, 300).ToArgb());
        Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(470, 400).ToArgb());
        // the second symbol line, code 3, red: 85 E, 30 N
        Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(150, 300).ToArgb());
        Assert.True(Marked(bitmap, 200, 380));
    }

    [Fact]
    public void AddLayerPutsTheLayerWithOrder121()
    {
        C_Micapsdata layer = new C_Micapsdata();
        ArrayList list = new ArrayList();
        layer.AddLayer(list);
        Assert.Single(list);
        Assert.Same(layer, ((LayerZOrder)list[0]).obj);
        Assert.Equal(121, ((LayerZOrder)list[0]).zOrder);
    }

    [Fact]
    public void GetDateTimeFromFilenameReadsTheNameAfterTheFolder()
    {
        C_Micapsdata layer = new C_Micapsdata();
        DateTime basetime;
        int fcstminutes;
        // The year 23 is read as 2023. The forecast hours 024 become 1440 minutes, which are added
        // to the base time of 15 July at 08:00.
        DateTime valid = layer.getDateTimeFromFilename(Path.Combine("data", "23071508.024"), out basetime, out fcstminutes);
        Assert.Equal(new DateTime(2023, 7, 16, 8, 0, 0), valid);
        Assert.Equal(new DateTime(2023, 7, 15, 8, 0, 0), basetime);
        Assert.Equal(1440, fcstminutes);

        // a name of another length, and one of twelve characters with month 13
        Assert.Equal(DateTime.MinValue, layer.getDateTimeFromFilename("readme.txt", out basetime, out fcstminutes));
        // For an unparsable name, only the returned value is checked; basetime and fcstminutes are
        // left unchecked.
        Assert.Equal(DateTime.MinValue, layer.getDateTimeFromFilename("23131508.024", out basetime, out fcstminutes));
    }

    [Fact]
    public void GetFilenameByTimeIntervalFindsTheNearestFile()
    {
        C_Micapsdata layer = new C_Micapsdata();
        string folder = TempFolder();
        string[] names = { "23071508.000", "23071508.024", "23071520.000" };
        for (int i = 0; i < names.Length; i++)
            File.WriteAllText(Path.Combine(folder, names[i]), "");
        double interval;
        // The search covers the whole folder. From 16 July at 06:00, the three files lie 22, 2 and
        // 10 hours away, so the middle one wins and the interval is 120 minutes.
        string nearest = layer.getFilenameByTimeInterval(Path.Combine(folder, names[0]), 0, new DateTime(2023, 7, 16, 6, 0, 0), out interval);
        Assert.Equal(Path.Combine(folder, "23071508.024"), nearest);
        Assert.Equal(120, interval);

        // a name that does not parse, sorted first, is passed over
        File.WriteAllText(Path.Combine(folder, "0readme.txt"), "");
        Assert.Equal(nearest, layer.getFilenameByTimeInterval(Path.Combine(folder, names[0]), 0, new DateTime(2023, 7, 16, 6, 0, 0), out interval));

        // with no name that parses, the placeholder
        string notes = Path.Combine(TempFolder(), "readme.txt");
        File.WriteAllText(notes, "");
        Assert.Equal("--", layer.getFilenameByTimeInterval(notes, 0, new DateTime(2023, 7, 16, 6, 0, 0), out interval));
    }
}
