using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using system.FrameWork.micaps;

namespace renvofen.micaps3
{
    /// <summary>
    /// The start: micaps3.exe FILE [TIME] shows a diamond 14 file as a C_Micapsdata layer on a map
    /// of China, with the layer's settings in a property grid beside it. With TIME, the file of
    /// FILE's folder nearest that time is opened instead.
    /// </summary>
    static class Program
    {
        static C_Map map = new C_Map();
        static ArrayList layers = new ArrayList();
        static Panel mapPanel = new Panel();

        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: micaps3.exe FILE [TIME]");
                return;
            }
            map.west = 70;
            map.east = 140;
            map.south = 10;
            map.north = 60;
            C_Micapsdata layer = new C_Micapsdata();
            layer.map = map;
            string filename = args[0];
            if (args.Length > 1)
            {
                double interval;
                filename = layer.getFilenameByTimeInterval(Path.GetFullPath(filename), 0, DateTime.Parse(args[1]), out interval);
            }
            string answer = layer.ReadFile(filename);
            if (answer != "Sucess")
            {
                MessageBox.Show(answer);
            }
            layer.AddLayer(layers);

            Form form = new Form();
            form.Text = layer.Description();
            form.ClientSize = new Size(1000, 560);
            mapPanel.Dock = DockStyle.Fill;
            mapPanel.BackColor = Color.White;
            mapPanel.Paint += new PaintEventHandler(mapPanel_Paint);
            mapPanel.Resize += new EventHandler(mapPanel_Resize);
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Right;
            grid.Width = 280;
            grid.SelectedObject = layer.GetPropertyInstance();
            grid.PropertyValueChanged += new PropertyValueChangedEventHandler(grid_PropertyValueChanged);
            form.Controls.Add(mapPanel);
            form.Controls.Add(grid);
            Application.Run(form);
        }

        //画图层: the map's size follows the panel, then each layer draws in list order
        static void mapPanel_Paint(object sender, PaintEventArgs e)
        {
            map.width = mapPanel.ClientSize.Width;
            map.height = mapPanel.ClientSize.Height;
            for (int i = 0; i < layers.Count; i++)
            {
                ((LayerZOrder)layers[i]).obj.Draw(e.Graphics);
            }
        }

        static void mapPanel_Resize(object sender, EventArgs e)
        {
            mapPanel.Invalidate();
        }

        static void grid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            mapPanel.Invalidate();
        }
    }
}
