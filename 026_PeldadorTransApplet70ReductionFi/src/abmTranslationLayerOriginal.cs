/*
 * Adds clamped setters to the shared state for the reduction, segment cut, image size, border cut
 * and look-at window, and runs the pixel pipeline. getArray asks the abmTranslationLayerArray
 * built in the constructor for pixels. It hands them, with new_w and new_h, to a fresh
 * abmTranslationLayerArray2 and caches that object's X and Y arrays, sum and average in the
 * inherited fields. getArrayX, getArrayY, getSum and getAvg only return what the latest getArray
 * call stored. Status text is written into the owning ReductionFilter70's message.
 */
using System;
using System.Drawing;

namespace Peldador.TransApplet70.ReductionFilter70
{
    class abmTranslationLayerOriginal : abmTranslationLayerData
    {
        public ReductionFilter70 a;

        abmTranslationLayerArray abmtrla;
        abmTranslationLayerArray2 abmtrla2;

        /// <summary>
        /// No initializer, so this starts at 0, which indexes the first of the six names below.
        /// </summary>
        internal int ReductionFilterDefaultIndex; // = 0;
        internal String[] ReductionFilterNames =
        {
            "Reduction Filter: Int, Avg",
            "Reduction Filter: Int, Max",
            "Reduction Filter: Int, Min", 
            "Reduction Filter: Real, Avg",
            "Reduction Filter: Real, Max",
            "Reduction Filter: Real, Min"
        };

        public abmTranslationLayerOriginal(ReductionFilter70 a1)
        {
            a = a1;

            // Reads a.message here, so a1 must not be null. Later reassignments of a.message by
            // appendText or setText do not change the string already passed in.
            abmtrla = new abmTranslationLayerArray(this, a.message);
        }


        public int getReduction()
        {
            return iB_reduction;
        }

        public void setReduction(int i)
        {
            iB_reduction = i;
        }

        //if no image, then status is false
        public bool getReductionStatus()
        {
            return iB_reductionStatus;
        }

        public void setReductionStatus(bool b)
        {
            iB_reductionStatus = b;
        }


        public int getSegmentCut()
        {
            return iB_reductionCount;
        }

        /// <summary>
        /// Clamps to 0..12; for example 15 stores 12 and -3 stores 0.
        /// </summary>
        public void setSegmentCut(int i)
        {
            if (i < 0)
                iB_reductionCount = 0;
            else if (i > 12)
                iB_reductionCount = 12;
            else
                iB_reductionCount = i;
        }



        public int getImageSize()
        {
            return currentSize;
        }

        /// <summary>
        /// Clamps to 0..10, the same way setBorderCut does.
        /// </summary>
        public void setImageSize(int i)
        {
            if (i < 0)
                currentSize = 0;
            else if (i > 10) //not use i = 10  & i = 9 when image is small
                currentSize = 10;
            else
                currentSize = i;
        }


        public int getBorderCut()
        {
            return iB_borderCut;
        }

        public void setBorderCut(int i)
        {
            if (i < 0)
                iB_borderCut = 0;
            else if (i > 10)
                iB_borderCut = 10;
            else
                iB_borderCut = i;
        }

        //finalize lookAt Series
        public void setLookAtX(int x)
        {
            // Keeps the start in 0..98 and the length at least 1. The start plus the length may
            // not pass 99, so the length is shortened to fit. Example: with length 30,
            // setLookAtX(80) stores start 80 and length 19.
            int x1 = x;
            int x2 = iB_lookAtXLength;

            if (doNotBother(x1, x2)) return;

            if (x1 < 0) x1 = 0;
            if (x1 > 98) x1 = 98;
            if (x2 < 1) x2 = 1;
            if (x1 + x2 > 99) x2 = 99 - x1;
           
            iB_lookAtX = x1;
            iB_lookAtXLength = x2;
        }

        public int getLookAtX()
        {
            return iB_lookAtX;
        }


        /// <summary>
        /// Same clamping as setLookAtX, applied to the Y start and length.
        /// </summary>
        public void setLookAtY(int y)
        {
            int x1 = y;
            int x2 = iB_lookAtYLength;

            if (doNotBother(x1, x2)) return;

            if (x1 < 0) x1 = 0;
            if (x1 > 98) x1 = 98;
            if (x2 < 1) x2 = 1;
            if (x1 + x2 > 99) x2 = 99 - x1;
           
            iB_lookAtY = x1;
            iB_lookAtYLength = x2;
        }

