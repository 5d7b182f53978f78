using System;
using System.Drawing;

namespace Peldador.TransApplet70.Attributor70
{
    /// <summary>
    /// colour and grey attributes of an image, each selected by its element code.
    /// colour (codes 100-179 through abmBioLayerBioStatistics):
    /// <para /> 0-63. population of the 64 colour blocks (R, G, B in 4 levels each,
    ///          block = R/64*16 + G/64*4 + B/64), in 1/10 percent of the pixels
    /// <para /> 64-66. red, green, blue average
    /// <para /> 67-69. red, green, blue deviation
    /// <para /> 70-72. red, green, blue population (non-grey pixels by their largest component), percent
    /// <para /> 73. grey population (largest - smallest component below GreyRange), percent
    /// <para /> 74. average colour deviation from grey (largest - smallest component)
    /// <para /> 75. number of colour blocks holding at least 1 percent of the pixels
    /// <para /> 76. light population (grey level 192 and up), percent
    /// <para /> 77. dark population (grey level below 64), percent
    /// <para /> 78. population of the largest colour block, percent
    /// <para /> 79. the largest colour block
    /// grey (codes 180-209):
    /// <para /> 80-95. grey level histogram in 16 bins, in 1/10 percent of the pixels
    /// <para /> 96-99. grey average, deviation, minimum, maximum
    /// <para /> 100-108. grey average of the cells of a 3 x 3 grid, row by row
    /// <para /> 109. grey median
    /// second image only (codes 610-640):
    /// <para /> 110-134. grey average of the cells of a 5 x 5 grid, row by row
    /// <para /> 135-137. red, green, blue average of the middle (the centre cell of the 3 x 3 grid)
    /// <para /> 138-140. red, green, blue average of the rest
    /// </summary>
    class abmBioLayerBioColorFilter2
    {
        internal const int NUMBEROFELEMENTS = 141;

        /// <summary>
        /// largest - smallest component below this is grey
        /// </summary>
        internal const int GreyRange = 30;

        AttributorLayer abmbilb;

        Bitmap bImage;

        int[] templateArray = null; // computed when the first code is asked for

        public abmBioLayerBioColorFilter2(AttributorLayer abmbilb1)
        {
            abmbilb = abmbilb1;
        }

        /// <summary>
        /// set the image; its attributes are computed when a signature first asks for one
        /// (most signature filters use no colour code)
        /// </summary>
        /// <param name="b">image</param>
        /// <returns>false if there is no image</returns>
        public bool setImage(Bitmap b)
        {
            bImage = b;
            templateArray = null;
            return bImage != null;
        }

        internal int getTemplateElement(int iCode)
        {
            if (iCode < 0 || iCode >= NUMBEROFELEMENTS) return 0;
            if (templateArray == null)
            {
                templateArray = new int[NUMBEROFELEMENTS];
                int[] pixels = bImage == null ? null : Peldador.TransApplet70.ReductionFilter70.PixelGrabber.getPixelsColor(bImage);
                if (pixels != null && pixels.Length > 0) compute(pixels, bImage.Width, bImage.Height);
            }
            return templateArray[iCode];
        }

