/*
 * Classifies RGB colours on a 4 x 4 x 4 grid: each channel is cut into four 64-wide bands, and a
 * colour maps to index R * 16 + G * 4 + B in 0..63. getColor returns that index for one pixel, and
 * getColorSignature64_in_1_10th_percent builds a per-mille histogram over the 64 cells from
 * parallel channel arrays. Each of the 64 isXYZ predicates tests whether a pixel lies within
 * cutOff of one cell's centre, the three digits naming the R, G and B band. The thresholded sum,
 * count, average and mean-deviation helpers work on any int array and share no state with the
 * rest.
 */
using System;
using System.Drawing;

namespace Peldador.TransApplet70.ColorClassification70
{
    public class IsAcolor2
    {
        /// <summary>
        /// Half-width of the window around each band centre used by every isXYZ test. With centres
        /// 64 apart and an inclusive bound of 32, neighbouring windows touch. A channel value of 64
        /// is exactly 32 from both 32 and 96, so it satisfies both the band-0 and the band-1 test
        /// for that channel.
        /// </summary>
        int cutOff = 32;
        public IsAcolor2() { }
        /// <summary>
        /// Integer division by 64 maps 0..63 to 0, 64..127 to 1, 128..191 to 2 and 192..255 to 3.
        /// For (200, 100, 30) that gives R 3, G 1, B 0 and index 48 + 4 + 0 = 52. Inputs are not
        /// clamped here, so a red of 256 gives 4 * 16 = 64, past the last cell.
        /// </summary>
        internal int getColor(int r, int g, int b)
        {
            int largepack = 64;
            int B = b / largepack;
            int G = g / largepack;
            int R = r / largepack;
            return R * 4 * 4 + G * 4 + B;
        }
        /// <summary>
        /// Returns, for each of the 64 cells, the share of pixels falling in it, in tenths of a
        /// percent. Only the first howmuch entries are read, howmuch being the length of the
        /// shortest array, so extra entries in longer arrays are ignored.
        /// </summary>
        internal int[] getColorSignature64_in_1_10th_percent(int[] r, int[] g, int[] b)
        {
            int howmuch = Math.Min(r.Length, Math.Min(g.Length, b.Length));
            int largepack = 64;
            int B = 0;
            int G = 0;
            int R = 0;
            int COL;

            // Sixty-four cells, matching getColor's index range; X holds the raw counts as long
            // before they are scaled into Graph.
            int sanscolor = 64;
            int[] Graph = new int[sanscolor];
            long[] X = new long[sanscolor];
            int i;

            for (i = 0; i < X.Length; i++) X[i] = 0;
            for (i = 0; i < howmuch; i++)
            {
                B = b[i] / largepack; G = g[i] / largepack; R = r[i] / largepack;
                COL = R * 4 * 4 + G * 4 + B;
                // Indices outside 0..63 are clamped to the first or last cell instead of indexing
                // past the array. A red of 300 gives R 4 and COL 64, which is counted in cell 63.
                if (COL < 0) COL = 0;
                if (COL > Graph.Length - 1) COL = Graph.Length - 1;

                X[COL]++;
            }
            // Scales each count to per mille of howmuch with float arithmetic and rounds to the
            // nearest integer, halves going to even. For example, 250 of 1000 pixels gives 250,
            // and 1 of 3 gives 333.33, stored as 333. Each cell is rounded separately, so the 64
            // values need not add up to exactly 1000; three cells of 333 give 999.
            for (i = 0; i < X.Length; i++) X[i] = (long)Math.Round((double)(X[i] * 1000f / howmuch));
            for (i = 0; i < X.Length; i++) Graph[i] = (int)X[i];
            return Graph;
        }
        internal int getSum(int[] array, int threshold)
        {
            int i;
            int ret = 0;
            for (i = 0; i < array.Length; i++)
            {
                if (array[i] > threshold)
                    ret += array[i];
            }
            return ret;
        }
        internal int getCount(int[] array, int threshold)
        {
            int i;
            int ret = 0;
            for (i = 0; i < array.Length; i++)
            {
                if (array[i] > threshold)
                    ret++;
            }
            return ret;
        }
        /// <summary>
        /// Integer quotient of the thresholded sum and count, and 0 when no value is above
        /// threshold. {5, 10, 30} with threshold 5 drops the 5, giving 40 / 2 = 20.
        /// </summary>
        internal int getAvg(int[] array, int threshold)
        {
            int count = getCount(array, threshold);
            if (count == 0) return 0;
            return getSum(array, threshold) / count;
        }
        /// <summary>
        /// Mean absolute deviation of the values above threshold from their thresholded average,
        /// truncated to an integer. There is no minimum-count rule: it returns 0 only when no value
        /// exceeds the threshold. With threshold 0, {0, 10, 30} ignores the 0, averages to 20 and
        /// gives (10 + 10) / 2 = 10.
        /// </summary>
        internal int getAvgDistance_to_mean(int[] array, int threshold)
        {
            int i;
            long ret = 0;
            long count = 0;
            int avg = getAvg(array, threshold);
            for (i = 0; i < array.Length; i++)
            {
                if (array[i] > threshold)
                {
                    ret += Math.Abs(avg - array[i]);
                    count++;
                }
            }
            if (count == 0) return 0;
            return (int)ret / (int)count;
        }

