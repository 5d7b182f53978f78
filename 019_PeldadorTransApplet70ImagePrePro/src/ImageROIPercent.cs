/*
 * Crops a bitmap to a rectangle given in percent of its width and height. getROIImagePercent
 * stores the four percentages and lets checkParameter clip them to a 0 to 100 grid or reset them
 * to all zeros. process then scales them to pixels and passes the rectangle to the layer's shared
 * ImageROI. All zeros means the whole image all the way through, because ImageROI treats a zero
 * rectangle the same way. A null bitmap or an exception yields null.
 */
using System;
using System.Drawing;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
    class ImageROIPercent
    {
        internal ImagePreProcessingLayer a;

        Bitmap localImage;
        bool imageStatus = false;

        /// <summary>
        /// Percent values, from 0 to 100 after checkParameter; the getX to getH accessors return
        /// them after clipping.
        /// </summary>
        int xROIPercent = 0;
        int yROIPercent = 0;
        int wROIPercent = 0;
        int hROIPercent = 0;

        public ImageROIPercent(ImagePreProcessingLayer a1)
        {
            a = a1;
        }

        private bool setImage(Bitmap bImg, int x1, int y1, int w1, int h1)
        {
            imageStatus = false;
            xROIPercent = 0;
            yROIPercent = 0;
            wROIPercent = 0;
            hROIPercent = 0;

            if (bImg == null)
            {
                return false;
            }

            localImage = bImg;
            xROIPercent = x1;
            yROIPercent = y1;
            wROIPercent = w1;
            hROIPercent = h1;
            // Must run before process, since process converts whatever these fields hold at that
            // point.
            checkParameter();
            imageStatus = true;

            return true;
        }

        // full image
        private bool setFullImage()
        {
            xROIPercent = 0;
            yROIPercent = 0;
            wROIPercent = 0;
            hROIPercent = 0;

            return true;
        }

        /// <summary>
        /// xROIPercent = 0; yROIPercent = 0; wROIPercent = 0; hROIPercent = 0;
        ///     indicate no border cut
        /// </summary>
        private bool checkParameter()
        {
            // xROIPercent = 0; yROIPercent = 0; wROIPercent = 0; hROIPercent = 0;
            if (xROIPercent == 0 && yROIPercent== 0 && wROIPercent == 0 && hROIPercent == 0)
            {
                return true;
            }

            // The limits are percentages, so the rectangle is checked against a fixed 100 by 100
            // grid rather than the image's pixel size.
            int W = 100;
            int H = 100;

            // test x
            if (xROIPercent > W - 1)
            {
                setFullImage();
                return true;
            }

            // test y
            if (yROIPercent > W)
            {
                setFullImage();
                return true;
            }

            // test w
            if (wROIPercent <= 0)
            {
                setFullImage();
                return true;
            }

            // test y
            if (yROIPercent > H - 1)
            {
                setFullImage();
                return true;
            }

            // test h
            if (hROIPercent > H)
            {
                setFullImage();
                return true;
            }
            if (hROIPercent <= 0)
            {
                setFullImage();
                return true;
            }

            // Example: x=20, w=90 passes the checks above and is trimmed to w=80, so the area ends
            // at 100 percent.
            if (xROIPercent < 0) { xROIPercent = 0; }
            if (yROIPercent < 0) { yROIPercent = 0; }

            if (xROIPercent + wROIPercent > W)
            {
                wROIPercent = W - xROIPercent;
            }
            if (yROIPercent + hROIPercent > H)
            {
                hROIPercent = H - yROIPercent;
            }

            // A321
            a.MaskX = xROIPercent;
            a.MaskY = yROIPercent;
            a.MaskW = wROIPercent;
            a.MaskH = hROIPercent;

            return true;
        }

        public int getH()
        {
            return hROIPercent;
        }

        public int getW()
        {
            return wROIPercent;
        }

        public int getY()
        {
            return yROIPercent;
        }

        public int getX()
        {
            return xROIPercent;
        }

        private bool process()
        {
            if (imageStatus == false)
            {
                return false;
            }

            try
            {
                // find image height and widht
                int W = localImage.Width;
                int H = localImage.Height;

                // calculate x1, y1 in pixels from percentages
                int x1 = (W * xROIPercent) / 100;
                int y1 = (H * yROIPercent) / 100;
                int w1 = (W * wROIPercent) / 100;
                int h1 = (H * hROIPercent) / 100;

                // On very small images a nonzero percentage can become zero pixels, and ImageROI
                // then returns the whole image.
                if (w1 < 0)
                {
                    w1 = 0;
                }

                if (h1 < 0)
                {
                    h1 = 0;
                }

                if (a.canPrint)
                {
                    appendText("ROI in Percentage:\n (x, y, w, h) = ("
                        + x1 + ", " + y1 + ", " + w1 + ", " + h1 + ")\n");
                }

                // use image ROI from layer1
                localImage = a.iroi.getImage(localImage, x1, y1, w1, h1);
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return false;
            }

            return true;
        }

        // Use ROI Percentage
        internal Bitmap getROIImagePercent(Bitmap bImg, int x1, int y1, int w1, int h1)
        {
            // validate input image
            bool b = setImage(bImg, x1, y1, w1, h1);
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
