/*
 * Stores the preprocessing settings as integers and keeps a back reference to the facade. Every
 * property setter repairs bad input instead of throwing, but the repair differs by setting. Some
 * reset to a default: BorderCut 60 becomes 0, MaskType 3 becomes 0, SkipEmptySpaceThresholdFilter
 * 30 becomes 5. Others clamp to the nearest bound: SkipEmptySpacePercentage 70 becomes 50, and
 * StickShift 9 becomes MAXImageReduction, which is 5.
 */
namespace Peldador.TransApplet70.ImagePreProcessing70
{
internal class ImagePreProcessingData
{
internal ImagePreProcessing70 a;


private int maskX;
private int maskY;
private int maskW;
private int maskH;
private int maskType;
private int borderCut;

/// <summary>
/// Upper bound for StickShift. ImageReductionBlackAndWhite also reads it to skip reduction.
/// </summary>
internal int MAXImageReduction = 5;
private int stickShift;

private int skipEmptySpaceType;
private int skipEmptySpacePercentage;
private int skipEmptySpaceEdgeFilter;
private int MAXSkipEmptySpaceType = 6;
/// <summary>
/// Starts at 5, the same value the setter falls back to for out-of-range input.
/// </summary>
private int skipEmptySpaceThresholdFilter = 5;

private int fixedPixelSizeW;
private int fixedPixelSizeH;

public ImagePreProcessingData(ImagePreProcessing70 a1)
{
	a = a1;
}

/// <summary>
/// Values from 0 to 50 are kept, and anything else resets to 0, so 51 gives 0 rather than 50.
/// </summary>
internal int BorderCut
{
	get
	{
		return borderCut;
	}
	set
	{
		if(value >= 0 && value <= 50)
		{
			borderCut = value;
		}
		else
		{
			borderCut = 0;
		}
	}
}
/// <summary>
/// Accepts 1 to MAXSkipEmptySpaceType (6). Zero, negatives and values above 6 all become 0.
/// </summary>
internal int SkipEmptySpaceType
{
	get
	{
		return skipEmptySpaceType;
	}
	set
	{
		if(value <= 0)
		{
			skipEmptySpaceType = 0;
		}
		else if(value > MAXSkipEmptySpaceType)
		{
			skipEmptySpaceType = 0;
		}
		else
		{
			skipEmptySpaceType = value;
		}
	}
}
internal int SkipEmptySpaceThresholdFilter
{
	get
	{
		return skipEmptySpaceThresholdFilter;
	}
	set
	{
		if(value <= 0)
		{
			skipEmptySpaceThresholdFilter = 5;
		}
		else if(value > 29)
		{
			skipEmptySpaceThresholdFilter = 5;
		}
		else
		{
			skipEmptySpaceThresholdFilter = value;
		}
	}
}
/// <summary>
/// Accepts 1 to 18. Anything else, including 19, becomes 0.
/// </summary>
internal int SkipEmptySpaceEdgeFilter
{
	get
	{
		return skipEmptySpaceEdgeFilter;
	}
	set
	{
		if(value <= 0)
		{
			skipEmptySpaceEdgeFilter = 0;
		}
		else if(value > 18)
		{
			skipEmptySpaceEdgeFilter = 0;
		}
		else
		{
			skipEmptySpaceEdgeFilter = value;
		}
	}
}
internal int SkipEmptySpacePercentage
{
	get
	{
		return skipEmptySpacePercentage;
	}
	set
	{
		if(value < 0)
		{
			skipEmptySpacePercentage = 0;
		}
		else if(value > 50)
		{
			skipEmptySpacePercentage = 50;
		}
		else
		{
			skipEmptySpacePercentage = value;
		}
	}
}
/// <summary>
/// Negative values become 0. There is no upper bound, so the mask may lie outside the image.
/// </summary>
internal int MaskX
{
	get
	{
		return maskX;
	}
	set
	{
		if(value > 0)
		{
			maskX = value;
		}
		else
		{
			maskX = 0;
		}
	}
}

internal int MaskY
{
	get
	{
		return maskY;
	}
	set
	{
		if(value > 0)
		{
			maskY = value;
		}
		else
		{
			maskY = 0;
		}
	}
}
internal int MaskW
{
	get
	{
		return maskW;
	}
	set
	{
		if(value > 0)
		{
			maskW = value;
		}
		else
		{
			maskW = 0;
		}
	}
}
internal int MaskH
{
	get
	{
		return maskH;
	}
	set
	{
		if(value > 0)
		{
			maskH = value;
		}
		else
		{
			maskH = 0;
		}
	}
}
internal int MaskType
{
	get
	{
		return maskType;
	}
	set
	{
		if(value >= 0 && value <= 2)
		{
			maskType = value;
		}
		else
		{
			maskType = 0;
		}
	}
}
/// <summary>
/// Values from 1 to 4 are kept, anything at or above MAXImageReduction becomes 5, and values of 0
/// or below become 0.
/// </summary>
internal int StickShift
{
	get
	{
		return stickShift;
	}
	set
	{
		if(value <= 0)
		{
			stickShift = 0;
		}
		else if(value >= MAXImageReduction)
		{
			stickShift = MAXImageReduction;
		}
		else
		{
			stickShift = value;
		}
	}
}

/// <summary>
/// Non-positive widths become 0. FixedPixelSizeH below follows the same rule.
/// </summary>
internal int FixedPixelSizeW
{
	get
	{
		return fixedPixelSizeW;
	}
	set
	{
		if(value <= 0)
		{
			fixedPixelSizeW = 0;
		}
		else
		{
			fixedPixelSizeW = value;
		}
	}
}
internal int FixedPixelSizeH
{
	get
	{
		return fixedPixelSizeH;
	}
	set
	{
		if(value <= 0)
		{
			fixedPixelSizeH = 0;
		}
		else
		{
			fixedPixelSizeH = value;
		}
	}
}
}
}
