/*
 * Exposes a facade over an ImagePreProcessingLayer that the constructor builds and hands this
 * object. Each setting accessor forwards to that layer, and each image operation goes either to
 * the layer or to one of its helper objects (iroimgp, imgbc, imgrdc, imgrdbw, imgwb, imgps). Text
 * output goes to a MessageWindow wrapped around the caller's RichTextBox, and helper classes reach
 * it through appendText and setText here. Loading a file takes two steps, storing the path and
 * then loading it, which getPlainImage(String) chains. getROIImagePixel chains the layer's set,
 * process and get steps in the same way, and both chains return null at the first failing step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Peldador.TransApplet70.Helper70;
namespace Peldador.TransApplet70.ImagePreProcessing70
{
public class ImagePreProcessing70 : I_ImagePreProcessing70
{
// RichText Box to get the message
public MessageWindow msg;

private ImagePreProcessingLayer imgppl;

private Bitmap initImg;

internal bool isWindowsVersion = true;

private string strImagePath = "";
public string message = "Peldador.TransApplet.ImagePreprocessing70";

public ImagePreProcessing70(RichTextBox dis)
{
	// msg is set before the layer receives this object, so anything that reaches the message
	// window through this object from then on finds it in place.
	msg = new MessageWindow(dis);
	imgppl = new ImagePreProcessingLayer(this);
	
}

public int getMaskX()
{
	return imgppl.MaskX;
}
public void setMaskX(int x)
{
	imgppl.MaskX = x;
}
public int getMaskY()
{
	return imgppl.MaskY;
}
public void setMaskY(int x)
{
	imgppl.MaskY = x;
}
public int getMaskW()
{
	return imgppl.MaskW;
}
public void setMaskW(int x)
{
	imgppl.MaskW = x;
}
public int getMaskH()
{
	return imgppl.MaskH;
}
public void setMaskH(int x)
{
	imgppl.MaskH = x;
}
public int getMaskType()
{
	return imgppl.MaskType;
}
public void setMaskType(int x)
{
	imgppl.MaskType = x;
}

public int getBorderCut()
{
	return imgppl.getBorderCut();
}
public void setBorderCut(int x)
{
	imgppl.setBorderCut(x);
}
public int getStickShift()
{
	return imgppl.StickShift;
}
public void setStickShift(int x)
{
	imgppl.StickShift = x;
}

public void setSkipEmptySpaceType(int x)
{
	imgppl.setSkipEmptySpaceType(x);
}
public int getSkipEmptySpaceType()
{
	return imgppl.getSkipEmptySpaceType();
}
public void setSkipEmptySpacePercentage(int x)
{
	imgppl.setSkipEmptySpacePercentage(x);
}
public int getSkipEmptySpacePercentage()
{
	return imgppl.getSkipEmptySpacePercentage();
}

public void setSkipEmptySpaceThresholdFilter(int x)
{
	imgppl.SkipEmptySpaceThresholdFilter = x;
}
public int getSkipEmptySpaceThresholdFilter()
{
	return imgppl.SkipEmptySpaceThresholdFilter;
}
public void setSkipEmptySpaceEdgeFilter(int x)
{
	imgppl.SkipEmptySpaceEdgeFilter = x;
}
public int getSkipEmptySpaceEdgeFilter()
{
	return imgppl.SkipEmptySpaceEdgeFilter;
}

/// <summary>
/// A null path clears strImagePath, so a later processPlainImage call stops at its empty-path check
/// instead of using a stale path.
/// </summary>
private bool setPlainImage(String imgPath)
{
	if(imgPath == null)
	{
		strImagePath = "";
		return false;
	}
	strImagePath = imgPath;
	
	return true;
}

/// <summary>
/// Loads strImagePath into initImg. If the Bitmap constructor throws, for example on a missing file
/// or an unreadable format, the path and the exception are logged and false is returned, and
/// initImg keeps whatever bitmap it held before.
/// </summary>
private bool processPlainImage()
{
	if(strImagePath.Equals(""))
	{
	   return false;
	}
	try
	{
		initImg = new Bitmap(strImagePath);
	}
	catch(Exception e)
	{
		appendText("Image error: " + strImagePath + "\n" + e.ToString() + "\n");
		return false;
	}

	if(initImg == null)
	{
		return false;
	}
	return true;
}
/// <summary>
/// Returns the bitmap from the last successful load, with no new read from disk.
/// </summary>
private Bitmap getPlainImage()
{
	return initImg;	
}
/// <summary>
/// Each call with a valid path loads a new Bitmap from disk. A null path, an empty path or a failed
/// load gives null, so callers must check the result.
/// </summary>
public Bitmap getPlainImage(String imgPath)
{
	bool p = setPlainImage(imgPath);
	if(p == false)
	{
		return null;
	}
	p = processPlainImage();
	if(p == false)
	{
		return null;
	}
	return initImg;
}

public Bitmap get24BitsImage(Bitmap bImg)
{
	return imgppl.get24BitsImage(bImg);
}
public Bitmap get24BitsImageColor(Bitmap bImg)
{
	return imgppl.get24BitsImageColor(bImg);
}
private bool setROIImage(Bitmap bImg, int x, int y, int w, int h)
{
	return imgppl.setROIImage(bImg, x, y, w, h);
}

private bool processROIImage()
{	
	return imgppl.processROIImage();

}
private Bitmap getROIImage()
{	
	return imgppl.getROIImage();
}
/// <summary>
/// Returns null if the layer rejects the region in setROIImage or fails in processROIImage.
/// Otherwise it returns the region the layer cut out.
/// </summary>
public Bitmap getROIImagePixel(Bitmap bImg, int x, int y, int w, int h)
{
	bool p = setROIImage(bImg,  x,  y,  w,  h);
	if(p == false)
	{
		return null;
	}
	p = processROIImage();
	if(p == false)
	{
		return null;
	}
	return getROIImage();
}
/// <summary>
/// Unlike the pixel variant, this passes the percentage values straight to the layer's iroimgp
/// helper in one call, with no separate set and process steps.
/// </summary>
public Bitmap getROIImagePercent(Bitmap bImg, int x, int y, int w, int h)
{
	return imgppl.iroimgp.getROIImagePercent(bImg, x, y, w, h);
}

public Bitmap getBorderCutImage(Bitmap bImg)
{
	return imgppl.imgbc.getBorderCutImage(bImg);
}

public Bitmap getStickShiftImageColor(Bitmap bImg)
{
	return imgppl.imgrdc.getStickShiftImageColor(bImg);
}
public Bitmap getStickShiftImageBlackAndWhite(Bitmap bImg)
{
	return imgppl.imgrdbw.getStickShiftImage(bImg);
}

public Bitmap getSkipEmptySpaceImage(Bitmap bImg)
{
	return imgppl.imgwb.getSkipEmptySpaceImage(bImg);
}

public int getFixedPixelSizeW()
{
	return imgppl.FixedPixelSizeW;
}
public void setFixedPixelSizeW(int x)
{
	imgppl.FixedPixelSizeW = x;
}
public int getFixedPixelSizeH()
{
	return imgppl.FixedPixelSizeH;
}
public void setFixedPixelSizeH(int x)
{
	imgppl.FixedPixelSizeH = x;
}

public Bitmap getImageInPixelSize(Bitmap bImg, int w, int h)
{
	return imgppl.imgps.getImageInPixelSize(bImg, w, h);
}
public Bitmap getImageSegmentInPixelSize(Bitmap bImg, int w, int h, int segmentX, int segmentY, int segmentW, int segemntH)
{
	return imgppl.imgps.getImageSegmentInPixelSize(bImg, w, h, segmentX, segmentY, segmentW, segemntH);
}

public Bitmap getPreProcessingImageColor(Bitmap bImg)
{
	return imgppl.getPreProcessingImageColor(bImg);
}
public Bitmap getPreProcessingImageBW(Bitmap bImg)
{
	return imgppl.getPreProcessingImageBW(bImg);
}
/// <summary>
/// These overloads pass an explicit region and type along with the image, instead of relying only
/// on the mask values stored through the setters above.
/// </summary>
public Bitmap getPreProcessingImageBW(Bitmap bImg, int x1, int y1, int w1, int h1, int type1)
{
	return imgppl.getPreProcessingImageBW(bImg, x1, y1, w1, h1, type1);
}

public Bitmap getPreProcessingImageColor(Bitmap bImg, int x1, int y1, int w1, int h1, int type1)
{
	return imgppl.getPreProcessingImageColor(bImg, x1, y1, w1, h1, type1);
}

public String getInfomation()
{
	return "Peldador.TransApplet";
}
public String toString()
{
	return "http://vendor.example";
}

public string getMessage()
{
	return message;
}

public void setMessage(string s)
{
	message = s;
}
public void ReFresh()
{
 	msg.ReFresh();
}
/// <summary>
/// Internal entry point that the helper classes call as a.a.appendText to write to the shared
/// message window.
/// </summary>
internal void appendText(string s)
{
	msg.appendText(s);
} 
internal void setText(string s)
{
	msg.setText(s);
}
}
}
