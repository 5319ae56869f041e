// Stand-in for the FishFace40 interface library, which drives the plotter's motors through a
// device that is not here. It only keeps the two axes' step positions and writes one line per
// call to Console.Out, so that FishPlot runs and its moves can be read.
using System;
using System.Threading; // Thread.Sleep

namespace FishFace40
{
    public class FishStep
    {
        private int posX, posY;

        public FishStep(int[,] MotList)
        {
        }

        public void SetMotor(int motor, int direction)
        // direction: 0 aus, 1 und 2 die beiden Drehrichtungen
        {
            Console.Out.WriteLine("SetMotor {0} {1}", motor, direction);
        }

        public void Pause(int milliseconds)
        {
            Console.Out.WriteLine("Pause {0}", milliseconds);
            Thread.Sleep(milliseconds);
        }

        public void PlotHome(int firstMotor)
        {
            posX = 0;
            posY = 0;
            Console.Out.WriteLine("PlotHome {0} -> {1} {2}", firstMotor, posX, posY);
        }

        public void PlotTo(int firstMotor, int x, int y)
        // Motoren firstMotor und firstMotor+1 auf die absoluten Schritte x, y
        {
            posX = x;
            posY = y;
            Console.Out.WriteLine("PlotTo {0} {1} {2} -> {3} {4}", firstMotor, x, y, posX, posY);
        }

        public void PlotDelta(int firstMotor, int dx, int dy)
        {
            posX += dx;
            posY += dy;
            Console.Out.WriteLine("PlotDelta {0} {1} {2} -> {3} {4}", firstMotor, dx, dy, posX, posY);
        }
    }
}
