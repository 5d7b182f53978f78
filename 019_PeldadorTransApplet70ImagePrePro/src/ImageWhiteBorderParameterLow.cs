/*
 * Measures the empty margin around the content of the image held in the shared GarbageImages slot.
 * process runs four steps in order and stops at the first false. step3_imageprocessing copies the
 * source into a new 24bpp bitmap and runs the ImageProcessing70 filter on the copy.
 * step4_normalization hands the copy to ReductionFilter70 and keeps its X and Y arrays, their
 * lengths and its sum. setp6_autoSegmentation picks a skip percentage and lets
 * abmNeuralLayerAutoSeg locate the content bounds, and step7_getParameters converts them to
 * percentages. The arrays and sizes are fields written by one step and read by the next.
 */
using System;
using System.Text;
using System.Drawing.Imaging;
using System.Drawing;
using System.Windows.Forms;

using Peldador.TransApplet70.ImageProcessing70;
using Peldador.TransApplet70.ReductionFilter70;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
    class ImageWhiteBorderParameterLow
    {
        ImageWhiteBorderParameter imgHigh;

        ReductionFilter70.ReductionFilter70 rd70;

        ImageProcessing70.ImageProcessing70 ip70;

        internal abmNeuralLayerAutoSeg abmAutoSeg;

        /// <summary>
        /// Content bounds as percentages of the reduced array width and height, set by
        /// step7_getParameters.
        /// </summary>
        int emptyBorderX1;
        int emptyBorderX2;
        int emptyBorderY1;
        int emptyBorderY2;

        private int[] localArray;
        private int[] localArrayX;
        private int[] localArrayY;
        private int localSum;
        private int new_w;
        private int new_h;

        /// <summary>
        /// Skip percentage used by skip types 1, 2 and 5 instead of the layer's value.
        /// </summary>
        private int DefaultSkipEmptySpacePercentage = 2;

        public ImageWhiteBorderParameterLow(ImageWhiteBorderParameter imgHigh1)
        {
            imgHigh = imgHigh1;
            rd70 = new ReductionFilter70.ReductionFilter70();
            ip70 = new ImageProcessing70.ImageProcessing70();
            abmAutoSeg = new abmNeuralLayerAutoSeg();
        }

        /// <summary>
        /// These setters forward to the current ip70; imageProcessingGarbageCollection carries
        /// their values over when it swaps the instance.
        /// </summary>
        internal void setThresholdFilter(int x)
        {
            ip70.setThresholdFilter(x);
        }

        internal void setEdgeFilter(int x)
        {
            ip70.setEdgeFilter(x);
        }

        internal void setCleanUpFilter(int x)
        {
            ip70.setCleanUpFilter(x);
        }

        /// <summary>
        /// Replaces ip70 with a fresh instance after a forced collection. It carries over the edge,
        /// threshold and clean-up settings, so the filter is configured the same afterwards.
        /// </summary>
        private bool imageProcessingGarbageCollection()
        {
            int edge = ip70.getEdgeFilter();
            int threshold = ip70.getThresholdFilter();
            int area = ip70.getCleanUpFilter();

            ip70 = null;
            GC.Collect();

            ip70 = new ImageProcessing70.ImageProcessing70();

            ip70.setEdgeFilter(edge);
            ip70.setThresholdFilter(threshold);
            ip70.setCleanUpFilter(area);

            return true;
        }        

        internal bool step3_imageprocessing()
        {
            // validate
            if (imgHigh.a.gbImg.tmpImage_Whitespace == null)
            {
                imgHigh.appendText("ImagePreprocessing.SkipWhiteSpace.ThresholdFilter: invalid input image!\n");
                return false;
            }

            int w = imgHigh.a.gbImg.tmpImage_Whitespace.Width;
            int h = imgHigh.a.gbImg.tmpImage_Whitespace.Height;
            // A fresh 24bpp copy is built for the filter, so ip70 receives a bitmap in that format
            // and the source bitmap in tmpImage_Whitespace is not the one passed to it.
            imgHigh.a.gbImg.tmpImage_Whitespace_processingfilter = null;
            imgHigh.a.gbImg.tmpImage_Whitespace_processingfilter = new Bitmap(w, h, PixelFormat.Format24bppRgb);  // A321

            for (int i = 0; i < w; i++)
            {
                for (int j = 0; j < h; j++)
                {
                    imgHigh.a.gbImg.tmpImage_Whitespace_processingfilter.SetPixel(i, j, imgHigh.a.gbImg.tmpImage_Whitespace.GetPixel(i, j));
                }
            }

            if (imgHigh.a.gbImg.tmpImage_Whitespace_processingfilter == null)
            {
                imgHigh.appendText("ImagePreprocessing.SkipWhiteSpace.ThresholdFilter: invalid input image!\n");
                return false;
            }

            bool rtnStatus;
            if (imgHigh.a.canPrint)
            {
                imgHigh.appendText("(w, h) = " + imgHigh.a.gbImg.tmpImage_Whitespace_processingfilter.Width + " " + imgHigh.a.gbImg.tmpImage_Whitespace_processingfilter.Height + "\n");
            }

            // standard image format PixelFormat.Format24bppRgb

            ip70.setImage(imgHigh.a.gbImg.tmpImage_Whitespace_processingfilter);

            // On failure, ip70's own message is appended before returning false.
            rtnStatus = ip70.imageProcess();

            if (imgHigh.a.canPrint)
            {
                imgHigh.appendText("ImagePreprocessing.SkipWhiteSpace.ThresholdFilter: image processing done!\n");
            }

            if (rtnStatus == false)
            {
                imgHigh.appendText(ip70.getMessage() + "\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same pattern for the reduction filter, which keeps no settings to carry over.
        /// </summary>
        private bool imageNomalizationGarbageCollection()
        {
            rd70 = null;
            GC.Collect();
            rd70 = new ReductionFilter70.ReductionFilter70();
            return true;
        }

        /// <summary>
        /// Prepare X array and Y array for coordinate segmentation
        /// </summary>
        internal bool step4_normalization()
        {
            // Cleared first, so a failed reduction leaves no arrays from an earlier image behind.
            localArray = null;
            localArrayX = null;
            localArrayY = null;

            // calling the nomalization function

            rd70.setImage(imgHigh.a.gbImg.tmpImage_Whitespace_processingfilter);

            // Only the status is read here; the arrays below are fetched just when it reports
            // success.
            bool rtn = rd70.getReductionFilterStatus();

            if (rtn == false)
            {
                return false;
            }

            localArray = rd70.getArray();
            localArrayX = rd70.getArrayX();
            localArrayY = rd70.getArrayY();
            new_w = rd70.getArrayWidth();
            new_h = rd70.getArrayHeight();
            localSum = rd70.getS();

            return true;
        }

        /// <summary>
        /// Debug output, run only when canPrint is set: the X array of length new_w and the Y array
        /// of length new_h.
        /// </summary>
        private void print()
        {
            int i = 0;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("Array X: " + new_w + "\n");
            for (i = 0; i < new_w; i++)
            {
                sb.Append(localArrayX[i] + " ");
            }

            sb.Append("\nArray Y: " + new_h + "\n");
            for (i = 0; i < new_h; i++)
            {
                sb.Append(localArrayY[i] + " ");
            }

            sb.Append("\n");
            imgHigh.appendText(sb.ToString());
        }

        private bool setp6_autoSegmentation()
        {
            // get auto segment type and skip empty space parameter from layer
            int skipEmptyType = imgHigh.a.SkipEmptySpaceType;
            // Skip types outside 0 to 6 leave this at 0.
            int skipEmptyPercentage = 0;

            if (imgHigh.a.canPrint)
            {
                imgHigh.appendText(" Skip code, Skip Percent, Skip Filter " + imgHigh.a.SkipEmptySpaceType
                    + " " + imgHigh.a.SkipEmptySpacePercentage + " " + imgHigh.a.SkipEmptySpaceThresholdFilter + "\n");
            }

            // Type 0 returns without segmenting, so step7 reads whatever bounds abmAutoSeg already
            // holds, which are zeros on a fresh instance.
            if (skipEmptyType == 0)
            {
                return true;
            }
            else if (skipEmptyType == 1)
            {
                skipEmptyPercentage = DefaultSkipEmptySpacePercentage;
            }
            else if (skipEmptyType == 2)
            {
                skipEmptyPercentage = DefaultSkipEmptySpacePercentage;
            }
            else if (skipEmptyType == 3)
            {
                skipEmptyPercentage = imgHigh.a.SkipEmptySpacePercentage;
            }
            else if (skipEmptyType == 4)
            {
                skipEmptyPercentage = imgHigh.a.SkipEmptySpacePercentage;
            }
            else if (skipEmptyType == 5)
            {
                skipEmptyPercentage = DefaultSkipEmptySpacePercentage;
            }
            else if (skipEmptyType == 6)
            {
                skipEmptyPercentage = imgHigh.a.SkipEmptySpacePercentage;
            }

            // A903
            imgHigh.a.SkipEmptySpacePercentage = skipEmptyPercentage;

            // first:
            // segmentation based on skip empty space code
            abmAutoSeg.setScale(skipEmptyPercentage);

            // The chosen percentage is also written back to the layer above, so types 1, 2 and 5
            // replace the layer's setting with 2. The sum passed along is the reduction filter's
            // getS value, used as the 100 percent reference.
            abmAutoSeg.autoSegment(localArrayX, localArrayY, new_w, new_h, localSum);

            return true;
        }

        private void step7_getParameters()
        {
            // segment results in valid area
            int x1 = abmAutoSeg.getX1();
            int x2 = abmAutoSeg.getX2();
            int y1 = abmAutoSeg.getY1();
            int y2 = abmAutoSeg.getY2();

            // convert valid area in percentage.
            emptyBorderX1 = (x1 * 100) / new_w;
            emptyBorderX2 = (x2 * 100) / new_w;
            emptyBorderY1 = (y1 * 100) / new_h;
            emptyBorderY2 = (y2 * 100) / new_h;
        }

        public bool process()
        {
            if (imgHigh.a.canPrint)
            {
                imgHigh.appendText("1. ImagePreprocessing.Imageprocessing\n");
            }

            // Each step returns false on failure and process passes that on at once, leaving the
            // emptyBorder fields as they were.
            bool rtn = step3_imageprocessing();

            if (rtn == false)
            {
                return false;
            }

            if (imgHigh.a.canPrint)
            {
                imgHigh.appendText("2. ImagePreprocessing.Normalization\n");
            }

            rtn = step4_normalization(); // calling the nomalization function

            if (rtn == false)
            {
                return false;
            }

            if (imgHigh.a.canPrint)
            {
                print();
            }

            if (imgHigh.a.canPrint)
            {
                imgHigh.appendText("2. ImagePreprocessing.segmentation\n");
            }
            // segment image based on the skip code from layer --1
            rtn = setp6_autoSegmentation(); // Segmentation

            if (rtn == false)
            {
                return false;
            }

            step7_getParameters();
            return true;
        }

        public int getEmptyBorderX1()
        {
            return emptyBorderX1;
        }

        public int getEmptyBorderX2()
        {
            return emptyBorderX2;
        }

        public int getEmptyBorderY1()
        {
            return emptyBorderY1;
        }

        public int getEmptyBorderY2()
        {
            return emptyBorderY2;
        }
    }
}
