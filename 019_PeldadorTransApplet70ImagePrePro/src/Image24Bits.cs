/*
 * Brings images to the 24-bit RGB format the rest of preprocessing works on. setImage stores a
 * reference, process converts it only when it is not already 24-bit, and getImage returns the
 * stored result, so the three run in that order, as the layer's get24BitsImage does. Conversion
 * copies pixel by pixel from a temporary clone, either averaging channels to gray or copying R, G,
 * B, and a 24-bit input comes back as the same object.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
	internal class Image24Bits
	{
		internal ImagePreProcessingLayer 	a;

		private Bitmap						localImage;
		/// <summary>
		/// True only after a non-null setImage; process refuses to run otherwise, and a null
		/// setImage clears it.
		/// </summary>
		private bool						imageStatus;
		private Bitmap						imgTemp;
				
		public Image24Bits(ImagePreProcessingLayer a1)
		{
			a = a1;
		}
		
		internal bool setImage(Bitmap b)
		{
			imageStatus = false;
			
			if (b == null) 
			{
				return false;
			}
			
			localImage = null;
			localImage = b;
			
			imageStatus = true;
			
			return true;
		}
		
		internal bool process()
		{
			if (imageStatus == false)
			{
				return false;
			}
			
			if (localImage.PixelFormat != PixelFormat.Format24bppRgb)
			{
				// Goes through checkBitmap, so a non-24-bit input comes out gray.
				localImage = checkBitmap(localImage);
			}
			
			return true;
		}
		
		// Converts other types of images into a 24 bits-per-pixel image.
		public Bitmap get24BitsImageBW(Bitmap inImg)
		{
			if (inImg == null) 
			{
				return null;
			}
		
			if (inImg.PixelFormat == PixelFormat.Format24bppRgb)
			{
				return inImg;
			}


			imgTemp = null;
			// Pixels are read from a clone so the parameter can be reassigned to the new 24-bit
			// bitmap; the clone is disposed once copying ends.
			imgTemp = (Bitmap)inImg.Clone();
			inImg = new Bitmap(imgTemp.Width, imgTemp.Height, PixelFormat.Format24bppRgb);

			for (int x = 0; x < imgTemp.Width; x++)
			{
				for (int y = 0; y < imgTemp.Height; y++)
				{
					Color c = imgTemp.GetPixel(x, y);
					// Integer mean of the channels, truncated: R 200, G 100, B 31 gives 331 / 3 =
					// 110.
					int gray_scale = (c.R + c.G + c.B) / 3;
					inImg.SetPixel(x, y, Color.FromArgb(gray_scale, gray_scale, gray_scale));
				}
			}

			imgTemp.Dispose();

			return inImg;
		}

		// Converts other types of images into a 24 bits-per-pixel image.
		public Bitmap get24BitsImageColor(Bitmap inImg)
		{
			if (inImg == null) 
			{
				return null;
			}
		
			if (inImg.PixelFormat == PixelFormat.Format24bppRgb)
			{
				return inImg;
			}


			imgTemp = null;
			imgTemp = (Bitmap)inImg.Clone();
			inImg = new Bitmap(imgTemp.Width, imgTemp.Height, PixelFormat.Format24bppRgb);

			for (int x = 0; x < imgTemp.Width; x++)
			{
				for (int y = 0; y < imgTemp.Height; y++)
				{
					Color c = imgTemp.GetPixel(x, y);
					// Alpha is dropped; only R, G and B reach the 24-bit pixel.
					inImg.SetPixel(x, y, Color.FromArgb((int)c.R, (int)c.G, (int)c.B));
				}
			}

			imgTemp.Dispose();

			return inImg;
		}

		internal Bitmap getImage()
		{
			return localImage;
		}
		
		public Bitmap checkBitmap(Bitmap inImg)
		{
			if (inImg.PixelFormat == PixelFormat.Format24bppRgb)
			{
				return inImg;
			}


			imgTemp = null;
			imgTemp = (Bitmap)inImg.Clone();
			inImg = new Bitmap(imgTemp.Width, imgTemp.Height, PixelFormat.Format24bppRgb);

			for (int x = 0; x < imgTemp.Width; x++)
			{
				for (int y = 0; y < imgTemp.Height; y++)
				{
					Color c = imgTemp.GetPixel(x, y);
					int gray_scale = (c.R + c.G + c.B) / 3;
					inImg.SetPixel(x, y, Color.FromArgb(gray_scale, gray_scale, gray_scale));
				}
			}

			imgTemp.Dispose();

			return inImg;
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
