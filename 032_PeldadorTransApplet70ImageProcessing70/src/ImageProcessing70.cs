using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Peldador.TransApplet70.ImageProcessing70
{
/// <summary>
/// Image processing filter: edge filter, threshold filter and clean-up filter.
/// The 24 bits image given to setImage is changed in place: objects become
/// black, background white.
/// </summary>
public class ImageProcessing70
{
private Bitmap localImage;
private string message = "Peldador.TransApplet70.ImageProcessing70";

// 0: no edge filter; 1..18: edge over a distance of edgeFilter pixels
private int edgeFilter;
// 1..29: a pixel is an object when its darkness (255-grey) >= 8 * thresholdFilter
private int thresholdFilter = 5;
// 0: no clean-up; 1..8: an object pixel with fewer object neighbours is removed
private int cleanUpFilter;
// 0: once; 1: edge, threshold and clean-up filters run twice
private int doubleImageProcessing;

private int r1, r2 = 128, r3 = 2;
private int g1, g2 = 128, g3 = 2;
private int b1, b2 = 128, b3 = 2;

public ImageProcessing70()
{
}

public void setImage(Bitmap b)
{
	localImage = b;
}

public string getMessage()
{
	return message;
}

// Converts other types of images into a 24 bits-per-pixel image.
public Bitmap checkBitmap(Bitmap inImg)
{
	if (inImg == null)
	{
		return null;
	}
	if (inImg.PixelFormat == PixelFormat.Format24bppRgb)
	{
		return inImg;
	}

	Bitmap outImg = new Bitmap(inImg.Width, inImg.Height, PixelFormat.Format24bppRgb);
	Graphics g = Graphics.FromImage(outImg);
	g.DrawImage(inImg, 0, 0, inImg.Width, inImg.Height);
	g.Dispose();
	return outImg;
}

public bool imageProcess()
{
	if (localImage == null)
	{
		message = "ImageProcessing70: no image!";
		return false;
	}
	if (localImage.PixelFormat != PixelFormat.Format24bppRgb)
	{
		message = "ImageProcessing70: the image is not a 24 bits image!";
		return false;
	}

	int w = localImage.Width;
	int h = localImage.Height;
	Rectangle rect = new Rectangle(0, 0, w, h);
	BitmapData data = localImage.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
	int stride = data.Stride;
	byte[] bytes = new byte[stride * h];
	Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);

	int[] grey = new int[w * h];
	for (int y = 0; y < h; y++)
	{
		for (int x = 0; x < w; x++)
		{
			int k = y * stride + 3 * x;
			grey[y * w + x] = (bytes[k] + bytes[k + 1] + bytes[k + 2]) / 3;
		}
	}

	grey = process(grey, w, h);
	if (doubleImageProcessing == 1)
	{
		grey = process(grey, w, h);
	}

	for (int y = 0; y < h; y++)
	{
		for (int x = 0; x < w; x++)
		{
			int k = y * stride + 3 * x;
			byte c = (byte)grey[y * w + x];
			bytes[k] = c;
			bytes[k + 1] = c;
			bytes[k + 2] = c;
		}
	}
	Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
	localImage.UnlockBits(data);

	message = "ImageProcessing70: done!";
	return true;
}

private int[] process(int[] grey, int w, int h)
{
	if (edgeFilter > 0)
	{
		grey = edge(grey, w, h);
	}
	grey = threshold(grey, w, h);
	if (cleanUpFilter > 0)
	{
		grey = cleanUp(grey, w, h);
	}
	return grey;
}

// Edge filter: the grey differences between the pixels edgeFilter steps to the
// left and right, and above and below; edges dark, flat areas white.
private int[] edge(int[] grey, int w, int h)
{
	int d = edgeFilter;
	int[] result = new int[w * h];
	for (int y = 0; y < h; y++)
	{
		for (int x = 0; x < w; x++)
		{
			int x1 = Math.Max(x - d, 0);
			int x2 = Math.Min(x + d, w - 1);
			int y1 = Math.Max(y - d, 0);
			int y2 = Math.Min(y + d, h - 1);
			int gx = grey[y * w + x2] - grey[y * w + x1];
			int gy = grey[y2 * w + x] - grey[y1 * w + x];
			int m = Math.Abs(gx) + Math.Abs(gy);
			if (m > 255)
			{
				m = 255;
			}
			result[y * w + x] = 255 - m;
		}
	}
	return result;
}

// Threshold filter: objects black, background white.
private int[] threshold(int[] grey, int w, int h)
{
	int level = 8 * thresholdFilter;
	int[] result = new int[w * h];
	for (int i = 0; i < w * h; i++)
	{
		if (255 - grey[i] >= level)
		{
			result[i] = 0;
		}
		else
		{
			result[i] = 255;
		}
	}
	return result;
}

// Clean-up filter: removes black pixels with fewer than cleanUpFilter black neighbours.
private int[] cleanUp(int[] grey, int w, int h)
{
	int[] result = new int[w * h];
	for (int y = 0; y < h; y++)
	{
		for (int x = 0; x < w; x++)
		{
			result[y * w + x] = grey[y * w + x];
			if (grey[y * w + x] != 0)
			{
				continue;
			}
			int n = 0;
			for (int j = Math.Max(y - 1, 0); j <= Math.Min(y + 1, h - 1); j++)
			{
				for (int i = Math.Max(x - 1, 0); i <= Math.Min(x + 1, w - 1); i++)
				{
					if ((i != x || j != y) && grey[j * w + i] == 0)
					{
						n++;
					}
				}
			}
			if (n < cleanUpFilter)
			{
				result[y * w + x] = 255;
			}
		}
	}
	return result;
}

public void setEdgeFilter(int x)
{
	if (x >= 0 && x <= 18)
	{
		edgeFilter = x;
	}
	else
	{
		edgeFilter = 0;
	}
}
public int getEdgeFilter()
{
	return edgeFilter;
}

public void setThresholdFilter(int x)
{
	if (x >= 1 && x <= 29)
	{
		thresholdFilter = x;
	}
	else
	{
		thresholdFilter = 5;
	}
}
public int getThresholdFilter()
{
	return thresholdFilter;
}

public void setCleanUpFilter(int x)
{
	if (x >= 0 && x <= 8)
	{
		cleanUpFilter = x;
	}
	else
	{
		cleanUpFilter = 0;
	}
}
public int getCleanUpFilter()
{
	return cleanUpFilter;
}

public void setDoubleImageProcessing(int x)
{
	if (x >= 0 && x <= 1)
	{
		doubleImageProcessing = x;
	}
	else
	{
		doubleImageProcessing = 0;
	}
}
public int getDoubleImageProcessing()
{
	return doubleImageProcessing;
}

// R1, G1, B1: 0..254; R2, G2, B2: 1..255; R3, G3, B3: 0..2.
public void setR1(int x)
{
	r1 = x;
	if (r1 < 0) r1 = 0;
	if (r1 > 254) r1 = 254;
}
public int getR1()
{
	return r1;
}
public void setR2(int x)
{
	r2 = x;
	if (r2 < 1) r2 = 1;
	if (r2 > 255) r2 = 255;
}
public int getR2()
{
	return r2;
}
public void setR3(int x)
{
	r3 = x;
	if (r3 < 0) r3 = 2;
	if (r3 > 2) r3 = 2;
}
public int getR3()
{
	return r3;
}
public void setG1(int x)
{
	g1 = x;
	if (g1 < 0) g1 = 0;
	if (g1 > 254) g1 = 254;
}
public int getG1()
{
	return g1;
}
public void setG2(int x)
{
	g2 = x;
	if (g2 < 1) g2 = 1;
	if (g2 > 255) g2 = 255;
}
public int getG2()
{
	return g2;
}
public void setG3(int x)
{
	g3 = x;
	if (g3 < 0) g3 = 2;
	if (g3 > 2) g3 = 2;
}
public int getG3()
{
	return g3;
}
public void setB1(int x)
{
	b1 = x;
	if (b1 < 0) b1 = 0;
	if (b1 > 254) b1 = 254;
}
public int getB1()
{
	return b1;
}
public void setB2(int x)
{
	b2 = x;
	if (b2 < 1) b2 = 1;
	if (b2 > 255) b2 = 255;
}
public int getB2()
{
	return b2;
}
public void setB3(int x)
{
	b3 = x;
	if (b3 < 0) b3 = 2;
	if (b3 > 2) b3 = 2;
}
public int getB3()
{
	return b3;
}
}
}
