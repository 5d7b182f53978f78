/*
 * Trims the same percentage from every side of a bitmap. getBorderCutImage calls setImage and then
 * process. process reads the percentage from the layer's getBorderCut, converts it to a pixel
 * rectangle and passes that rectangle to the layer's shared ImageROI, whose result becomes
 * localImage. A null input or any exception gives null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
    class ImageBorderCut
    {
        internal ImagePreProcessingLayer a;

        private Bitmap localImage;

        /// <summary>
        /// Set only by a successful setImage, so process refuses to run on a bitmap that was never
        /// accepted.
        /// </summary>
        private bool imageStatus = false;

        public ImageBorderCut(ImagePreProcessingLayer a1)
        {
            a = a1;
        }

        bool setImage(Bitmap bImg)
        {
            imageStatus = false;

            // validate input image
            if (bImg == null)
            {
                return false;
            }

            localImage = bImg;

            imageStatus = true;

            return true;
        }

        bool process()
        {
            if (imageStatus == false)
            {
                return false;
            }

            try
            {
                // get border cut variable from layer 1, cut pixel in percentage
                int borderPercent = a.getBorderCut();

                // get image w, h
                int W = localImage.Width;
                int H = localImage.Height;

                // calculate x1, y1, x2, y2, in percentage
                int x1 = (W * borderPercent) / 100;
                int y1 = (H * borderPercent) / 100;
                int w2 = W - 2 * x1;
                int h2 = H - 2 * y1;

                // A percentage of 50 or more leaves w2 or h2 at zero after this clamp. ImageROI
                // treats a width or height of zero as the whole image, so such a cut returns the
                // picture uncut.
                if (w2 < 0)
                {
                    w2 = 0;
                }

                if (h2 < 0)
                {
                    h2 = 0;
                }

                if (a.canPrint)
                {
                    appendText("Border Cut:\n (x, y, w, h) = ("
                        + x1 + ", " + y1 + ", " + w2 + ", " + h2 + ")\n");
                }

                // use image ROI from layer1
                localImage = a.iroi.getImage(localImage, x1, y1, w2, h2);
            }
            catch (Exception e)
            {
                // Errors are appended to the layer's text output rather than thrown, and the
                // caller only sees null.
                appendText(e.ToString() + "\n");
                return false;
            }

            return true;
        }

        /// <summary>
        ///  Return a border cut image
        /// </summary>
        /// <param name="bImg"> Standard image format PixelFormat.Format24bppRgb</param>
        /// <returns>standard image format PixelFormat.Format24bppRgb</returns>
        internal Bitmap getBorderCutImage(Bitmap bImg)
        {
            // validate input image
            bool b = setImage(bImg);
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