        /// <summary>
        /// Band centres: each is the low edge of a 64-wide band plus 32 (0 + 32, 64 + 32, 128 + 32,
        /// 192 + 32). Digit k in an isXYZ name therefore selects centre Ik, which sits in the band
        /// getColor numbers k.
        /// </summary>
        const int I0 = 32;
        const int I1 = 96;
        const int I2 = 160;
        const int I3 = 224;
        /// <summary>
        /// Each isXYZ builds the reference colour (Ix, Iy, Iz) with Color.FromArgb and accepts the
        /// pixel when every channel is at most cutOff away from it. The blue test is a negated
        /// greater-than, which is the same inclusive bound. is000 accepts each channel in 0..64, so
        /// (0, 64, 10) passes while (0, 65, 10) fails on green.
        /// </summary>
        internal bool is000(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I0, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is001(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I0, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is002(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I0, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is003(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I0, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        /// <summary>
        /// A green centre of 96 gives a green window of 64..128, while red and blue stay in 0..64;
        /// (20, 128, 64) is accepted at the window edges.
        /// </summary>
        internal bool is010(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I1, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is011(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I1, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is012(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I1, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is013(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I1, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is020(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I2, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is021(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I2, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is022(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I2, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is023(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I2, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        /// <summary>
        /// Green must lie in 192..256 while red and blue stay in 0..64; (0, 200, 60) passes with
        /// distances 32, 24 and 28.
        /// </summary>
        internal bool is030(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I3, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is031(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I3, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is032(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I3, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is033(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I0, I3, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is100(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I0, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is101(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I0, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is102(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I0, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is103(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I0, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is110(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I1, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        /// <summary>
        /// All three channels must lie in 64..128, so the grey (100, 100, 100) passes. (64, 64, 64)
        /// also passes, and it passes is000 too because the windows touch.
        /// </summary>
        internal bool is111(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I1, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is112(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I1, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is113(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I1, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is120(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I2, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is121(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I2, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is122(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I2, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        /// <summary>
        /// Red 64..128, green 128..192, blue 192..256. A blue of 255 is 31 from 224 and passes, so
        /// the top window reaches the end of the channel range.
        /// </summary>
        internal bool is123(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I2, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is130(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I3, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is131(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I3, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is132(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I3, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is133(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I1, I3, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is200(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I0, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is201(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I0, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is202(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I0, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is203(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I0, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is210(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I1, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is211(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I1, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is212(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I1, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is213(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I1, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is220(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I2, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is221(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I2, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        /// <summary>
        /// (160, 160, 160) passes at zero distance. (127, 160, 160) fails because its red is 33
        /// from 160, yet it passes is122, since 127 is 31 from 96.
        /// </summary>
        internal bool is222(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I2, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is223(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I2, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is230(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I3, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is231(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I3, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is232(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I3, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is233(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I2, I3, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        /// <summary>
        /// Red must lie in 192..256 and green and blue in 0..64; (255, 0, 0) passes with distances
        /// 31, 32 and 32.
        /// </summary>
        internal bool is300(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I0, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is301(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I0, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is302(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I0, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is303(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I0, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is310(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I1, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is311(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I1, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is312(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I1, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is313(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I1, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        /// <summary>
        /// (224, 128, 32) passes here. Its green of 128 is also within 32 of 96, so it passes is310
        /// as well, while getColor puts it in a single cell: 3 * 16 + 2 * 4 + 0 = 56.
        /// </summary>
        internal bool is320(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I2, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is321(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I2, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is322(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I2, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is323(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I2, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is330(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I3, I0);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is331(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I3, I1);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        internal bool is332(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I3, I2);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
        /// <summary>
        /// Last of the 64 predicates: every channel must lie in 192..256, so (255, 255, 255) and
        /// (192, 192, 192) pass. (192, 192, 192) also passes is222, because 192 is 32 from 160.
        /// </summary>
        internal bool is333(Int32 r, Int32 g, Int32 b)
        {
            Color c = Color.FromArgb(I3, I3, I3);
            return Math.Abs(r - c.R) <= cutOff && Math.Abs(g - c.G) <= cutOff && !(Math.Abs(b - c.B) > cutOff);
        }
    }
}
