/*
 * Drives a pen plotter through the base class's motor calls and, when built with a PictureBox,
 * draws every stroke on screen at the same time. User coordinates are shifted by the origin offset
 * zNull and multiplied by one scale per output. fakBlatt gives pixels, with Y flipped so it grows
 * downward, and fakPlotter gives motor steps truncated to int. The screen keeps its own current
 * pixel position, updated by every absolute and relative move, while the plotter gets PlotTo or
 * PlotDelta after the pen motor is set for drawing or travel. Boxes, arcs, text and axes are all
 * built from DrawLine, DrawLineDelta, PositionTo and PositionDelta.
 */
using System; // Math
using System.Drawing; // Point, Color, Graphics
using System.Windows.Forms; // PictureBox

namespace ftPlot85CS
{
    public class FishPlot : FishFace40.FishStep, IDisposable
    {
        /// <summary>
        /// modePlotter is true in both constructors; modeBlatt is true only when a PictureBox is
        /// given, and it guards every use of picBlatt, canvas, stift, fakBlatt and bActPos.
        /// </summary>
        private bool modePlotter, modeBlatt;
        /// <summary>
        /// Origin offset in user units, added to every absolute coordinate before scaling; SetScale
        /// sets it to -min and SetOrigin adds to it.
        /// </summary>
        private PointF zNull;
        /// <summary>
        /// Current pen position on screen in pixels, with Y measured down from the top of the box.
        /// </summary>
        private PointF bActPos;
        private PointF fakBlatt;
        /// <summary>
        /// fakPlotter is motor steps per user unit; lenPlotter is the step range from MotList[0,1]
        /// and MotList[1,1], which SetScale spreads over the requested range.
        /// </summary>
        private PointF fakPlotter, lenPlotter;
        private PictureBox picBlatt;
        private Graphics canvas;
        private Pen stift;
        /// <summary>
        /// firstMot is passed to PlotHome, PlotTo and PlotDelta; stiftMot is the motor switched for
        /// the pen, 4 unless StiftMotor changes it.
        /// </summary>
        private int firstMot, stiftMot;
        private PlotZeichen plotVektor;

        public FishPlot(int[,] MotList, PictureBox Blatt)
            : base(MotList)
        {
            zNull = new PointF(2, 2);
            modeBlatt = true;
            picBlatt = Blatt;
            picBlatt.Refresh();
            // Refresh repaints the box before a Graphics is taken from it; strokes drawn through
            // this Graphics are not kept when the control repaints later.
            canvas = picBlatt.CreateGraphics();
            stift = new Pen(Color.Black);
            // Maps the plotter's full step range onto the box: a 500-pixel-wide box with
            // MotList[0,1] = 1000 gives 0.5 pixels per unit, matching fakPlotter's one step per
            // unit.
            fakBlatt = new PointF(picBlatt.Width / (float)MotList[0, 1], picBlatt.Height / (float)MotList[1, 1]); // == Skale
            // Starts at the origin (2,2); the scaled Y is subtracted from Height because screen Y
            // grows downward.
            bActPos = new PointF(zNull.X * fakBlatt.X, picBlatt.Height - zNull.Y * fakBlatt.Y);

            modePlotter = true;
            fakPlotter = new PointF(1, 1);
            lenPlotter = new PointF(MotList[0, 1], MotList[1, 1]);

            firstMot = MotList[0, 0];
            stiftMot = 4;

            plotVektor = new PlotZeichen();

        }

        /// <summary>
        /// Plotter-only constructor: the screen fields stay unset, so every screen step and Dispose
        /// checks modeBlatt first.
        /// </summary>
        public FishPlot(int[,] MotList)
            : base(MotList)
        {
            zNull = new PointF(2, 2);
            modeBlatt = false;
            modePlotter = true;
            fakPlotter = new PointF(1, 1);

            lenPlotter = new PointF(MotList[0, 1], MotList[1, 1]);
            firstMot = MotList[0, 0];
            stiftMot = 4;

            plotVektor = new PlotZeichen();
        }

        public void Dispose()
        // Gibt Graphics und Pen des Blattes frei
        {
            // canvas and stift exist only when the PictureBox constructor ran.
            if (modeBlatt)
            {
                canvas.Dispose();
                stift.Dispose();
            }
        }

