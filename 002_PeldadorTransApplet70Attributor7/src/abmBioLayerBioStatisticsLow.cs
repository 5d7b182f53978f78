using System;

namespace Peldador.TransApplet70.Attributor70
{
    /// <summary>
    /// low level statistics over the normalized image:
    /// the X projection (set pixels per column, new_w entries) and
    /// the Y projection (set pixels per row, new_h entries).
    ///
    /// common parameters:
    /// a - the projection, n - the number of entries used,
    /// k - the cut in percent of the largest entry: only entries above the cut are counted (set entries),
    /// m - the margin in percent of n left out at both ends.
    /// positions are returned in percent of the range they are measured in.
    /// </summary>
    class abmBioLayerBioStatisticsLow
    {
        AttributorLayer abmbilbLow;

        public abmBioLayerBioStatisticsLow(AttributorLayer abmbilb1)
        {
            abmbilbLow = abmbilb1;
        }

        /// <summary>
        /// number of entries that can be used
        /// </summary>
        private int getN(int[] a, int n)
        {
            if (a == null) return 0;
            if (n > a.Length) n = a.Length;
            if (n < 0) n = 0;
            return n;
        }

        /// <summary>
        /// the cut level: k percent of the largest entry in [from, to)
        /// </summary>
        private int getCut(int[] a, int from, int to, int k)
        {
            int max = 0;
            for (int i = from; i < to; i++)
            {
                if (a[i] > max) max = a[i];
            }
            return max * k / 100;
        }

        /// <summary>
        /// average of the set entries
        /// </summary>
        internal int avg(int[] a, int n, int k)
        {
            return avg(a, n, k, 0);
        }

        internal int avg(int[] a, int n, int k, int m)
        {
            n = getN(a, n);
            int from = n * m / 100;
            int to = n - from;
            int cut = getCut(a, from, to, k);
            int sum = 0;
            int count = 0;
            for (int i = from; i < to; i++)
            {
                if (a[i] > cut)
                {
                    sum += a[i];
                    count++;
                }
            }
            if (count == 0) return 0;
            return sum / count;
        }

        /// <summary>
        /// standard deviation of the set entries
        /// </summary>
        internal int stddev(int[] a, int n, int k)
        {
            return stddev(a, n, k, 0);
        }

        internal int stddev(int[] a, int n, int k, int m)
        {
            n = getN(a, n);
            int from = n * m / 100;
            int to = n - from;
            int cut = getCut(a, from, to, k);
            long sum = 0;
            long sum2 = 0;
            int count = 0;
            for (int i = from; i < to; i++)
            {
                if (a[i] > cut)
                {
                    sum += a[i];
                    sum2 += (long)a[i] * a[i];
                    count++;
                }
            }
            if (count == 0) return 0;
            long variance = (sum2 * count - sum * sum) / ((long)count * count);
            return (int)Math.Sqrt(variance);
        }

        /// <summary>
        /// number of islands: runs of consecutive set entries
        /// </summary>
        internal int fluidigmCount_ilands(int[] a, int n, int k)
        {
            return fluidigmCount_ilands(a, n, k, 0);
        }

        internal int fluidigmCount_ilands(int[] a, int n, int k, int m)
        {
            n = getN(a, n);
            int from = n * m / 100;
            int to = n - from;
            int cut = getCut(a, from, to, k);
            int count = 0;
            bool inIland = false;
            for (int i = from; i < to; i++)
            {
                if (a[i] > cut)
                {
                    if (!inIland) count++;
                    inIland = true;
                }
                else
                {
                    inIland = false;
                }
            }
            return count;
        }

        /// <summary>
        /// occupation: the set entries in percent of the entries looked at
        /// </summary>
        internal int occupation(int[] a, int n, int k)
        {
            return occupation(a, n, k, 0);
        }

        internal int occupation(int[] a, int n, int k, int m)
        {
            n = getN(a, n);
            int from = n * m / 100;
            int to = n - from;
            if (to <= from) return 0;
            int cut = getCut(a, from, to, k);
            int count = 0;
            for (int i = from; i < to; i++)
            {
                if (a[i] > cut) count++;
            }
            return count * 100 / (to - from);
        }

        /// <summary>
        /// centre of gravity of the set entries, in percent of n
        /// </summary>
        internal int getCenter_gravity(int[] a, int n, int k)
        {
            return getCenter_gravity(a, n, k, 0, 100);
        }

        /// <summary>
        /// centre of gravity of the set entries between fromP and toP percent of n,
        /// in percent of that sub-range
        /// </summary>
        internal int getCenter_gravity(int[] a, int n, int k, int fromP, int toP)
        {
            n = getN(a, n);
            int from = n * fromP / 100;
            int to = n * toP / 100;
            if (to <= from) return 0;
            int cut = getCut(a, from, to, k);
            long sum = 0;
            long moment = 0;
            for (int i = from; i < to; i++)
            {
                if (a[i] > cut)
                {
                    sum += a[i];
                    moment += (long)(i - from) * a[i];
                }
            }
            if (sum == 0) return 0;
            return (int)(moment * 100 / (sum * (to - from)));
        }

