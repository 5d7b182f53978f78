/*
 * Holds the state shared across the translation layer: the input bitmap, the reduced output array
 * with its X and Y arrays, sum and average, the reduction, cut, size and look-at settings,
 * original and reduced dimensions, and a square neural-net size.
 */
using System.Drawing;

namespace Peldador.TransApplet70.ReductionFilter70
{
    class abmTranslationLayerData
    {
        public Bitmap inputImage;
        public int[] outputArray;
        public int[] outputArrayX;
        public int[] outputArrayY;

        public int sum;
        internal int avg;
        
        //for individual use
        public int iB_reduction;

        //for General use
        public int iB_reductionCount;
        public int currentSize;
        public int iB_borderCut;
        public int iB_lookAtX;
        public int iB_lookAtY;
        public int iB_lookAtXLength;
        public int iB_lookAtYLength;

        public int neuralH = 100;
        public int neuralW = 100;

        //default to true, set to false if no image
        public bool iB_reductionStatus = true;
        public int globalReductionFactor = 1;

        //orginal image w, h
        public int w;
        public int h;

        //new image w, h
        public int new_w;
        public int new_h;

        public abmTranslationLayerData() { }

        public int getNeuralNetWAndH()
        {
            return neuralW;
        }

        /// <summary>
        /// Only 50, 60, 70, 80 or 90 are kept, and each sets both height and width; any other
        /// value, such as 75 or 0, resets both to 100. getNeuralNetWAndH returns just the width,
        /// which this setter keeps equal to the height.
        /// </summary>
        public void setNeuralNetWAndH(int i)
        {
            if (i == 90)
                neuralH = neuralW = i;
            else if (i == 80)
                neuralH = neuralW = i;
            else if (i == 70)
                neuralH = neuralW = i;
            else if (i == 60)
                neuralH = neuralW = i;
            else if (i == 50)
                neuralH = neuralW = i;
            else
                neuralH = neuralW = 100;
        }

        internal int getW()
        {
            return w;
        }

        internal int getH()
        {
            return h;
        }
    }
}