        // ++++ Plotter-Mode ++++++++++++++++++++++++++++++++++++++++++++++++++

        public int StiftMotor
        {
            get { return stiftMot; }
            set { stiftMot = value; }
        }

        private void StiftAb()
            // Ausschalten -- beim Malen
        {
            // The motor stays on with code 1 for the whole stroke; Pause(12) follows before the
            // move is issued.
            SetMotor(stiftMot, 1);
            Pause(12);
        }

        private void StiftAuf()
            // Einschalten -- und wieder ausschalten -- beim Fahren
        {
            // Unlike StiftAb, code 2 is followed by 0, so the pen motor is stopped again before
            // travel.
            SetMotor(stiftMot, 2);
            Pause(12);
            SetMotor(stiftMot, 0);
            Pause(12);
        }

        // ++++ Elementare Grafik-Befehle ++++++++++++++++++++++++++++++++++++++

        public void DriveHome()
        // Stift bleibt hoch
        {
            // The screen cursor is reset to the origin pixel, while the plotter carriage is sent
            // to PlotHome.
            if (modeBlatt)
            {
                bActPos.X = zNull.X * fakBlatt.X;
                bActPos.Y = picBlatt.Height - zNull.Y * fakBlatt.Y;
            }
            if (modePlotter)
            {
                StiftAuf();
                PlotHome(firstMot);
            }

        }

        public void DriveOrigin()
        // Fährt zum 0-Punkt. Stift bleibt hoch.
        {
            if (modeBlatt)
            {
                bActPos.X = zNull.X * fakBlatt.X;
                bActPos.Y = picBlatt.Height - zNull.Y * fakBlatt.Y;
            }
            if (modePlotter)
            {
                StiftAuf();
                // The origin in steps is zNull times fakPlotter, truncated: zNull (2,2) at scale 1
                // gives step (2,2).
                PlotTo(firstMot, (int)(zNull.X * fakPlotter.X),
                    (int)(zNull.Y * fakPlotter.Y));
            }
        }

        public void SetOrigin(PointF NewPos)
        // Vektor-Parameter
        {
            // Offsets add up: zNull (2,2) shifted by (3,1) becomes (5,3). Only the screen position
            // is reset to the new origin; the plotter is not moved.
            zNull.X += NewPos.X;
            zNull.Y += NewPos.Y;
            if (modeBlatt)
            {
                bActPos = new PointF(zNull.X * fakBlatt.X, picBlatt.Height - zNull.Y * fakBlatt.Y);
            }
        }

        public void SetScale(PointF min, PointF max)
        // Vektor-Parameter. Entspricht ftPlot.Axis oder ftPlot.MarkScale
        {
            // An empty or reversed range returns with scale and origin unchanged, which also keeps
            // the divisions below off zero.
            if (min.X >= max.X || min.Y >= max.Y) return;
            // zNull = -min puts user min at pixel 0 and step 0: min.X = -10, max.X = 10 on a
            // 400-pixel box gives zNull.X = 10 and 20 pixels per unit, so x = 0 lands on pixel
            // 200.
            zNull = new PointF(-min.X, -min.Y);
            if (modeBlatt)
            {
                fakBlatt = new PointF(picBlatt.Width / (max.X - min.X),
                    picBlatt.Height / (max.Y - min.Y));
                bActPos = new PointF(zNull.X * fakBlatt.X,
                    picBlatt.Height - zNull.Y * fakBlatt.Y);
            }
            if (modePlotter)
            {
                // The same range spread over the plotter: lenPlotter.X = 1000 over a width of 20
                // gives 50 steps per unit.
                fakPlotter = new PointF(lenPlotter.X / (max.X - min.X), lenPlotter.Y / (max.Y - min.Y));
            }
        }

        public void DrawLine(float X, float Y)
            // Vektor-Alternative für PointF
        {
            DrawLine(new PointF(X, Y));
        }

