/*
 * Checks FishPlot without hardware by swapping Console.Out for a StringWriter and reading the
 * lines FishStep writes for each motor call. Lines runs a job on a FishPlot without a sheet and
 * returns those lines. Moves reduces them to plot moves tagged with the pen state, and Position
 * keeps the last reported step position. Expected step numbers follow from motor ranges of 1000
 * steps and, without SetScale, from one step a unit with the origin at step (2, 2). The last test
 * draws on a shown form and reads the screen pixels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ftPlot85CS;
using Xunit;

namespace ftPlot85CS.Tests
{
    // One class, so that the tests never share the redirected Console.Out in parallel.
    public class FishPlotTests
    {
        private static readonly int[,] motList = { { 1, 1000 }, { 2, 1000 } };

        // Runs job on a plotter-only FishPlot and returns the stand-in's lines.
        private static string[] Lines(Action<FishPlot> job)
        {
            FishPlot plot = new FishPlot(motList);
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Console.Out is put back in finally, so a failing job does not leave later output
            // going into this writer.
            Console.SetOut(output);
            try { job(plot); }
            finally { Console.SetOut(console); }
            // The trailing newline would give an empty last entry, and RemoveEmptyEntries drops
            // it.
            return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        // The moves alone, each with the pen state of the last pen motor switch: "up" or "down".
        private static List<string> Moves(Action<FishPlot> job)
        {
            List<string> moves = new List<string>();
            // A move made before any pen switch shows as "?".
            string pen = "?";
            foreach (string line in Lines(job))
            {
                // Direction 1 on motor 4 lowers the pen and direction 2 lifts it. These tests
                // leave StiftMotor unset and expect the pen switches on motor 4.
                if (line == "SetMotor 4 1") pen = "down";
                else if (line == "SetMotor 4 2") pen = "up";
                else if (line.StartsWith("Plot")) moves.Add(pen + " " + line.Substring(0, line.IndexOf(" ->")));
            }
            return moves;
        }

        private static string Position(Action<FishPlot> job)
        {
            string[] lines = Lines(job);
            string last = lines[lines.Length - 1];
            // Takes the "x y" after the arrow, which is the step position FishStep holds after the
            // last call, for example "-30 0".
            return last.Substring(last.IndexOf("-> ") + 3);
        }

        [Fact]
        public void DriveHomeAndDriveOriginLiftThePenOnTheStiftMotor()
        {
            // DriveHome and DriveOrigin are each expected to lift the pen on motor 3, stop that
            // motor after 12 ms, and then move. DriveOrigin ends at step (2, 2).
            string[] lines = Lines(p => { p.StiftMotor = 3; p.DriveHome(); p.DriveOrigin(); });
            Assert.Equal(new[] {
                "SetMotor 3 2", "Pause 12", "SetMotor 3 0", "Pause 12", "PlotHome 1 -> 0 0",
                "SetMotor 3 2", "Pause 12", "SetMotor 3 0", "Pause 12", "PlotTo 1 2 2 -> 2 2" }, lines);
        }

        [Fact]
        public void SetScaleGivesStepsPerUnitAndSetOriginAddsUp()
        {
            // SetScale from -10 to 10 on 1000 steps gives 50 steps a unit with 0 at step 500, so
            // (1, 2) is (550, 600). Two SetOrigin (1, 1) calls shift by 100 steps, so (0, 0)
            // becomes (600, 600), and the later SetScale with corners (5, 5) and (1, 9) is
            // expected to leave it there.
            Assert.Equal(new[] { "up PlotTo 1 550 600", "up PlotTo 1 600 600", "up PlotTo 1 600 600" }, Moves(p =>
            {
                p.SetScale(new PointF(-10, -10), new PointF(10, 10));
                p.PositionTo(1, 2);
                p.SetOrigin(new PointF(1, 1));
                p.SetOrigin(new PointF(1, 1));
                p.PositionTo(0, 0);
                p.SetScale(new PointF(5, 5), new PointF(1, 9));
                p.PositionTo(0, 0);
            }));
        }

        [Fact]
        public void DrawLineDrawsAndPositionToTravelsToCutSteps()
        {
            // With the origin at (2, 2), 1.9 and 2.5 are cut to 1 and 2, giving step (3, 4).
            // DrawLines travels to its first point with the pen up and draws to the rest.
            Assert.Equal(new[] {
                "down PlotTo 1 3 4", "up PlotTo 1 12 22",
                "up PlotTo 1 2 2", "down PlotTo 1 3 3", "down PlotTo 1 4 2" }, Moves(p =>
            {
                p.DrawLine(1.9f, 2.5f);
                p.PositionTo(10, 20);
                p.DrawLines(new[] { new PointF(0, 0), new PointF(1, 1), new PointF(2, 0) });
            }));
        }

        [Fact]
        public void DeltaMovesAreCutEachOnItsOwn()
        {
            // -2.7 is cut toward zero to -2. Each delta of DrawLinesDelta is cut on its own, and
            // the first one is travelled with the pen up.
            Assert.Equal(new[] {
                "down PlotDelta 1 1 -2", "up PlotDelta 1 3 4",
                "up PlotDelta 1 1 1", "down PlotDelta 1 2 0", "down PlotDelta 1 0 2" }, Moves(p =>
            {
                p.DrawLineDelta(1.5f, -2.7f);
                p.PositionDelta(3, 4);
                p.DrawLinesDelta(new[] { new PointF(1, 1), new PointF(2, 0), new PointF(0, 2) });
            }));
        }

        [Fact]
        public void DrawBoxGoesAroundFromTheLowerCorner()
        {
            // Corner (1, 1) plus origin (2, 2) gives (3, 3). The box then goes up, right, down and
            // back left, the same for two corners as for a corner with width 2 and height 3.
            string[] box = { "up PlotTo 1 3 3", "down PlotTo 1 3 6", "down PlotTo 1 5 6", "down PlotTo 1 5 3", "down PlotTo 1 3 3" };
            Assert.Equal(box, Moves(p => p.DrawBox(new PointF(1, 1), new PointF(3, 4))));
            Assert.Equal(box, Moves(p => p.DrawBox(new PointF(1, 1), 2, 3)));
            Assert.Equal(new[] {
                "up PlotDelta 1 1 1", "down PlotDelta 1 0 3", "down PlotDelta 1 2 0",
                "down PlotDelta 1 0 -3", "down PlotDelta 1 -2 0" },
                Moves(p => p.DrawBoxDelta(new PointF(1, 1), 2, 3)));
        }

        [Fact]
        public void DrawCircleDrawsCirclesAndArcs()
        {
            // 50 steps a unit with 0 at step 500, so radius 2 is 100 steps.
            Action<FishPlot> scale = p => p.SetScale(new PointF(-10, -10), new PointF(10, 10));

            List<string> circle = Moves(p => { scale(p); p.DrawCircle(new PointF(0, 0), 2); });
            Assert.Equal("up PlotTo 1 600 500", circle[0]);
            Assert.Equal("down PlotTo 1 600 500", circle[circle.Count - 1]);
            // A full circle is expected as more than 50 short lines that start and end at angle 0,
            // at (600, 500), each end within 1.5 steps of radius 100.
            Assert.True(circle.Count > 50);
            foreach (string move in circle)
            {
                string[] xy = move.Split(' ');
                double r = Math.Sqrt(Math.Pow(int.Parse(xy[3]) - 500, 2) + Math.Pow(int.Parse(xy[4]) - 500, 2));
                Assert.InRange(r, 98.5, 101.5);
            }

            // Radii (2, 1) from 0 to 90 degrees end at an x offset of 0 and a y offset of 50
            // steps, which is (500, 550).
            List<string> arc = Moves(p => { scale(p); p.DrawCircle(new PointF(0, 0), new PointF(2, 1), 0, 90); });
            Assert.Equal("up PlotTo 1 600 500", arc[0]);
            Assert.Equal("down PlotTo 1 500 550", arc[arc.Count - 1]);
            Assert.True(arc.Count > 10);

            // From 90 down to 0 degrees, the test expects one single drawn line from (500, 600) to
            // (600, 500).
            Assert.Equal(new[] { "up PlotTo 1 500 600", "down PlotTo 1 600 500" },
                Moves(p => { scale(p); p.DrawCircle(new PointF(0, 0), new PointF(2, 2), 90, 0); }));
        }

        [Fact]
        public void DrawTextDecodesGlyphsTurnedAndScaled()
        {
            // 'L': up to (0, 9), down to (0, 3), down to (4, 3), then up to the next cell at (5, 3).
            Assert.Equal(new[] {
                "up PlotTo 1 12 22", "up PlotDelta 1 0 6", "down PlotDelta 1 0 -6",
                "down PlotDelta 1 4 0", "up PlotDelta 1 1 0" },
                Moves(p => p.DrawText(new PointF(10, 20), "L", 0, 1)));
            // Direction 1 turns a quarter counterclockwise and size 2 doubles each stroke. The
            // stroke (0, 6) becomes (-12, 0), the base (4, 0) becomes (0, 8), and the step to the
            // next cell becomes (0, 2).
            Assert.Equal(new[] {
                "up PlotDelta 1 1 1", "up PlotDelta 1 -12 0", "down PlotDelta 1 12 0",
                "down PlotDelta 1 0 8", "up PlotDelta 1 0 2" },
                Moves(p => p.DrawTextDelta(new PointF(1, 1), "L", 1, 2)));
            // Each character, the space included, advances 5 units times size 2. Three characters
            // give 30, pointing left for direction 2 and down for direction 3.
            Assert.Equal("-30 0", Position(p => p.DrawTextDelta(new PointF(0, 0), "Lg ", 2, 2)));
            Assert.Equal("0 -30", Position(p => p.DrawTextDelta(new PointF(0, 0), "~L!", 3, 2)));
            // With the default direction and size, "A\bAB" is expected to end at step (22, 2).
            Assert.Equal("22 2", Position(p => p.DrawText(new PointF(0, 0), "A\bAB")));
        }

        [Fact]
        public void DrawAxisDrawsBothAxesThroughZero()
        {
            // DrawAxis maps -5..5 and -2..8 onto 1000 steps, 100 steps a unit. The x axis
            // therefore runs at y step 200 and the y axis at x step 500.
            Assert.Equal(new[] {
                "up PlotTo 1 0 200", "down PlotTo 1 1000 200", "up PlotTo 1 500 0", "down PlotTo 1 500 1000" },
                Moves(p => p.DrawAxis(new PointF(-5, -2), new PointF(5, 8))));
        }

        [Fact]
        public void TheSheetShowsTheDrawnLine()
        {
            // Manual placement at (0, 0) puts the form at a known spot on screen for the capture
            // below.
            using (Form form = new Form { ClientSize = new Size(220, 220), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) })
            {
                PictureBox blatt = new PictureBox { Location = new Point(10, 10), Size = new Size(200, 200), BackColor = Color.White };
                form.Controls.Add(blatt);
                form.Show();
                // Lets the form paint before the plot draws on the sheet.
                Application.DoEvents();

                FishPlot plot = new FishPlot(motList, blatt);
                TextWriter console = Console.Out;
                // Motor output is discarded here, since only the pixels are checked.
                Console.SetOut(TextWriter.Null);
                try
                {
                    // 1000 steps on 200 px: 0.2 px a unit, so the line runs at y 100 from x 20 to 160.
                    plot.PositionTo(98, 498);
                    plot.DrawLine(798, 498);
                }
                finally { Console.SetOut(console); }

                using (Bitmap shot = new Bitmap(200, 200))
                {
                    // Captures the sheet's on-screen area, so the form has to be shown and not
                    // covered.
                    using (Graphics g = Graphics.FromImage(shot))
                        g.CopyFromScreen(blatt.PointToScreen(Point.Empty), Point.Empty, shot.Size);
                    for (int x = 30; x <= 150; x += 10)
                    {
                        // The line may land on row 99 or row 100. Rows 50 and 150 must stay light,
                        // so only a line near y 100 passes.
                        Assert.True(shot.GetPixel(x, 99).GetBrightness() < 0.5f || shot.GetPixel(x, 100).GetBrightness() < 0.5f);
                        Assert.True(shot.GetPixel(x, 50).GetBrightness() > 0.5f);
                        Assert.True(shot.GetPixel(x, 150).GetBrightness() > 0.5f);
                    }
                }
            }
        }
    }
}
