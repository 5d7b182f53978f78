/*
 * Crops empty margins from an image. First it sets the threshold, edge and clean-up filters on
 * imgLow according to the SkipEmptySpaceType setting. Then it runs setImage and process, reads the
 * detected borders as percentages, and cuts the layer's working bitmap a.gbImg.tmpImage_Whitespace
 * through a.iroi. Types 1 and 3 fix the threshold at 5 and types 2 and 4 fix it at 1, each with
 * edge filter 0, and they write those values back into the layer settings. Types 5 and 6 use the
 * stored settings instead.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
internal class ImageWhiteBorder : ImageWhiteBorderParameter
{
private bool canPrint = false;

public ImageWhiteBorder(ImagePreProcessingLayer a1)
 : base(a1)
{

}


/// <summary>
/// A null image, type 0 or an unknown type returns the input as given.
/// </summary>
public Bitmap getSkipEmptySpaceImage(Bitmap bImg)
{
	int type = a.getSkipEmptySpaceType();
	
	if(bImg == null)
	{
		appendText("ImagePreprocessing.ImageWhiteBoder: input image fails!\n");
		return bImg;
	}
	
	if(type == 0)
	{
		return bImg;
	}
	else if(type == 1)
	{
		imgLow.setThresholdFilter(5);
		a.SkipEmptySpaceThresholdFilter = 5;
		
		imgLow.setEdgeFilter(0);
		a.SkipEmptySpaceEdgeFilter = 0;

		imgLow.setCleanUpFilter(0);
	
		if(canPrint)
		{
			appendText("1. Light Background\n");
		}
		return getSkipEmptySpace(bImg);
	}
	else if(type == 2)
	{
		imgLow.setThresholdFilter(1);
		a.SkipEmptySpaceThresholdFilter = 1;
		
		imgLow.setEdgeFilter(0);
		a.SkipEmptySpaceEdgeFilter = 0;

		imgLow.setCleanUpFilter(0);
		return getSkipEmptySpace(bImg);
	}
	else if(type == 3)
	{
		imgLow.setThresholdFilter(5);
		a.SkipEmptySpaceThresholdFilter = 5;
		
		imgLow.setEdgeFilter(0);
		a.SkipEmptySpaceEdgeFilter = 0;

		imgLow.setCleanUpFilter(0);
		return getSkipEmptySpace(bImg);
	}
	else if(type == 4)
	{
		imgLow.setThresholdFilter(1);
		a.SkipEmptySpaceThresholdFilter = 1;
		
		imgLow.setEdgeFilter(0);
		a.SkipEmptySpaceEdgeFilter = 0;

		imgLow.setCleanUpFilter(0);
		return getSkipEmptySpace(bImg);
	}
	else if(type == 5)
	{
		imgLow.setThresholdFilter(a.SkipEmptySpaceThresholdFilter);
		imgLow.setEdgeFilter(a.SkipEmptySpaceEdgeFilter);
		imgLow.setCleanUpFilter(0);

		return getSkipEmptySpace(bImg);
	}
	else if(type == 6)
	{
		imgLow.setThresholdFilter(a.SkipEmptySpaceThresholdFilter);
		imgLow.setEdgeFilter(a.SkipEmptySpaceEdgeFilter);
		imgLow.setCleanUpFilter(0);

		return getSkipEmptySpace(bImg);
	}
	
	return bImg;
}


/// <summary>
/// Border percentages become pixel positions. With a width of 200, X1 of 10 and X2 of 90, x is 20
/// and the crop width is 180 - 20 + 2 = 162. The +2 widens the crop by two pixels, and negative
/// sizes are raised to 0.
/// </summary>
private Bitmap getSkipEmptySpace(Bitmap bImg)
{
	bool p = setImage(bImg);
	if(p == false)
	{
		return bImg;
	}
	
	p = process();
	if(p == false)
	{
		return bImg;
	}
	
	int x, y, h, w;
	int newX, newY, newH, newW;
	
	try
	{
		int emptyRate = 0;
		
		w = a.gbImg.tmpImage_Whitespace.Width;
		h = a.gbImg.tmpImage_Whitespace.Height;

		emptyRate = getEmptyBorderX1();
		x = w * emptyRate/100;

		emptyRate = getEmptyBorderY1();
		y = h * emptyRate/100;

		emptyRate = getEmptyBorderX2();
		newW = w * emptyRate/100;

		emptyRate = getEmptyBorderY2();
		newH = h * emptyRate/100;

		newX = newW - x + 2;
		newY = newH - y + 2;
		
		if(newX < 0)
			newX = 0;
		if(newY < 0)
			newY = 0;
		if(a.canPrint)
			appendText("White Border:\n (x, y, w, h) = (" + x + ", " + y + ", " + newX + ", " + newY + ")\n");
		// The cropped result replaces a.gbImg.tmpImage_Whitespace and is returned, so a later call
		// overwrites what an earlier caller received there.
		a.gbImg.tmpImage_Whitespace = a.iroi.getImage(a.gbImg.tmpImage_Whitespace, x, y, newX, newY);
	}
	catch(Exception e)
	{
		appendText(e.ToString() + "\n");
		return bImg;
	}
	
	return a.gbImg.tmpImage_Whitespace;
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