        private void compute(int[] pixels, int w, int h)
        {
            int n = pixels.Length;
            int[] block = new int[64];
            int[] greyHist = new int[256];
            long sumR = 0, sumG = 0, sumB = 0, sumR2 = 0, sumG2 = 0, sumB2 = 0, sumGrey = 0, sumGrey2 = 0;
            long sumRange = 0;
            int red = 0, green = 0, blue = 0, grey = 0, light = 0, dark = 0;
            long[] cell3 = new long[9];
            int[] count3 = new int[9];
            long[] cell5 = new long[25];
            int[] count5 = new int[25];
            long midR = 0, midG = 0, midB = 0, restR = 0, restG = 0, restB = 0;
            int midN = 0;

            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    int p = pixels[y * w + x];
                    int r = (p >> 16) & 0xff;
                    int g = (p >> 8) & 0xff;
                    int b = p & 0xff;
                    int gr = (r + g + b) / 3;
                    int max = Math.Max(r, Math.Max(g, b));
                    int min = Math.Min(r, Math.Min(g, b));

                    block[r / 64 * 16 + g / 64 * 4 + b / 64]++;
                    greyHist[gr]++;
                    sumR += r; sumG += g; sumB += b;
                    sumR2 += r * r; sumG2 += g * g; sumB2 += b * b;
                    sumGrey += gr; sumGrey2 += gr * gr;
                    sumRange += max - min;

                    if (max - min < GreyRange) grey++;
                    else if (max == r) red++;
                    else if (max == g) green++;
                    else blue++;

                    if (gr >= 192) light++;
                    if (gr < 64) dark++;

                    int c3 = (y * 3 / h) * 3 + x * 3 / w;
                    cell3[c3] += gr;
                    count3[c3]++;
                    int c5 = (y * 5 / h) * 5 + x * 5 / w;
                    cell5[c5] += gr;
                    count5[c5]++;

                    if (c3 == 4)
                    {
                        midR += r; midG += g; midB += b;
                        midN++;
                    }
                    else
                    {
                        restR += r; restG += g; restB += b;
                    }
                }
            }

            int i;
            int largest = 0;
            int used = 0;
            for (i = 0; i < 64; i++)
            {
                templateArray[i] = (int)((long)block[i] * 1000 / n);
                if (block[i] > block[largest]) largest = i;
                if (block[i] * 100 >= n) used++;
            }

            templateArray[64] = (int)(sumR / n);
            templateArray[65] = (int)(sumG / n);
            templateArray[66] = (int)(sumB / n);
            templateArray[67] = deviation(sumR, sumR2, n);
            templateArray[68] = deviation(sumG, sumG2, n);
            templateArray[69] = deviation(sumB, sumB2, n);
            templateArray[70] = red * 100 / n;
            templateArray[71] = green * 100 / n;
            templateArray[72] = blue * 100 / n;
            templateArray[73] = grey * 100 / n;
            templateArray[74] = (int)(sumRange / n);
            templateArray[75] = used;
            templateArray[76] = light * 100 / n;
            templateArray[77] = dark * 100 / n;
            templateArray[78] = block[largest] * 100 / n;
            templateArray[79] = largest;

            int[] bins = new int[16];
            int minGrey = -1, maxGrey = 0, median = 0, below = 0;
            for (i = 0; i < 256; i++)
            {
                bins[i / 16] += greyHist[i];
                if (greyHist[i] > 0)
                {
                    if (minGrey < 0) minGrey = i;
                    maxGrey = i;
                }
                if (below * 2 < n)
                {
                    median = i;
                    below += greyHist[i];
                }
            }
            for (i = 0; i < 16; i++)
            {
                templateArray[80 + i] = (int)((long)bins[i] * 1000 / n);
            }
            templateArray[96] = (int)(sumGrey / n);
            templateArray[97] = deviation(sumGrey, sumGrey2, n);
            templateArray[98] = minGrey;
            templateArray[99] = maxGrey;
            for (i = 0; i < 9; i++)
            {
                if (count3[i] > 0) templateArray[100 + i] = (int)(cell3[i] / count3[i]);
            }
            templateArray[109] = median;

            for (i = 0; i < 25; i++)
            {
                if (count5[i] > 0) templateArray[110 + i] = (int)(cell5[i] / count5[i]);
            }
            if (midN > 0)
            {
                templateArray[135] = (int)(midR / midN);
                templateArray[136] = (int)(midG / midN);
                templateArray[137] = (int)(midB / midN);
            }
            if (n - midN > 0)
            {
                templateArray[138] = (int)(restR / (n - midN));
                templateArray[139] = (int)(restG / (n - midN));
                templateArray[140] = (int)(restB / (n - midN));
            }
        }

        private int deviation(long sum, long sum2, int n)
        {
            long variance = (sum2 * n - sum * sum) / ((long)n * n);
            if (variance < 0) variance = 0;
            return (int)Math.Sqrt(variance);
        }
    }
}
