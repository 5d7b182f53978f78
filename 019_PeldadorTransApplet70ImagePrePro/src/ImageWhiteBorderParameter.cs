/*
 * Front end of the empty-border measurement. An image, either loaded from a path through the
 * layer's getPlainImage or passed in directly, is stored in the layer's shared GarbageImages slot.
 * process then runs ImageWhiteBorderParameterLow, and the four getters return its border positions
 * as percentages.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
    class ImageWhiteBorderParameter : I_ImageWhiteBorderParameter
    {
        internal ImagePreProcessingLayer a;
        
        /// <summary>
        /// True after setImage, and true again only if the last process succeeded; the getters
        /// return 0 while it is false.
        /// </summary>
        private bool imageStatus = false;

        internal ImageWhiteBorderParameterLow imgLow;

        private System.Drawing.Bitmap bImg;

        public ImageWhiteBorderParameter(ImagePreProcessingLayer a1)
        {
            a = a1;

            imgLow = new ImageWhiteBorderParameterLow(this);
        }

        public bool setImage(string imgPath)
        {
            bImg = null;
            try
            {
                bImg = a.a.getPlainImage(imgPath);
            }
            catch (Exception e)
            {
                // A failing loader appends the exception and returns false without touching the
                // shared slot.
                appendText(e.ToString() + "\n");
                return false;
            }

            return setImage(bImg);
        }


        public bool setImage(Bitmap bImg)
        {
            imageStatus = false;

            if (bImg == null)
            {
                return false;
            }

            // collect runs before the new bitmap is stored in the shared slot that
            // ImageWhiteBorderParameterLow reads.
            a.gbImg.collect();

            a.gbImg.tmpImage_Whitespace = bImg;

            imageStatus = true;

            return true;
        }

        // true - no problem in process, false - error in process, manual or default
        public bool process()
        {
            if (imageStatus == false)
            {
                return false;
            }

            // process
            imageStatus = false;  // verifying
            try
            {
                bool b = imgLow.process();

                if (b == false)
                {
                    return false;
                }

                imageStatus = true;
            }
            catch (Exception e)
            {
                appendText(e.ToString() + "\n");
                return false;
            }

            return true;

        }

        // percentage
        public int getEmptyBorderX1()
        {
            if (imageStatus == false)
            {
                return 0;
            }
            return imgLow.getEmptyBorderX1();
        }

        // percentage
        public int getEmptyBorderX2()
        {
            if (imageStatus == false)
            {
                return 0;
            }
            return imgLow.getEmptyBorderX2();
        }

        // percentage
        public int getEmptyBorderY1()
        {
            if (imageStatus == false)
            {
                return 0;
            }
            return imgLow.getEmptyBorderY1();
        }

        // percentage
        public int getEmptyBorderY2()
        {
            if (imageStatus == false)
            {
                return 0;
            }
            return imgLow.getEmptyBorderY2();
        }

        internal void appendText(string s)
        {
            a.a.appendText(s);
        }

        internal void setText(string s)
        {
            a.a.setText(s);
        }
    }
}
