using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Peldador.TransApplet70.ReductionFilter70
{
   class PixelGrabber
   {
        public PixelGrabber()
        {
        }


        public static unsafe int[] getPixels(Bitmap b)
        {
            int[] theArray;
            try
            {
                //is used to lock the bits of the bitmap to copy from
                BitmapData a = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

                int stride = a.Stride; //stride = b.Width*3, number of bytes occured in a row  --only if format = 24bppRgb
                IntPtr Scan0 = a.Scan0; //pointer to pixel data in a

                theArray = new int[b.Height * b.Width];

                byte* p = (byte*)((void*)Scan0);// Scan0 = BitmapData's member// b = bitmap with pixels

                int nOffset = stride - b.Width * 3;

                byte blue, green, red;
                int rgb;
                for (int y = 0; y < b.Height; ++y)
                {
                    for (int x = 0; x < b.Width; ++x)
                    {
                        blue = *(p + 0);
                        green = *(p + 1);
                        red = *(p + 2);
                        rgb = (red + green + blue) / 3;
                        theArray[x + y * b.Width] = (rgb << 16) + (rgb << 8) + rgb;
                        p += 3; //p is "stride" based but only "Width" are used
                    }
                    p += nOffset;
                }
                b.UnlockBits(a); //Unlocks the b so that it is returned to its current state.
            }
            catch
            {
                return null;
            }
            return theArray;
        }

        public static unsafe int[] getPixelsColor(Bitmap b) //rgb as it want to be
        {
            int[] theArray;
            try
            {
                //is used to lock the bits of the bitmap to copy from
                BitmapData a = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

                int stride = a.Stride; //stride = b.Width*3, number of bytes occured in a row  --only if format = 24bppRgb
                IntPtr Scan0 = a.Scan0; //pointer to pixel data in a

                theArray = new int[b.Height * b.Width];

                byte* p = (byte*)((void*)Scan0);// Scan0 = BitmapData's member// b = bitmap with pixels

                int nOffset = stride - b.Width * 3;

                byte blue, green, red;
                int rgb;
                for (int y = 0; y < b.Height; ++y)
                {
                    for (int x = 0; x < b.Width; ++x)
                    {
                        blue = *(p + 0);
                        green = *(p + 1);
                        red = *(p + 2);
                        rgb = (red + green + blue) / 3;
                        theArray[x + y * b.Width] = (red << 16) + (green << 8) + blue;
                        p += 3; //p is "stride" based but only "Width" are used
                    }
                    p += nOffset;
                }
                b.UnlockBits(a); //Unlocks the b so that it is returned to its current state.
            }
            catch
            {
                return null;
            }
            return theArray;
        }


        public static unsafe bool setPixels(Bitmap b, byte[] pixelData)
        {
            try
            {
                BitmapData a = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

                int stride = a.Stride;
                IntPtr Scan0 = a.Scan0;
                int nOffset = stride - b.Width * 3;

                byte* p = (byte*)((void*)Scan0);
                for (int j = 0; j < b.Height; j++, p = p + nOffset)
                    for (int i = 0; i < b.Width; i++, p = p + 3)
                        p[0] = p[1] = p[2] = pixelData[i + j * b.Width];

                b.UnlockBits(a); //Unlocks the b so that it is returned to its current state.
            }
            catch
            {
                return false;
            }
            return true;
        }

       
    }
}
