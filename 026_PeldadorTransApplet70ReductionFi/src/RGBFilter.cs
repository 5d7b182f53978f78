/*
 * Splits a bitmap fetched through the translation layer into per-pixel red, green, blue and
 * average arrays. getArrayR drives the work: getArray reads the image, GetPixelsOriginal fills
 * pixData, and colorToRGB unpacks each packed value. getArrayG and getArrayB only return arrays
 * left by an earlier getArrayR call.
 */
using System;
using System.Drawing;

namespace Peldador.TransApplet70.ReductionFilter70
{
	/// <summary>
	/// as the name suggests, this class gets the image from Translayer and
	/// write the data in R,G,B,Avg, four variables, for further analysis
	/// </summary>
	internal class RGBFilter
	{
		private  abmTranslationLayer a;
		/**
	* Local width
	*/
		private  int width;

		/**
		 * Local height
		 */
		private  int height;
		/**
		 * Local pixels array
		 */
		protected   int [] pixData;

		protected   int [] pixelsR;
		protected   int [] pixelsG;
		protected   int [] pixelsB;
		protected   int [] pixelsAvg;

		bool canPrint=false;

		internal RGBFilter(abmTranslationLayer a1)
		{
			a=a1;
		}


		public  int [] getArrayR()
		{
			// Each call re-reads the image and rebuilds all four arrays.
			bool flg=getArray();
			if(flg==false)
			{
				pixelsR=null;
				pixelsG=null;
				pixelsB=null;
				return null;
			}
			return pixelsR;
		}

		public   int [] getArrayG()
		{
			return pixelsG;
		}

		public   int [] getArrayB()
		{
			return pixelsB;
		}

		public  bool getArray()
		{

			// Get the image.
			Bitmap img = a.a.getImage();
			if(img==null)
			{
				return false;
			}

			try
			{
				width=img.Width;
				height=img.Height;

				// Its result is ignored; a null pixData makes colorToRGB throw for a nonempty
				// image, and the catch returns false.
				GetPixelsOriginal(img, 0,0, width, height);
				colorToRGB();
			}
			catch(Exception e)
			{
				a.a.setMessage(e.ToString()+"\n");
				return false;
			}
			return true;
		}


		protected  bool GetPixelsOriginal(Bitmap img, int x, int y, int w, int h)
		{

			if(canPrint)
			{
				a.a.setMessage("GetPixelsOriginal\n");
			}
			pixData=PixelGrabber.getPixelsColor(img);

			if(pixData!=null)
			{
				return true;
			}
			return false;
		}


		protected  void colorToRGB()
		{

			if(canPrint)
			{
				a.a.setMessage("colorToRGB\n");
			}
			int r,g,b;
			int i=0;
			// pixData must hold at least width*height entries, or indexing throws.
			int size=width*height;
			pixelsR=new int[size];
			pixelsG=new int[size];
			pixelsB=new int[size];
			pixelsAvg=new int[size];

			for (i=0; i < size; i++)
			{
				int color = pixData [i];
				// Example: 0x00C08040 gives r=192, g=128, b=64, avg=384/3=128; bits above 24 are
				// dropped.
				r = (color >> 16) & 0xff;
				g = (color >> 8) & 0xff;
				b = color & 0xff;
				int avg = (r + g + b) / 3;
				pixelsR[i]=r;
				pixelsG[i]=g;
				pixelsB[i]=b;
				pixelsAvg[i]=avg;

			}

		}

	}
}