        /// <summary>
        /// centre of gravity of region iReg (of nReg equal regions), weighted by the share
        /// of the set mass the region holds: (centre in percent of the region) * (share in percent) / 100
        /// </summary>
        internal int getCenter_gravity_weightRegion(int[] a, int n, int k, int nReg, int iReg)
        {
            n = getN(a, n);
            if (nReg <= 0) return 0;
            int cut = getCut(a, 0, n, k);
            long total = 0;
            for (int i = 0; i < n; i++)
            {
                if (a[i] > cut) total += a[i];
            }
            if (total == 0) return 0;

            int from = n * iReg / nReg;
            int to = n * (iReg + 1) / nReg;
            if (to <= from) return 0;
            long sum = 0;
            long moment = 0;
            for (int i = from; i < to; i++)
            {
                if (a[i] > cut)
                {
                    sum += a[i];
                    moment += (long)(i - from) * a[i];
                }
            }
            if (sum == 0) return 0;
            long center = moment * 100 / (sum * (to - from));
            long share = sum * 100 / total;
            return (int)(center * share / 100);
        }

        /// <summary>
        /// the largest sum of w consecutive entries, in percent of the sum of all entries
        /// </summary>
        internal int sMax(int[] a, int n, int w)
        {
            n = getN(a, n);
            long total = 0;
            for (int i = 0; i < n; i++)
            {
                total += a[i];
            }
            if (total == 0 || w <= 0) return 0;
            long max = 0;
            long window = 0;
            for (int i = 0; i < n; i++)
            {
                window += a[i];
                if (i >= w) window -= a[i - w];
                if (window > max) max = window;
            }
            return (int)(max * 100 / total);
        }

        /// <summary>
        /// the longest segment of set entries, in percent of the entries looked at;
        /// gaps of fewer than gap unset entries do not break a segment
        /// </summary>
        internal int sMaxCut(int[] a, int n, int gap, int k)
        {
            return sMaxCut(a, n, gap, k, 0);
        }

        internal int sMaxCut(int[] a, int n, int gap, int k, int m)
        {
            n = getN(a, n);
            int from = n * m / 100;
            int to = n - from;
            if (to <= from) return 0;
            int cut = getCut(a, from, to, k);
            int max = 0;
            int start = -1;
            int last = -1;
            for (int i = from; i < to; i++)
            {
                if (a[i] > cut)
                {
                    if (start < 0 || i - last - 1 >= gap) start = i;
                    last = i;
                    if (last - start + 1 > max) max = last - start + 1;
                }
            }
            return max * 100 / (to - from);
        }

        /// <summary>
        /// number of set pixels of the normalized image whose 5x5 neighbourhood
        /// holds at most iMiss unset pixels (the pixels away from the border)
        /// </summary>
        internal int FD5(int iMiss)
        {
            return getFilled(2, iMiss);
        }

        /// <summary>
        /// as FD5 with a 7x7 neighbourhood
        /// </summary>
        internal int FD7(int iMiss)
        {
            return getFilled(3, iMiss);
        }

        private int getFilled(int r, int iMiss)
        {
            int[] array = abmbilbLow.inputArray;
            int w = abmbilbLow.new_w;
            int h = abmbilbLow.new_h;
            if (array == null || w * h > array.Length) return 0;

            int count = 0;
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    if (array[y * w + x] <= 48) continue;
                    int miss = 0;
                    for (int dy = -r; dy <= r && miss <= iMiss; dy++)
                    {
                        for (int dx = -r; dx <= r && miss <= iMiss; dx++)
                        {
                            int x1 = x + dx;
                            int y1 = y + dy;
                            if (x1 < 0 || y1 < 0 || x1 >= w || y1 >= h || array[y1 * w + x1] <= 48) miss++;
                        }
                    }
                    if (miss <= iMiss) count++;
                }
            }
            return count;
        }

        /// <summary>
        /// the set mass in the band fromP..toP percent of n, relative to the mass in the
        /// middle span percent of n, in percent, times weight / 10
        /// </summary>
        internal int getRegionSum(int[] a, int n, int weight, int span, int fromP, int toP)
        {
            n = getN(a, n);
            int spanFrom = n * (100 - span) / 200;
            int spanTo = n - spanFrom;
            long total = 0;
            for (int i = spanFrom; i < spanTo; i++)
            {
                total += a[i];
            }
            if (total == 0) return 0;

            int from = n * fromP / 100;
            int to = n * toP / 100;
            long sum = 0;
            for (int i = from; i < to; i++)
            {
                sum += a[i];
            }
            return (int)(sum * 100 / total * weight / 10);
        }
    }
}
