using System;
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet70.Attributor70
{
    /// <summary>
    /// transformations of a projection into NumberOfValues values
    /// </summary>
    class abmBioFilterTransformation
    {
        /// <summary>
        /// number of values returned by each transformation
        /// </summary>
        internal const int NumberOfValues = 8;

        MessageWindow msg;

        public abmBioFilterTransformation(MessageWindow msg1)
        {
            msg = msg1;
        }

        /// <summary>
        /// Hadamard (Walsh) transform: the projection is summed into 8 equal bins,
        /// the bins are transformed with the 8 x 8 Hadamard matrix (natural order),
        /// the magnitudes are returned
        /// </summary>
        /// <param name="a">projection</param>
        /// <returns>8 values</returns>
        public int[] getHadamard(int[] a)
        {
            int[] ret = new int[NumberOfValues];
            if (a == null || a.Length == 0) return ret;

            for (int i = 0; i < a.Length; i++)
            {
                ret[i * NumberOfValues / a.Length] += a[i];
            }

            // fast transform, butterflies of width 1, 2, 4
            for (int h = 1; h < NumberOfValues; h = h * 2)
            {
                for (int i = 0; i < NumberOfValues; i += h * 2)
                {
                    for (int j = i; j < i + h; j++)
                    {
                        int x = ret[j];
                        int y = ret[j + h];
                        ret[j] = x + y;
                        ret[j + h] = x - y;
                    }
                }
            }

            for (int i = 0; i < NumberOfValues; i++)
            {
                ret[i] = Math.Abs(ret[i]);
            }
            return ret;
        }

        /// <summary>
        /// affine normalization: the occupied part of the projection (first to last non-zero entry)
        /// is mapped onto 8 equal bins, so the values do not change when the object moves or is
        /// stretched; each value is the bin average in percent of the largest entry
        /// </summary>
        /// <param name="a">projection</param>
        /// <returns>8 values</returns>
        public int[] getAffine(int[] a)
        {
            int[] ret = new int[NumberOfValues];
            if (a == null) return ret;

            int first = -1;
            int last = -1;
            int max = 0;
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] > 0)
                {
                    if (first < 0) first = i;
                    last = i;
                }
                if (a[i] > max) max = a[i];
            }
            if (first < 0) return ret;

            int len = last - first + 1;
            for (int j = 0; j < NumberOfValues; j++)
            {
                int from = first + j * len / NumberOfValues;
                int to = first + (j + 1) * len / NumberOfValues;
                if (to <= from) to = from + 1;

                int sum = 0;
                for (int i = from; i < to; i++)
                {
                    sum += a[i];
                }
                ret[j] = sum * 100 / ((to - from) * max);
            }
            return ret;
        }
    }
}
