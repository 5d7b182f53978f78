/*
 * Crops a rectangle out of a bitmap into a new 24bpp bitmap. setImage normalises the requested
 * rectangle through testParameter, which either clips it to the image or marks it as the whole
 * image; in the second case all four ROI fields are zero. process then hands the stored rectangle
 * to getSegment, and the overloaded getImage runs both steps in order. When the rectangle means
 * the whole image, or copying fails, the input bitmap object itself comes back rather than a copy.
 * ImageBorderCut and ImageROIPercent both reach this class through the layer's iroi.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
    /// <summary>
    /// Image ROI
    /// </summary>
    class ImageROI
    {
        internal ImagePreProcessingLayer a;

        Bitmap localImage;

        /// <summary>
        /// After setImage these hold either the clipped rectangle or four zeros, the code for the
        /// whole image. The getXROI to getHROI accessors expose them.
        /// </summary>
        int xROI = 0;
        int yROI = 0;
        int wROI = 0;
        int hROI = 0;

        /// <summary>
        /// Chooses between a GDI+ DrawImage copy and the per-pixel loop in getSegment.
        /// </summary>
        bool isTNS = false;

        bool imageStatus = false;

        Bitmap outputBitmap = null;

        Graphics g = null;

        public ImageROI(ImagePreProcessingLayer a1)
        {
            a = a1;
        }

        internal bool setImage(Bitmap bImg, int x1, int y1, int w1, int h1)
        {
            // State is reset first, so a null input leaves no earlier rectangle or image marked as
            // ready.
            imageStatus = false;
            xROI = 0;
            yROI = 0;
            wROI = 0;
            hROI = 0;

            if (bImg == null)
            {
                return false;
            }

            if (a.canPrint)
            {
                appendText("ROI Initial:\n (x, y, w, h) = ("
                    + x1 + ", " + y1 + ", " + w1 + ", " + h1 + ")\n");
            }

            // parameter testing
            testParameter tp = new testParameter(x1, y1, w1, h1, bImg.Width, bImg.Height);
            // testParameter has already clipped or rejected the rectangle; a rejected one is
            // stored as all zeros.
            if (tp.isFillImage())
            {
                xROI = 0;
                yROI = 0;
                wROI = 0;
                hROI = 0;
            }
            else
            {
                xROI = tp.getX();
                yROI = tp.getY();
                wROI = tp.getW();
                hROI = tp.getH();
            }

            localImage = bImg;

            imageStatus = true;

            return true;
        }

        /// <returns>standard image format PixelFormat.Format24bppRgb</returns>
        private Bitmap getSegment(Bitmap myBitmap, int x, int y, int w, int h)
        {
            if (a.canPrint)
            {
                appendText("ROI final:\n (x, y, w, h) = ("
                    + x + ", " + y + ", " + w + ", " + h + ")\n");
            }

            // All zeros is the whole-image code set by setImage, so the input is returned as it
            // is.
            if (x == 0 && y == 0 && w == 0 && h == 0)
            {
                return myBitmap;
            }

            // Out-of-range coordinates also return the unchanged input instead of a crop.
            if (x > myBitmap.Width - 1)
            {
                return myBitmap;
            }
            if (w > myBitmap.Width)
            {
                return myBitmap;
            }
            if (y > myBitmap.Height - 1)
            {
                return myBitmap;
            }
            if (h > myBitmap.Height)
            {
                return myBitmap;
            }
            // A rectangle at the origin that is at most one pixel short of full size counts as the
            // whole image: on a 200x100 bitmap, (0, 0, 199, 99) returns the input uncropped.
            if (x==0 && y==0 && w >= myBitmap.Width - 1 && h >= myBitmap.Height - 1)
            {
                return myBitmap;
            }

            outputBitmap = null;

            try
            {
                if (x < 0)
                {
                    x = 0;
                }
                if (y < 0)
                {
                    y = 0;
                }
                // Clips the far edge to the image: x=150, w=100 on a 200-wide bitmap gives w=50,
                // so GetPixel never reads past Width-1.
                if (x + w > myBitmap.Width)
                {
                    w = myBitmap.Width - x;
                }
                if (y + h > myBitmap.Height)
                {
                    h = myBitmap.Height - y;
                }

                outputBitmap = new Bitmap(w, h, PixelFormat.Format24bppRgb);  // A321

                if (isTNS == true)
                {
                    // rg1 is the source area in myBitmap and rg2 is the same-sized target area at
                    // the origin of outputBitmap. Pixel units keep the copy at 1:1 without
                    // scaling.
                    Rectangle rg1 = new Rectangle(x, y, w, h);
                    Rectangle rg2 = new Rectangle(0, 0, w, h);
                    g = null;

                    g = Graphics.FromImage(outputBitmap);
                    g.DrawImage(myBitmap, rg2, rg1, GraphicsUnit.Pixel);
                }
                else
                {
                    // Each output pixel (i, j) takes the colour at (x+i, y+j) in the source, with
                    // one GetPixel and one SetPixel call per pixel.
                    for (int i = 0; i < w; i++)
                    {
                        for (int j = 0; j < h; j++)
                        {
                            outputBitmap.SetPixel(i, j, myBitmap.GetPixel(x + i, y + j));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // setText replaces the layer's text with the exception instead of appending it.
                // The uncropped input is returned, so the caller still gets an image.
                a.a.setText(e.ToString() + "\n");
                return myBitmap;
            }

            return outputBitmap;
        }

        /// <returns>standard image format PixelFormat.Format24bppRgb</returns>
        private Bitmap getSegment_old(Bitmap myBitmap, int x, int y, int w, int h)
        {
            if (a.canPrint)
            {
                appendText("ROI final:\n (x, y, w, h) = ("
                    + x + ", " + y + ", " + w + ", " + h + ")\n");
            }

            if (x == 0 && y == 0 && w == 0 && h == 0)
            {
                return myBitmap;
            }

            if (x > myBitmap.Width - 1)
            {
                return myBitmap;
            }
            if (w > myBitmap.Width)
            {
                return myBitmap;
            }
            if (y > myBitmap.Height - 1)
            {
                return myBitmap;
            }
            if (h > myBitmap.Height)
            {
                return myBitmap;
            }
            if (x == 0 && y == 0 && w >= myBitmap.Width - 1 && h >= myBitmap.Height - 1)
            {
                return myBitmap;
            }

            outputBitmap = null;

            try
            {
                if (x < 0)
                {
                    x = 0;
                }
                if (y < 0)
                {
                    y = 0;
                }
                // Clips one pixel tighter than getSegment: x=150, w=100 on a 200-wide bitmap gives
                // w=49 here.
                if (x + w > myBitmap.Width - 1)
                {
                    w = myBitmap.Width - 1 - x;
                }
                if (y + h > myBitmap.Height - 1)
                {
                    h = myBitmap.Height - 1 - y;
                }

                outputBitmap = new Bitmap(w, h, PixelFormat.Format24bppRgb);  // A321

                Rectangle rg1 = new Rectangle(x, y, w, h);
                Rectangle rg2 = new Rectangle(0, 0, w, h);
                g = null;

                g = Graphics.FromImage(outputBitmap);
                g.DrawImage(myBitmap, rg2, rg1, GraphicsUnit.Pixel);
            }
            catch (Exception e)
            {
                a.a.setText(e.ToString() + "\n");
                return myBitmap;
            }

            return outputBitmap;
        }

        /// <summary>
        /// Return a image within the ROI border
        /// </summary>
        internal bool process()
        {
            if (imageStatus == false)
            {
                return false;
            }
            try
            {
                // localImage is replaced by the crop, or stays the same object when getSegment
                // returns its input.
                localImage = getSegment(localImage, xROI, yROI, wROI, hROI);
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the result of the last process call, or the image given to setImage if process
        /// has not run.
        /// </summary>
        internal Bitmap getImage()
        {
            return localImage;
        }

        /// <summary>
        /// Return an area of image based on a rectangle
        /// </summary>
        /// <param name="bImg"> Standard image format PixelFormat.Format24bppRgb</param>
        /// <returns>standard image format PixelFormat.Format24bppRgb</returns>
        internal Bitmap getImage(Bitmap bImg, int x1, int y1, int w1, int h1)
        {
            // validate input image
            bool b = setImage(bImg, x1, y1, w1, h1);
            // Null is returned only for a null input or a failed process. An unusable rectangle
            // still yields the full image.
            if (b == false)
            {
                return null;
            }
            b = process();
            if (b == false)
            {
                return null;
            }
            return localImage;
        }

        internal int getXROI()
        {
            return xROI;
        }
        internal int getYROI()
        {
            return yROI;
        }
        internal int getWROI()
        {
            return wROI;
        }
        internal int getHROI()
        {
            return hROI;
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

    /// <summary>
    /// Checks a pixel rectangle against an image size in the constructor and keeps either the
    /// clipped rectangle or a full-image flag; the getters return the adjusted values.
    /// </summary>
    class testParameter
    {
        int x;
        int y;
        int w;
        int h;
        int imageW;
        int imageH;

        /// <summary>
        /// Starts true and stays true unless process reaches the clipping step.
        /// </summary>
        bool fullImage = true;

        public testParameter(int x1, int y1, int w1, int h1, int imageW1, int imageH1)
        {
            x = x1;
            y = y1;
            w = w1;
            h = h1;
            imageW = imageW1;
            imageH = imageH1;

            process();
        }

        public bool process()
        {
            // escape test 
            if (x == 0 && y == 0 && w == 0 && h == 0)
            {
                fullImage = true;
                return true;
            }

            // test x
            if (x > imageW - 1)
            {
                fullImage = true;
                return true;
            }

            // test w
            if (w > imageW)
            {
                fullImage = true;
                return true;
            }
            // A width or height of zero or less cannot describe an area, so it also selects the
            // whole image.
            if (w <= 0)
            {
                fullImage = true;
                return true;
            }

            // test y
            if (y > imageH - 1)
            {
                fullImage = true;
                return true;
            }

            // test h
            if (h > imageH)
            {
                fullImage = true;
                return true;
            }
            if (h <= 0)
            {
                fullImage = true;
                return true;
            }

            fullImage = false;
            // Example on a 100x80 image: (x=-5, y=10, w=50, h=60) clamps x to 0 and keeps w=50.
            // (x=70, y=30, w=50, h=60) trims w to 30 and h to 50.
            if (x < 0)
            {
                x = 0;
            }
            if (y < 0)
            {
                y = 0;
            }
            if (x + w > imageW)
            {
                w = imageW - x;
            }
            if (y + h > imageH)
            {
                h = imageH - y;
            }

            return true;
        }

        public bool isFillImage()
        {
            return fullImage;
        }

        public int getImageH()
        {
            return imageH;
        }

        public int getImageW()
        {
            return imageW;
        }

        public int getH()
        {
            return h;
        }

        public int getW()
        {
            return w;
        }

        public int getY()
        {
            return y;
        }

        public int getX()
        {
            return x;
        }
    }
}