        public int getLookAtY()
        {
            return iB_lookAtY;
        }


        /// <summary>
        /// Unlike setLookAtX, an overlong window moves the start back instead of shortening the
        /// length. Example: with start 80, setLookAtXLength(30) stores start 69 and length 30; 150
        /// becomes length 99 and start 0.
        /// </summary>
        public void setLookAtXLength(int x)
        {
            int x1 = iB_lookAtX;
            int x2 = x;

            if (doNotBother(x1, x2)) return;

            if (x1 < 0) x1 = 0;
            if (x1 > 98) x1 = 98;
            if (x2 < 1) x2 = 1;
            if (x2 > 99) x2 = 99;
            if (x1 + x2 > 99) x1 = 99 - x2; //this is for situation x1 is not change, but x2 increase

            iB_lookAtX = x1;
            iB_lookAtXLength = x2;
        }

        public int getLookAtXLength()
        {
            return iB_lookAtXLength;
        }

        /// <summary>
        /// Same clamping as setLookAtXLength, applied to the Y start and length.
        /// </summary>
        public void setLookAtYLength(int y)
        {
            int x1 = iB_lookAtY;
            int x2 = y;

            if (doNotBother(x1, x2)) return;

            if (x1 < 0) x1 = 0;
            if (x1 > 98) x1 = 98;
            if (x2 < 1) x2 = 1;
            if (x2 > 99) x2 = 99;
            if (x1 + x2 > 99) x1 = 99 - x2; //this is for situation x1 is not change, but x2 increase

            iB_lookAtY = x1;
            iB_lookAtYLength = x2;
        }

        public int getLookAtYLength()
        {
            return iB_lookAtYLength;
        }


        /// <summary>
        /// When both values are 0, both the X and the Y window are reset to zero, not only the axis
        /// being set. The caller then returns without clamping.
        /// </summary>
        private bool doNotBother(int i1, int i2)
        {
            if (i1 == 0 && i2 == 0)
            {
                iB_lookAtX = 0;
                iB_lookAtY = 0;
                iB_lookAtXLength = 0;
                iB_lookAtYLength = 0;
                return true;
            }
            return false;
        }


        public void setImage(Bitmap input)
        {
            inputImage = input;
        }

        public Bitmap getImage()
        {
            return inputImage;
        }

        /// <summary>
        /// Passes straight through to abmtrla, as the private getOriginalPixels does.
        /// </summary>
        internal int[] getPixelsOriginal()
        {
            return abmtrla.getOriginalPixels();
        }

        /// <summary>
        /// The order matters: the output array must be fetched before abmTranslationLayerArray2 is
        /// given the data, and calculate must run before its results are read.
        /// </summary>
        private int[] GetPixels()
        {
            outputArray = abmtrla.GetPixels();

            abmtrla2 = null;
            // A new instance on every call, so the cached X, Y, sum and average always come from
            // the current output array.
            abmtrla2 = new abmTranslationLayerArray2();
            // Uses whatever new_w and new_h hold at this moment as the array's dimensions.
            abmtrla2.setData(outputArray, new_w, new_h);
            abmtrla2.calculate();

            outputArrayX = abmtrla2.getX();
            outputArrayY = abmtrla2.getY();
            sum = abmtrla2.getSum();
            avg = abmtrla2.getAvg();
           
            return outputArray;
        }

        private int[] getOriginalPixels()
        {
            return abmtrla.getOriginalPixels();
        }



        public int[] getArray()
        {
            return GetPixels();
        }

        /// <summary>
        /// Returns null until getArray has run at least once, because reference fields default to
        /// null; getSum and getAvg return 0 in that case.
        /// </summary>
        public int[] getArrayX()
        {
            return outputArrayX;
        }

        public int[] getArrayY()
        {
            return outputArrayY;
        }

        public int getSum()
        {
            return sum;
        }

        public int getAvg()
        {
            return avg;
        }

        public int getArrayWidth()
        {
            return new_w;
        }

        public int getArrayHeight()
        {
            return new_h;
        }

        private int get_w()
        {
            return w;
        }

        private int get_h()
        {
            return h;
        }

        internal void appendText(String s)
        {
            a.message = a.message + s;
        }

        internal void setText(String s)
        {
            a.message = s;
        }

    }
}
