/*
 * Finds content bounds in two projection arrays. From each end it accumulates values until their
 * share of sum reaches autoSeg_scale percent, then returns the index one step outside that point.
 * autoSegment runs this for the start and the end of the X and Y arrays and stores the four
 * indices for the getters.
 */
using System.Windows.Forms;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
    class abmNeuralLayerAutoSeg
    {
        // default = 7; // 5%, 7%
        int autoSeg_scale = 7;

        int autoSeg_x1 = 0;
        int autoSeg_x2 = 0;
        int autoSeg_y1 = 0;
        int autoSeg_y2 = 0;

        bool canPrint = false;

        public abmNeuralLayerAutoSeg()
        {
        }

        internal void setScale(int i)
        {
            autoSeg_scale = i;
        }

        internal int getX1()
        {
            return autoSeg_x1;
        }
        internal int getX2()
        {
            return autoSeg_x2;
        }
        internal int getY1()
        {
            return autoSeg_y1;
        }
        internal int getY2()
        {
            return autoSeg_y2;
        }

        internal void autoSegment(int[] sx, int[] sy,
            int new_w, int new_h, int sum)
        {


            // A zero sum would make the percentage undefined, so the bounds are set to 0 and 100
            // instead of indices.
            if (sum == 0)
            {
                autoSeg_x1 = 0;
                autoSeg_x2 = 100;
                autoSeg_y1 = 0;
                autoSeg_y2 = 100;
                return;
            }

            int autoSeg_n1 = autoSeg_scale;
            int autoSeg_n2 = autoSeg_scale;

            int x1 = autoSeg_1_n1(sx, new_w, sum, autoSeg_n1);
            int x2 = autoSeg_2_n2(sx, new_w, sum, autoSeg_n2);
            int y1 = autoSeg_1_n1(sy, new_h, sum, autoSeg_n1);
            int y2 = autoSeg_2_n2(sy, new_h, sum, autoSeg_n2);

            autoSeg_x1 = x1;
            autoSeg_x2 = x2;
            autoSeg_y1 = y1;
            autoSeg_y2 = y2;
        }

        private int autoSeg_1_n1(int[] sy, int N, int sum, int n1)
        {
            int i, Y;
            int accu = 0;
            int pt = 0;
            bool more = true;

            for (i = 0; i < N && more != false; i++)
            {
                Y = sy[i];
                accu += Y;
                pt = (accu * 100) / sum;

                if (pt >= n1)
                {
                    more = false;
                }
            }

            // Example: sy = [0, 0, 5, 10, ...], sum 100, n1 2. The threshold is reached at i=2,
            // the loop leaves i at 3, and subtracting 2 returns 1. If the threshold is never
            // reached, the result is N-1.
            if (pt >= n1) { i -= 2; }
            else { i -= 1; }
            if (i < 0) { i = 0; }

            return i;
        }

        private int autoSeg_2_n2(int[] sy, int N, int sum, int n2)
        {
            int i, Y;
            int accu = 0;
            int pt = 0;

            bool more = true;

            for (i = N - 1; i >= 0 && more != false; i--)
            {
                Y = sy[i];
                accu += Y;
                pt = (accu * 100) / sum;

                if (pt >= n2)
                {
                    more = false;
                }
            }

            // Mirror of the above from the end: with N=10, sy[9]=0, sy[8]=5 and sum 100, the
            // threshold is hit at 8 and 9 is returned. If it is never reached, the result is 0.
            if (pt >= n2) { i += 2; }
            else { i += 1; }
            if (i > N - 1) { i = N - 1; }

            return i;
        }
    }
}