        public void DrawLine(PointF NewPos)
        // Stift bleibt unten
        {
            PointF aus;

            if (modeBlatt)
            {
                // Absolute point: add the origin, scale, then flip Y against the box height.
                aus = new PointF((zNull.X + NewPos.X) * fakBlatt.X,
                  picBlatt.Height - (zNull.Y + NewPos.Y) * fakBlatt.Y);
                canvas.DrawLine(stift, bActPos, aus);
                bActPos = aus;
            }

            if (modePlotter)
            {
                StiftAb();
                // The plotter target uses the same shift and scale, truncated toward zero to whole
                // steps.
                PlotTo(firstMot, (int)((zNull.X + NewPos.X) * fakPlotter.X),
                    (int)((zNull.Y + NewPos.Y) * fakPlotter.Y));
            }
        }

        public void DrawLineDelta(float X, float Y)
            // Alternative für PointF
        {
            DrawLineDelta(new PointF(X, Y));
        }

        public void DrawLineDelta(PointF DeltaPos)
        // Zeichne eine Linie in den Grafikbereich (delta-Koordinaten  = relativ)
        {
            PointF aus;
            if (modeBlatt)
            {
                // Only the delta is scaled; Y is subtracted because screen Y grows downward.
                aus = new PointF(bActPos.X + DeltaPos.X * fakBlatt.X,
                    bActPos.Y - DeltaPos.Y * fakBlatt.Y);
                canvas.DrawLine(stift, bActPos, aus);
                bActPos = aus;
            }

            if (modePlotter)
            {
                StiftAb();
                // Each delta is truncated on its own, with no fraction carried to the next call:
                // 0.3 units at 5 steps per unit moves 1 step, not 1.5.
                PlotDelta(firstMot, (int)(DeltaPos.X * fakPlotter.X), (int)(DeltaPos.Y * fakPlotter.Y));
            }

        }

        public void DrawLines(PointF[] punktListe)
            // ++ Stift runter., punktListe = Koordinatenliste
        {
            int i;
            // The first point is reached with the pen up and the rest are drawn; an empty array
            // throws IndexOutOfRangeException here.
            PositionTo(punktListe[0]);
            for (i = 1; i < punktListe.Length; i++) DrawLine(punktListe[i]);
        }

        public void DrawLinesDelta(PointF[] punktListe)
        // ++ Stift runter., punktListe = Koordinatenliste
        {
            int i;
            // The first element is an offset from the current position; each later one is relative
            // to the point before it.
            PositionDelta(punktListe[0]);
            for (i = 1; i < punktListe.Length; i++) DrawLineDelta(punktListe[i]);
        }

        public void PositionTo(float X, float Y)
        // Stift bleibt oben
        {
            PositionTo(new PointF(X, Y));
        }

        public void PositionTo(PointF NewPos)
        // Stift bleibt oben
        {
            if (modeBlatt)
            {
                bActPos.X = (zNull.X + NewPos.X) * fakBlatt.X;
                bActPos.Y = picBlatt.Height - (zNull.Y + NewPos.Y) * fakBlatt.Y;
            }

            if (modePlotter)
            {
                StiftAuf();
                PlotTo(firstMot, (int)((zNull.X + NewPos.X) * fakPlotter.X),
                    (int)((zNull.Y + NewPos.Y) * fakPlotter.Y));
            }
        }

        public void PositionDelta(float X, float Y)
        // Alternative für PointF
        {
            PositionDelta(new PointF(X, Y));
        }

        public void PositionDelta(PointF DeltaPos)
        // Stift bleibt oben
        {
            if (modeBlatt)
            {
                // Relative travel moves the screen cursor without drawing.
                bActPos.X += DeltaPos.X * fakBlatt.X;
                bActPos.Y -= DeltaPos.Y * fakBlatt.Y;
            }

            if (modePlotter)
            {
                StiftAuf();
                PlotDelta(firstMot, (int)(DeltaPos.X * fakPlotter.X),
                    (int)(DeltaPos.Y * fakPlotter.Y));
            }
        }

        public void DrawBox(PointF minEcke, PointF maxEcke)
        {
            // Traces up, right, down and back to the start corner, ending where it began.
            PositionTo(minEcke);
            DrawLine(minEcke.X, maxEcke.Y);
            DrawLine(maxEcke.X, maxEcke.Y);
            DrawLine(maxEcke.X, minEcke.Y);
            DrawLine(minEcke.X, minEcke.Y);
        }

