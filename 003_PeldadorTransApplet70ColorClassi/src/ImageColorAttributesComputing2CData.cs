/*
 * Computes integer statistics over arrays of channel values: plain and thresholded sums, counts
 * and averages, a three-way minimum, and three spread measures. The spread measures average
 * distances to 0, to 255 or to the thresholded mean. They reuse the thresholded average and share
 * LengthCutOff, which makes them return 0 when too few values qualify. The class also keeps the
 * ImageColorAttributesComputing passed to its constructor, an HSI instance and a set of
 * five-channel array fields that start as null.
 */
using System;
using Peldador.TransApplet70.ImagePacket70;
using Peldador.TransApplet70.ImagePreProcessing70;
using Peldador.TransApplet70.ReductionFilter70;

namespace Peldador.TransApplet70.ColorClassification70
{
    internal class ImageColorAttributesComputing2CData
    {
        /// <summary>
        /// Minimum-support divisor for the three spread measures: each returns 0 unless more than
        /// array.Length / 40 values qualify. With 400 values at least 11 must qualify. Below 40
        /// values the bound is 0, so one qualifying value is enough, and a zero count still yields
        /// 0 instead of dividing by zero.
        /// </summary>
        int LengthCutOff = 40;
        /// <summary>
        /// Set only by the constructor, which stores the argument without a null check.
        /// </summary>
        protected ImageColorAttributesComputing a;
        public ImageColorAttributesComputing2CData(ImageColorAttributesComputing a1) { a = a1; }
        protected HSI hsi = new HSI();
        internal int getSum(int[] array)
        {
            int i;
            int ret = 0;
            for (i = 0; i < array.Length; i++)
            {
                ret += array[i];
            }
            return ret;
        }
        /// <summary>
        /// Integer average truncated toward zero, so {1, 2} gives 3 / 2 = 1; an empty array yields
        /// 0 instead of dividing by zero.
        /// </summary>
        internal int getAvg(int[] array)
        {
            if (array.Length == 0) return 0;
            return getSum(array) / array.Length;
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
        /// Only values strictly greater than threshold take part. With threshold 0, {0, 4, 8} gives
        /// sum 12, count 2 and average 6. When nothing exceeds the threshold the result is 0.
        /// </summary>
        internal int getAvg(int[] array, int threshold)
        {
            int count = getCount(array, threshold);
            if (count == 0) return 0;
            return getSum(array, threshold) / count;
        }
        protected int min(int a, int b, int c)
        {
            return Math.Min(a, Math.Min(b, c));
        }
        /// <summary>
        /// Averages the qualifying values below 128, which is their mean distance from 0. With
        /// threshold 0, {10, 50, 200} keeps 10 and 50; since 3 / 40 is 0 the count of 2 passes,
        /// giving 60 / 2 = 30.
        /// </summary>
        protected int distance_to_0_2sections(int[] array, int threshold)
        {
            int i;
            int ret = 0;
            int count = 0;
            for (i = 0; i < array.Length; i++)
            {
                if (array[i] > threshold)
                {
                    if (!(array[i] >= 128))
                    {
                        ret += array[i];
                        count++;
                    }
                }
            }
            if (count <= array.Length / LengthCutOff) return 0;
            return ret / count;
        }
        /// <summary>
        /// Mirror of the method above for values strictly above 128, averaging 255 minus each
        /// value: {200, 250} gives (55 + 5) / 2 = 30. A value of exactly 128 is counted by neither
        /// method.
        /// </summary>
        protected int distance_to_256_2sections(int[] array, int threshold)
        {
            int i;
            int ret = 0;
            int count = 0;
            for (i = 0; i < array.Length; i++)
            {
                if (array[i] > threshold)
                {
                    if (!(array[i] <= 128))
                    {
                        ret += 255 - array[i];
                        count++;
                    }
                }
            }
            if (count <= array.Length / LengthCutOff) return 0;
            return ret / count;
        }
        /// <summary>
        /// Mean absolute deviation from the thresholded average, with the same filter and the same
        /// LengthCutOff rule. With threshold 0, {10, 20, 60} has average 30 and deviations 20, 10
        /// and 30, so the result is 60 / 3 = 20.
        /// </summary>
        protected int distance_to_mean(int[] array, int threshold)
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
            if (count <= array.Length / LengthCutOff) return 0;
            return (int)ret / (int)count;
        }
        #region attributes for OneSignature
        /// <summary>
        /// Twenty-five arrays in five groups (Grey, Color, TwoC_RGB, Color_non_2C_RGB, TwoC_Hue),
        /// each group with R, G, B, H and S members, all null until assigned.
        /// </summary>
        protected int[] Grey_R = null;
        protected int[] Grey_G = null;
        protected int[] Grey_B = null;
        protected int[] Grey_H = null;
        protected int[] Grey_S = null;
        protected int[] Color_R = null;
        protected int[] Color_G = null;
        protected int[] Color_B = null;
        protected int[] Color_H = null;
        protected int[] Color_S = null;
        protected int[] TwoC_RGB_R = null;
        protected int[] TwoC_RGB_G = null;
        protected int[] TwoC_RGB_B = null;
        protected int[] TwoC_RGB_H = null;
        protected int[] TwoC_RGB_S = null;
        protected int[] Color_non_2C_RGB_R = null;
        protected int[] Color_non_2C_RGB_G = null;
        protected int[] Color_non_2C_RGB_B = null;
        protected int[] Color_non_2C_RGB_H = null;
        protected int[] Color_non_2C_RGB_S = null;
        protected int[] TwoC_Hue_R = null;
        protected int[] TwoC_Hue_G = null;
        protected int[] TwoC_Hue_B = null;
        protected int[] TwoC_Hue_H = null;
        protected int[] TwoC_Hue_S = null;
        #endregion
    }
}
