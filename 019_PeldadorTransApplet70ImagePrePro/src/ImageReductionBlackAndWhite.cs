/*
 * Shrinks an image by an integer divisor taken from the StickShift setting, capped by the image's
 * shorter side. The resize method is chosen by the private style field: a GDI+ thumbnail, Graphics
 * scaling, or nearest-pixel sampling. Results are also kept in the fields myThumbnail and
 * outputBitmap, which every call shares. Errors are logged through the facade, and the input
 * bitmap is returned unchanged.
 */
using System;
using System.Drawing;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
internal class ImageReductionBlackAndWhite
{
internal ImagePreProcessingLayer a;

private int style = 0; //0, GetThumb, 1; scaled, 2, pixels
private int colorSelection = 0; // 0 is 24RGB

private int region1 = 300;
private int region2 = 600;
private int region3 = 900;
private int region4 = 1200;

private Bitmap myThumbnail;
private Bitmap outputBitmap;
private Graphics g;

public ImageReductionBlackAndWhite(ImagePreProcessingLayer a1)
{
	a = a1;
}

/// <summary>
/// Caps StickShift by the shorter side. Below 300 it gives 0, below 600 at most 1, below 900 at
/// most 2, below 1200 at most 3, and otherwise StickShift unchanged. For example, 800x1000 with
/// StickShift 4 uses 800 and returns 2.
/// </summary>
private int getRFactor(int Width, int Height)
{
	int re = a.StickShift;
	if(re == 0)
	{
		return 0;
	}
	Width = Math.Min(Width, Height);
	if(Width < region1)
	{
		return 0;
	}
	if(Width < region2)
	{
		if(re > 1)
		{
			re = 1;
		}
		return re;
	}
	if(Width < region3)
	{
		if(re > 2)
		{
			re = 2;
		}
		return re;
	}
	if(Width < region4)
	{
		if(re > 3)
		{
			re = 3;
		}
	}
	return re;
}
/// <summary>
/// Divides by rfactor + 1, so 0 keeps the size. With rfactor 2, 800x1000 becomes 266x333.
/// </summary>
private int getNewW(int Width, int rfactor)
{
	return (Width/(rfactor + 1));
}
private int getNewH(int Height, int rfactor)
{
	return (Height/(rfactor + 1));
}

/// <summary>
/// StickShift 0, or a value above MAXImageReduction, returns the same bitmap object. A small image
/// still gets resampled at its own size when rfactor is 0.
/// </summary>
internal Bitmap getStickShiftImage(Bitmap inputImage)
{
	if(a.StickShift == 0)
	{
		return inputImage;
	}
	if(a.StickShift > a.MAXImageReduction)
	{
		return inputImage;
	}
	
	int rfactor = getRFactor(inputImage.Width, inputImage.Height);
	
	
	int h = getNewW(inputImage.Width, rfactor);
	int v = getNewH(inputImage.Height, rfactor);
	if(a.canPrint)
	    appendText(" (w, h ) = (" + h + ", " + v + ")\n");
	   
	if(style == 0) //Thumb
	{
		return GetThumb(inputImage, h, v);
	}
	else if(style == 1)
	{
		return getScaledImage(inputImage, h, v);
	}
	else if(style == 2)
	{
		return getScaledImagePixels(inputImage, h, v);
	}

	return GetThumb(inputImage, h, v);
}
/// <summary>
/// Always returns false, so GetThumbnailImage is never asked to abort.
/// </summary>
private bool ThumbnailCallback()
{
	return false;
}

private Bitmap GetThumb(Bitmap myBitmap, int x, int y)
{
    Image.GetThumbnailImageAbort myCallback = 
    new Image.GetThumbnailImageAbort(ThumbnailCallback);

    myThumbnail = null;
    myThumbnail = (Bitmap)(myBitmap.GetThumbnailImage(x, y, myCallback,IntPtr.Zero));

    return myThumbnail;
}

/// <summary>
/// A non-positive target size returns the input. Otherwise the whole source rectangle is drawn into
/// a new w by h 24-bit RGB bitmap.
/// </summary>
private Bitmap getScaledImage(Bitmap myBitmap, int w, int h)
{
	outputBitmap = null;
	
	if(w <= 0 || h <= 0)
	{
		return myBitmap;
	}
	try
	{
		if(colorSelection == 0)
		{
	  		outputBitmap=new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
		}
		else
		{
	  		outputBitmap=new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
		}		
    	Rectangle OriginalSize = new Rectangle(0, 0, myBitmap.Width, myBitmap.Height);
    	Rectangle ScaleToSize = new Rectangle(0, 0, w, h);
		g = null;  
		g = Graphics.FromImage(outputBitmap);
    	g.DrawImage(myBitmap, ScaleToSize, OriginalSize, GraphicsUnit.Pixel);
		g.Dispose();
    }
	catch(Exception e)
	{
		appendText(e.ToString() + "\n");
		return myBitmap;
	}
    return outputBitmap;
}



/// <summary>
/// Nearest-pixel reduction with integer steps. The source is sampled at x*Xscale and y*Yscale, so a
/// width of 1000 reduced to 333 reads every third column from 0 to 996. Targets larger than the
/// source are refused and the input is returned.
/// </summary>
private Bitmap getScaledImagePixels(Bitmap myBitmap, int w, int h)
{

	if(w <= 0 || h <= 0)
	{
		return myBitmap;
	}
	if(w > myBitmap.Width || h > myBitmap.Height)
	{
		return myBitmap;
	}

	outputBitmap = null;

	
	int Xscale, Yscale;
	
	Xscale = myBitmap.Width/w;
	Yscale = myBitmap.Height/h;
	
	int y, x;

	try
	{
       
		if(colorSelection == 0)
		{
	  		outputBitmap=new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
		}
		else
		{
	  		outputBitmap=new Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
		}

		for(x = 0; x < w; x++)
		{
			for(y = 0; y < h; y++)
			{
				outputBitmap.SetPixel(x, y, myBitmap.GetPixel(x*Xscale, y*Yscale));
			}
		}


    }
	catch(Exception e)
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