        public void DrawBox(PointF minEcke, float width, float height)
        {
            PositionTo(minEcke);
            DrawLine(minEcke.X, minEcke.Y + height);
            DrawLine(minEcke.X + width, minEcke.Y + height);
            DrawLine(minEcke.X + width, minEcke.Y);
            DrawLine(minEcke);
        }

        public void DrawBoxDelta(PointF minEcke, float width, float height)
        {
            // minEcke is an offset from the current position, not an absolute corner.
            PositionDelta(minEcke);
            DrawLineDelta(0, height);
            DrawLineDelta(width, 0);
            DrawLineDelta(0, -height);
            DrawLineDelta(-width, 0);
        }

        public void DrawCircle(PointF Center, float Radius)
        // ++ Stift runter.,
        {
            DrawCircle(Center, new PointF(Radius, Radius), 0, 360);
        }

        public void DrawCircle(PointF Center, PointF Radius, float anfWinkel, float endWinkel)
        // ++ Stift runter.
        {
            // Negative radii are made positive, so the drawing direction comes only from the
            // angles.
            Radius.X = Math.Abs(Radius.X);
            Radius.Y = Math.Abs(Radius.Y);
            float deltaAlpha;
            // Math.Atan(1) is pi/4, so Atan(1) * angle / 45 turns degrees into radians; 0 degrees
            // starts at (Center.X + Radius.X, Center.Y).
            PointF kreisPos = new PointF(
                Center.X + Radius.X * (float)Math.Cos(Math.Atan(1) * anfWinkel / 45),
                Center.Y + Radius.Y * (float)Math.Sin(Math.Atan(1) * anfWinkel / 45));
            PositionTo(kreisPos);

            // The step in degrees shrinks as the radius in plotter steps grows: radii of 10 at 1
            // step per unit give 800 / (10 + 10 + 40) = 13.3 degrees, radii of 100 give 3.3. The
            // plotter scale is used for screen output too.
            deltaAlpha = Math.Sign(endWinkel - anfWinkel) * 800 / 
                (Radius.X * fakPlotter.X + Radius.Y * fakPlotter.Y + 40); // Pixel je Linie zeigen

            // If endWinkel is not above anfWinkel, deltaAlpha is zero or negative and the loop is
            // skipped, leaving only the final segment. The first pass draws a zero-length line at
            // the start point.
            for (float alpha = anfWinkel; alpha <= endWinkel && deltaAlpha > 0; alpha += deltaAlpha)
            // Mathematische Drehrichtung
            {

                kreisPos.X = Center.X + Radius.X * (float)Math.Cos(Math.Atan(1) * alpha / 45);
                kreisPos.Y = Center.Y + Radius.Y * (float)Math.Sin(Math.Atan(1) * alpha / 45);
                DrawLine(kreisPos);

            }

            // The stepped angles rarely hit endWinkel exactly, so the arc ends with a segment to
            // the exact end angle.
            kreisPos.X = Center.X + Radius.X * (float)Math.Cos(Math.Atan(1) * endWinkel / 45);
            kreisPos.Y = Center.Y + Radius.Y * (float)Math.Sin(Math.Atan(1) * endWinkel / 45);
            DrawLine(kreisPos);
        }

        public void DrawText(PointF startPos, string textString)
        {
            DrawText(startPos, textString, 0, 2);
        }

        public void DrawText(PointF startPos, string textString,
            int Richtung, int Groesse)
        // Richtung 0 = normal, Zeichen nach rechts orientiert
        // Richtung 1 = Zeichen nach oben orientiert, CCW
        {
            // The text starts where the pen-up move ends; ZeichenFolge then moves only relative to
            // it.
            PositionTo(startPos);
            ZeichenFolge(textString, Richtung, Groesse);
        }

        public void DrawTextDelta(PointF startPos, string textString,
            int Richtung, int Groesse)
        {
            PositionDelta(startPos);
            ZeichenFolge(textString, Richtung, Groesse);
        }

        public void DrawTextDelta(PointF startPos, string textString)
        {
            PositionDelta(startPos);
            ZeichenFolge(textString, 0, 2);
        }

