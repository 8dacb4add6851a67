/*
 * Draws reference axes and sensor traces inside one rectangle fixed at construction. Each paint
 * method reads that rectangle for its bounds, creates its own pens and disposes them before
 * returning.
 */
using System.Drawing;

namespace RobowiiL
{
    enum rectType {
        rectX,
        rectY,
        rectZ
    }


    class GraphRect
    {
        Rectangle gf;

        public GraphRect(Rectangle gf)
        {
            this.gf = gf;
        }

        public Rectangle GetRect()
        {
            return this.gf;
        }

        public void Paint(Graphics graphics)
        {
            Pen axesPen = new Pen(Color.Blue);
            graphics.DrawLine(axesPen, gf.Left, gf.Top + gf.Height / 2, gf.Right, gf.Top + gf.Height / 2);
            axesPen.Dispose();
        }

        public void PaintXYZ(Graphics graphics)
        {
            Pen axesPen = new Pen(Color.Blue);
            graphics.DrawLine(axesPen, gf.Left, gf.Top + gf.Height / 2, gf.Right, gf.Top + gf.Height / 2);
            graphics.DrawLine(axesPen, gf.Left + gf.Width / 2, gf.Top, gf.Left + gf.Width / 2, gf.Bottom);
            // Diagonal from bottom-left to top-right, the line along which PaintGestureXYZ moves a
            // point as X grows.
            graphics.DrawLine(axesPen, gf.Left, gf.Bottom, gf.Right, gf.Top);
            axesPen.Dispose();
        }
        public void PaintGesture(Graphics graphics, double[] coordI, double[] coordF)
        {
            float lineResult = 2f;
            Pen diffPen = new Pen(Color.Purple,lineResult);
            Pen testingPen = new Pen(Color.Green, lineResult);

            // Point i sits at x = Left + i*Width/Model.MAX and y = centre + value*Height/10, so
            // with Height 200 a value of 1.5 lands 30 pixels below the centre line; both arrays
            // need at least Model.MAX entries.
            for (int i = 1; i < Model.MAX; i++)
            {
                graphics.DrawLine(diffPen, gf.Left + (i - 1) * gf.Width / Model.MAX, (float)(gf.Top + gf.Height / 2 + coordI[i - 1] * gf.Height / 10),
                        gf.Left + i * gf.Width / Model.MAX, (float)(gf.Top + gf.Height / 2 + coordI[i] * gf.Height / 10));
                graphics.DrawLine(testingPen, gf.Left + (i - 1) * gf.Width / Model.MAX, (float)(gf.Top + gf.Height / 2 + coordF[i - 1] * gf.Height / 10),
                        gf.Left + i * gf.Width / Model.MAX, (float)(gf.Top + gf.Height / 2 + coordF[i] * gf.Height / 10));
            }
            diffPen.Dispose();
            testingPen.Dispose();
        }
        public void PaintGestureXYZ(Graphics graphics, double[] coordX, double[] coordY, double[] coordZ)
        {
            Pen diffPen = new Pen(Color.Purple);

            // Projects each (X, Y, Z) sample at 10 pixels per unit: Y moves right, Z moves up, and
            // X subtracts 0.707 from both, so X = 1 alone shifts the point about 7 pixels left and
            // 7 down. Consecutive projected points are joined from sample 0 to Model.MAX - 1.
            double il = gf.Left + gf.Width / 2 + (coordY[0]-coordX[0] * 0.707) * 10;
            double ir;
            double itop = gf.Top + gf.Height / 2 - (coordZ[0]-coordX[0]*0.707) * 10;
            double ibottom;

            for (int i = 1; i < Model.MAX; i++)
            {


                ir = gf.Left + gf.Width / 2 + (coordY[i]-coordX[i] * 0.707) * 10;
                ibottom = gf.Top + gf.Height / 2  - (coordZ[i]-coordX[i] * 0.707) * 10;
                graphics.DrawLine(diffPen, (float)il, (float)itop, (float)ir, (float)ibottom);
                il = ir;
                itop = ibottom;

            }
            diffPen.Dispose();
        }
    }
}
