using System;
using System.Globalization;
using System.Windows.Forms;
using SSim;

namespace Example
{
    /// <summary>
    /// An air stream from its dry and wet bulb, shown in a property grid.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            CAir air = new CAir(double.Parse(args[0], CultureInfo.InvariantCulture), double.Parse(args[1], CultureInfo.InvariantCulture));
            Console.WriteLine("Relative humidity: {0:F1} %", air.RH);

            Form form = new Form();
            form.Text = "CAir";
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.SelectedObject = air;
            form.Controls.Add(grid);
            Application.Run(form);
        }
    }
}
