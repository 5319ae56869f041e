/*
 * Builds a window with a 400 by 400 white sheet and a Plot button. Each click creates a FishPlot
 * for motors 1 and 2 that draws on the sheet, homes it, draws axes, a box, a circle and a line of
 * text, and returns it to the origin before disposing it.
 */
using System;
using System.Drawing; // PointF, Color
using System.Windows.Forms; // Form, PictureBox, Button
using ftPlot85CS;

namespace ftPlot85Example
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Form form = new Form { Text = "ftPlot85CS", ClientSize = new Size(420, 460) };
            PictureBox blatt = new PictureBox { Location = new Point(10, 10), Size = new Size(400, 400),
                BackColor = Color.White };
            Button plot = new Button { Text = "Plot", Location = new Point(10, 420) };
            // Motor 1 drives X, motor 2 Y, 1000 steps each; the pen hangs on motor 3.
            int[,] motList = { { 1, 1000 }, { 2, 1000 } };

            plot.Click += delegate
            {
                // A new plotter is made and disposed for every click, so no plotter state carries
                // over between plots.
                using (FishPlot plotter = new FishPlot(motList, blatt))
                {
                    // Set before DriveHome, because DriveHome switches the pen motor to lift the
                    // pen before it moves.
                    plotter.StiftMotor = 3;
                    plotter.DriveHome();
                    plotter.DrawAxis(new PointF(-100, -100), new PointF(100, 100));
                    plotter.DrawBox(new PointF(-60, -60), new PointF(60, 60));
                    plotter.DrawCircle(new PointF(0, 0), 40);
                    plotter.DrawText(new PointF(-90, -90), "Plot 85 Testing", 0, 2);
                    plotter.DriveOrigin();
                }
            };
            form.Controls.Add(blatt);
            form.Controls.Add(plot);
            Application.Run(form);
        }
    }
}
