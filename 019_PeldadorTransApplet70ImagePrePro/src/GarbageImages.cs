/*
 * Holds the two bitmaps that the whitespace-border pass shares through the layer: the source image
 * stored by ImageWhiteBorderParameter.setImage, and the 24bpp working copy that
 * ImageWhiteBorderParameterLow builds and filters.
 */
using System.Drawing;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
    public class GarbageImages
    {
        internal Bitmap tmpImage_Whitespace = null;
        internal Bitmap tmpImage_Whitespace_processingfilter = null;

        //Called By Whitespace Method
        internal bool collect()
        {
            // A322
            clearImage(tmpImage_Whitespace);
            clearImage(tmpImage_Whitespace_processingfilter);

            return true;
        }

        private bool clearImage(Bitmap b)
        {
            try
            {
                b = null;
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
