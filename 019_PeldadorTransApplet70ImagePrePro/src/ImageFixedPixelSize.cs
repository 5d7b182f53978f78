/*
 * Resamples a bitmap into a new 24-bit bitmap of exactly w by h pixels, from either the whole
 * source or one rectangular segment of it, by drawing it with GDI+ scaling. Any exception, such as
 * a non-positive size or a null source, is logged through the layer and turned into a null return.
 */
using System;
using System.Drawing;
using Peldador.TransApplet70.ImageProcessing70;
using Peldador.TransApplet70.ReductionFilter70;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
	internal class ImageFixedPixelSize
	{
		internal ImagePreProcessingLayer a;
		private Bitmap b;
		private Graphics g;

		public ImageFixedPixelSize(ImagePreProcessingLayer a1)
		{
			a = a1;
		}

		public Bitmap getImageInPixelSize(Bitmap bInput, int w, int h)
		{
	        Rectangle  destRect;
	        int srcX, srcY, srcW, srcH;
	        
			
			try 
			{
				b 				= null;
				b				= new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
	
				g 				= null;
				g				= Graphics.FromImage(b);
				destRect		= new Rectangle(0, 0, b.Width, b.Height);
				
				srcX			= 0;
				srcY			= 0;
				srcW			= bInput.Width;
				srcH			= bInput.Height;
			
				// The whole source is stretched to fill the target, so aspect ratio is not kept:
				// 400×200 into 100×100 shrinks width by 4 and height by 2.
				g.DrawImage(bInput, destRect, srcX, srcY, srcW, srcH, GraphicsUnit.Pixel);
				
				return b;
				
			} catch (Exception e) 
			{
				a.a.appendText(e.ToString() + "\n");
				return null;
			} 
			
		} // end of getImageInPixels
		
	
		public Bitmap getImageSegmentInPixelSize(Bitmap bInput, 
												 int w, int h, 
												 int segmentX, int segmentY, int segmentW, int segemntH)
		{
	        Rectangle  destRect;
	        int srcX, srcY, srcW, srcH;
	        
			
			try 
			{
				g 				= null;
				b 				= null;
				b				= new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
	
				g 				= Graphics.FromImage(b);
				destRect		= new Rectangle(0, 0, b.Width, b.Height);
				
				srcX			= segmentX;
				srcY			= segmentY;
				srcW			= segmentW;
				srcH			= segemntH;
			
				// Only the segment rectangle of the source is read and stretched to w by h.
				g.DrawImage(bInput, destRect, srcX, srcY, srcW, srcH, GraphicsUnit.Pixel);
				
				return b;
				
			} catch (Exception e) 
			{
				a.a.appendText(e.ToString() + "\n");
				return null;
			} 
			
		} // end of getImageSegmentInPixels
	}
}
