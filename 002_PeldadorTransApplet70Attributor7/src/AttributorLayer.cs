namespace Peldador.TransApplet70.Attributor70
{
    /// <summary>
    /// the data the attributes are computed from: the normalized image and its projections
    /// (filled from the image packet by Attributor.initialization)
    /// </summary>
    class AttributorLayer
    {
        /// <summary>
        /// number of counting codes (300 - 324)
        /// </summary>
        internal const int NumberOfCountingCodes = 25;

        internal Attributor a;

        /// <summary>
        /// normalized image, new_w * new_h, a pixel is set when greater than 48
        /// </summary>
        internal int[] inputArray;

        /// <summary>
        /// set pixels per column
        /// </summary>
        internal int[] inputArrayX;

        /// <summary>
        /// set pixels per row
        /// </summary>
        internal int[] inputArrayY;

        internal int new_w;
        internal int new_h;

        /// <summary>
        /// number of set pixels
        /// </summary>
        internal int sum;

        /// <summary>
        /// counting codes: 0 count, 1 max area, 2 min area, 3 average area, 4 total area,
        /// 5-14 areas of the 10 largest objects, 15-24 their perimeters
        /// </summary>
        internal int[] countingTemplateArray = new int[NumberOfCountingCodes];

        public AttributorLayer(Attributor a1)
        {
            a = a1;
        }

        public int getSum()
        {
            return sum;
        }
    }
}