        private void ZeichenFolge(string zText, int Richtung, int Groesse)
        {
            // Zeichnet zText (ohne Fehlerbehandlung)
            PointF posAlt = new PointF();
            PointF posNeu = new PointF();
            bool pen;
            float delta;

            if (zText.Length == 0) return;
            
            foreach (char zeichen in zText)
            {
                // Each character gets its own cell with reference point (0,3); glyph points are
                // absolute within the cell and turned into relative moves by ZeichenVektor.
                posAlt = new PointF(0, 3);
                // Character code 8 (backspace) gets a pen-up move to (-10, 3) instead of glyph
                // strokes, so that with the advance below it ends one cell back.
                if (zeichen == 8)
                {
                    ZeichenVektor(posAlt, new PointF(-10, 3), false, Richtung, Groesse);
                }
                else
                {
                    foreach (int zVektor in plotVektor[zeichen])
                    {
                        delta = zVektor;
                        // Each int holds two 2-digit moves; a zero remainder ends the int after
                        // one move.
                        for (int j = 0; j < 2; j ++)
                        {
                            if (delta > 0)
                            {
                                // Reads the two leading digits: for 6213, X = 6 and Y = 62 - 60 =
                                // 2, and the rest 13 becomes 1300, so the next pass reads X = 1, Y
                                // = 3 and leaves 0.
                                posNeu.X = (int)(delta/1000);
                                posNeu.Y = (int)(delta / 100) - 10 * posNeu.X;
                                delta = 100 * (delta - 1000 * posNeu.X - 100 * posNeu.Y);
                                pen = false;
                                    // A first digit of 5 to 9 means draw with the pen down to X
                                    // minus 5, so 6213 draws to (1,2) and then travels pen-up to
                                    // (1,3).
                                    if (posNeu.X > 4)
                                    {
                                    posNeu.X -= 5;
                                    pen = true;
                                }
                                ZeichenVektor(posAlt, posNeu, pen, Richtung, Groesse);
                                // PointF is a struct, so posAlt gets a copy of the point just
                                // reached.
                                posAlt = posNeu;
                            }
                        }
                    }
                }
                // Pen-up advance from the last glyph point to (5,3), so the next cell starts 5
                // units right of this one's reference; after a backspace posAlt is still (0,3).
                ZeichenVektor(posAlt, new PointF(5, 3), false, Richtung, Groesse);
            }
        }

        private void ZeichenVektor(PointF posAlt, PointF posNeu, bool pen, 
            int Richtung, int Groesse)
        {
            // Absetzen / Positionieren an Position posNeu (neg. und rel)
            float deltaX = (posNeu.X - posAlt.X) * Groesse;
            // Cell units are multiplied by Groesse, so size 2 makes each character advance 10 user
            // units.
            float deltaY = (posNeu.Y - posAlt.Y) * Groesse;
            float tempD;
            // Direction 1 turns the delta 90 degrees counterclockwise, so (2,0) becomes (0,2); 2
            // turns it 180 degrees; 3 turns it 90 degrees clockwise; any other value leaves it as
            // direction 0.
            switch (Richtung)
            {
                case 0: break;
                case 1:
                    tempD = deltaX;
                    deltaX = -deltaY;
                    deltaY = tempD;
                    break;
                case 2:
                    deltaX = -deltaX;
                    deltaY = -deltaY;
                    break;
                case 3:
                    tempD = deltaX;
                    deltaX = deltaY;
                    deltaY = -tempD;
                    break;
            }
            // Both branches go through the relative primitives, so glyphs reach the screen and the
            // plotter alike.
            if (pen) DrawLineDelta(deltaX, deltaY); else PositionDelta(deltaX, deltaY);
        }

        public void DrawAxis(PointF min, PointF max)
        // Einfache Achsenbeschriftung
        {
            // After SetScale zNull is -min, so zNull.Y + min.Y is 0 and the X axis lies on y = 0:
            // min (-10,-5) and max (10,5) give lines (-10,0)-(10,0) and (0,-5)-(0,5). If SetScale
            // rejects the range, the earlier zNull is used.
            SetScale(min, max);
            PositionTo(min.X, zNull.Y + min.Y);
            DrawLine(max.X, zNull.Y + min.Y);
            PositionTo(zNull.X + min.X, min.Y);
            DrawLine(zNull.X + min.X, max.Y);
        }
    } // class FishPlot
} //ns
