/*
 * Shrinks a bitmap by a whole-number factor by sampling every n-th pixel. The reduction step comes
 * from the layer's StickShift. It is skipped when that value is zero or above MAXImageReduction,
 * and getRFactor caps it by the shorter image side. Both sides are then divided by rfactor+1, and
 * getScaledImagePixelsColor builds a new 24bpp bitmap from the sampled pixels.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
    class ImageReductionColor
    {
        internal ImagePreProcessingLayer a;

        Bitmap outputBitmap = null;

        private int region1 = 300;

        private int region2 = 600;

        private int region3 = 900;

        private int region4 = 1200;

        public ImageReductionColor(ImagePreProcessingLayer a1)
        {
            a = a1;
        }

        internal Bitmap getStickShiftImageColor(Bitmap inputImage)
        {
            if (a.StickShift == 0)
            {
                return inputImage;
            }

            if (a.StickShift > a.MAXImageReduction)
            {
                return inputImage;
            }

            int rfactor = getRFactor(inputImage.Width, inputImage.Height);

            int new_W = getNewW(inputImage.Width, rfactor);
            
            int new_H = getNewH(inputImage.Height, rfactor);

            return getScaledImagePixelsColor(inputImage, new_W, new_H);
        }

        private int getRFactor(int Width, int Height)
        {
            int rfactor = a.StickShift;

            // Color
            if (rfactor == 0)
            {
                return 0;
            }

            // Caps by the shorter side: below 300 pixels there is no reduction, below 600 at most
            // 1, below 900 at most 2, below 1200 at most 3. From 1200 up the StickShift value
            // stands.
            Width = Math.Min(Width, Height);

            // A factor of 0 still goes through getScaledImagePixelsColor with stride 1, which
            // returns a full-size copy rather than the input.
            if (Width < region1) { return 0; }

            if (Width < region2)
            {
                if (rfactor > 1) { rfactor = 1; }
            }
            else if (Width < region3)
            {
                if (rfactor > 2) { rfactor = 2; }
            }
            else if (Width < region4)
            {
                if (rfactor > 3) { rfactor = 3; }
            }
            
            return rfactor;
        }

        private int getNewW(int Width, int rfactor)
        {
            return Width / (rfactor + 1);
        }

        private int getNewH(int Height, int rfactor)
        {
            return Height / (rfactor + 1);
        }

        private Bitmap getScaledImagePixelsColor(Bitmap myBitmap, int w, int h)
        {
            if (w <= 0 || h <= 0)
            {
                return myBitmap;
            }

            if (w > myBitmap.Width || h > myBitmap.Height)
            {
                return myBitmap;
            }

            outputBitmap = null;  // standard

            // Example: an 800x600 image with StickShift 3 is capped to 2 (shorter side 600), so
            // w=266 and h=200. The strides are 800/266=3 and 600/200=3, and output pixel (i, j)
            // samples (3i, 3j).
            int RChangeX = myBitmap.Width / w; // wv = s1SegWidth = new_w
            int RChangeY = myBitmap.Height / h;  // hv = s1SegHeight = new_h

            try
            {
                outputBitmap = new Bitmap(w, h, PixelFormat.Format24bppRgb);  // A321

                for (int i = 0; i < w; i++)
                {
                    for (int j = 0; j < h; j++)
                    {
                        outputBitmap.SetPixel(i, j, myBitmap.GetPixel(i * RChangeX, j * RChangeY));
                    }
                }
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return myBitmap;
            }

            return outputBitmap;
        }

        private void appendText(string s)
        {
            a.a.appendText(s);
        }

        private void setText(string s)
        {
            a.a.setText(s);
        }
    }
}
