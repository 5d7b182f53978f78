/*
 * Runs the preprocessing pipeline that turns an input bitmap into the image handed on, in a fixed
 * order: conversion to 24-bit, border cut, mask, stick-shift speed-up, empty-space skipping and,
 * in the current versions, scaling to a fixed pixel size. Each step is switched by settings
 * inherited from the base layer (BorderCut, MaskType and mask rectangle, FixedPixelSize values) or
 * read back through the owner a, and works through helper objects built once in the constructor.
 * Every step's result lands in the shared field bOutput; a null result stops the run with a logged
 * message and a null return.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

using Peldador.TransApplet70.ImageProcessing70;
using Peldador.TransApplet70.ReductionFilter70;
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet70.ImagePreProcessing70
{
	// !!! NEVER MODIFY THE FILE ImagePreProcessingLayerLow.cs, 
	// !!! ADD YOUR METHODS IN ImagePreProcessingLayer.cs IF YOU WANT TO CHANGE THE CODE !!!
	internal class ImagePreProcessingLayer: ImagePreProcessingLayerLow
	{
		internal Image24Bits	   				i24;
		internal ImageROI		   				iroi;
		
		internal ImageROIPercent   				iroimgp;
		internal ImageBorderCut					imgbc;
		internal ImageReductionBlackAndWhite	imgrdbw;
		internal ImageReductionColor			imgrdc;
		internal ImageWhiteBorder				imgwb;
		internal ImageFixedPixelSize			imgps;
	
		internal GarbageImages					gbImg;
	
		/// <summary>
		/// When true, each pipeline call logs the name of every step as it starts; off by default.
		/// </summary>
		internal bool canPrint = false;
		
		/// <summary>
		/// Holds the current step's result in every pipeline method; reset to null at the start of
		/// each call, and shared by all of them on one layer.
		/// </summary>
		private Bitmap							bOutput;

		/// <summary>
		/// Each helper gets this layer as its owner, which the shown helpers use to log through
		/// a.a; all are created once and reused by every call.
		/// </summary>
		public ImagePreProcessingLayer(ImagePreProcessing70 a1): base(a1)
		{
			i24		= new Image24Bits(this);
			iroi	= new ImageROI(this);
			
			iroimgp = new ImageROIPercent(this);
			imgbc	= new ImageBorderCut(this);
			imgrdbw = new ImageReductionBlackAndWhite(this);
			imgrdc  = new ImageReductionColor(this);
			imgwb   = new ImageWhiteBorder(this);
			imgps	= new ImageFixedPixelSize(this);

			gbImg	= new GarbageImages();
		}


		/// <summary>
		/// The pipeline only checks BorderCut for being above zero; the cut itself is done through
		/// a.getBorderCutImage.
		/// </summary>
		internal void setBorderCut(int x)
		{
			BorderCut = x;
		}
		
		internal int getBorderCut()
		{
			return BorderCut;
		}
		
		/// <summary>
		/// Any non-zero type makes the pipeline run the empty-space step through imgwb.
		/// </summary>
		internal void setSkipEmptySpaceType(int x)
		{
			SkipEmptySpaceType = x;
		}
		
		internal int getSkipEmptySpaceType()
		{
			return SkipEmptySpaceType;
		}

		// Set Skip Empty X percentage
		internal void setSkipEmptySpacePercentage(int x)
		{
			SkipEmptySpacePercentage = x;
		}
		
		// Get Skip Empty X percentage
		internal int getSkipEmptySpacePercentage()
		{
			return SkipEmptySpacePercentage;
		}

		// set the 24 bits image which will be processed.
		private bool set24BitsImage(Bitmap bImg)
		{
			return i24.setImage(bImg);
		}

		// 24 bits image process
		private bool process24BitsImage()
		{
			return i24.process();
		}

		// Get the processed 24 bits image
		private Bitmap get24BitsImage()
		{
			return i24.getImage();
		}
		
		// Get the 24 bits image of the input image
		internal Bitmap get24BitsImage(Bitmap bImg)
		{
			bool r = set24BitsImage(bImg);

            if (r == false)
	  		{
				return null;
	  		}
	
			r = process24BitsImage();

			if (r == false) 
			{
				return null;
			}

			return get24BitsImage();
		}

		// Converts other types of images into a 24 bits-per-pixel image.
		public Bitmap get24BitsImageColor(Bitmap inImg)
		{
			// Unlike get24BitsImage, keeps colour: channels are copied, not averaged.
			return i24.get24BitsImageColor(inImg);
		}
		
		// set input image for ROI with given image coordinates
		internal bool setROIImage(Bitmap bImg, int x, int y, int w, int h)
		{
			return iroi.setImage(bImg, x, y, w, h);
		}

		// processing
		internal bool processROIImage()
		{
			return iroi.process();
		}

		// Get output image
		internal Bitmap getROIImage()
		{
			return iroi.getImage();
		}

		/// <summary>
		/// Older colour pipeline: the same five steps as getPreProcessingImageColor without
		/// fixed-pixel-size scaling, and step 1 goes through get24BitsImage, so a non-24-bit input
		/// is turned gray here.
		/// </summary>
		internal Bitmap getPreProcessingImageColor_old(Bitmap bInput)
		{
			bOutput 				= null;

	        if (bInput == null)
	        {
				a.appendText("Preprocessing: Invalid Input image!\n");
				return null;
	        }
	        
	        try
	        {
	        
				// 1. convert the input image to a 24 bits image.
				if (canPrint)
				{
					a.appendText("1. 24 bits\n");
				}
				
				if (bInput.PixelFormat != PixelFormat.Format24bppRgb)
				{
					bOutput = get24BitsImage(bInput);
				} else
				{
					bOutput = bInput;
				}
			
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: 24 bits Image Conversion fails!\n");
					return null;
		        }
	        	
	        		
				// 2. Border Cut
				if (canPrint)
				{
					a.appendText("2. Border Cut\n");
				}
				
				if (BorderCut > 0)
				{
					bOutput = a.getBorderCutImage(bOutput);
				} else
				{
					bOutput = bOutput;
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Image Border Cut fails!\n");
					return null;
		        }
								
				// 3. ROI (Mask)
				if (canPrint)
				{
					a.appendText("3. Mask\n");
				}
	        	
				// MaskType 1 reads MaskX, MaskY, MaskW, MaskH as pixel coordinates, 2 as
				// percentages of the image; 0 and any other value leave the image unmasked.
				if (MaskType == 0) 
				{
					bOutput	= bOutput;
				} else if (MaskType == 1)
				{
					bOutput = a.getROIImagePixel(bOutput, MaskX, MaskY, MaskW, MaskH);
				} else if (MaskType == 2)
				{
					bOutput = a.getROIImagePercent(bOutput, MaskX, MaskY, MaskW, MaskH);
				} else
				{
					bOutput = bOutput;
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Image Mask fails!\n");
					return null;
		        }
				
				// 4. Speed Up
				if (canPrint)
				{
					a.appendText("4. Speed Up\n");
				}
				
				// Any non-zero stick-shift setting, negative ones included, runs the speed-up
				// step.
				if (a.getStickShift() == 0) 
				{
					bOutput = bOutput;
				} else 
				{
					bOutput = a.getStickShiftImageColor(bOutput);
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Image Speed Up fails!\n");
					return null;
		        }
				
				// 5. Skip Empty Space
				if (canPrint)
				{
					a.appendText("5. White space\n");
				}
				
				if (a.getSkipEmptySpaceType() == 0) 
				{
					bOutput = bOutput;
				} else 
				{
					bOutput = imgwb.getSkipEmptySpaceImage(bOutput);
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Skip Empty Space fails!\n");
					return null;
		        }
		        
	        } catch (Exception e)
	        {
				// The exception is logged but not rethrown; the method then returns bOutput as
				// left by the last finished step, or null if the first step threw.
				a.appendText(e.ToString() + "\n");
	        }
	        
			return bOutput;
		}
		
		/// <summary>
		/// Older black-and-white pipeline, the same five steps as getPreProcessingImageColor_old
		/// without fixed-size scaling.
		/// </summary>
		internal Bitmap getPreProcessingImageBW_old(Bitmap bInput)
		{
	        bOutput = null;
	        
	        if (bInput == null)
	        {
				a.appendText("Preprocessing: Invalid Input image!\n");
				return null;
	        }
	        
	        try
	        {
	        
				// 1. convert the input image to a 24 bits image.
				if (canPrint)
				{
					a.appendText("1. 24 bits\n");
				}
				
				if (bInput.PixelFormat != PixelFormat.Format24bppRgb)
				{
					bOutput 		= get24BitsImage(bInput);
				} else
				{
					bOutput =  bInput;
				}
			
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: 24 bits Image Conversion fails!\n");
					return null;
		        }
	        	
	        		
				// 2. Border Cut
				if (canPrint)
				{
					a.appendText("2. Border Cut\n");
				}
				
				if (BorderCut > 0)
				{
					bOutput = a.getBorderCutImage(bOutput);
				} else
				{
					bOutput = bOutput;
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Image Border Cut fails!\n");
					return null;
		        }
								
				// 3. ROI (Mask)
				if (canPrint)
				{
					a.appendText("3. Mask\n");
				}
				
				if (MaskType == 0) 
				{
					bOutput	= bOutput;
				} else if (MaskType == 1)
				{
					bOutput = a.getROIImagePixel(bOutput, MaskX, MaskY, MaskW, MaskH);
				} else if (MaskType == 2)
				{
					bOutput = a.getROIImagePercent(bOutput, MaskX, MaskY, MaskW, MaskH);
				} else
				{
					bOutput = bOutput;
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Image Mask fails!\n");
					return null;
		        }
				
				
				// 4. Speed Up
				if (canPrint)
				{
		        	a.appendText("4. Speed Up\n");
				}
				
				if (a.getStickShift() == 0) 
				{
					bOutput = bOutput;
				} else 
				{
		        	bOutput = a.getStickShiftImageColor(bOutput);
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Image Speed Up fails!\n");
					return null;
		        }
				
				
				// 5. Skip Empty Space
				if (canPrint)
				{
					a.appendText("5. White space\n");
				}
				
				if (a.getSkipEmptySpaceType() == 0)
				{
					bOutput = bOutput;
				} else 
				{
					bOutput = imgwb.getSkipEmptySpaceImage(bOutput);
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Skip Empty Space fails!\n");
					return null;
		        }
		        	        	
	        } catch (Exception e)
	        {
				a.appendText(e.ToString() + "\n");
	        }
	        
			return bOutput;
		}

		/// <summary>
		/// Stores the arguments as the mask settings and runs the single-argument pipeline; the
		/// values stay set, so later single-argument calls reuse this mask.
		/// </summary>
		internal Bitmap getPreProcessingImageBW(Bitmap bImg, int x1, int y1, int w1, int h1, int type1)
		{
			MaskX 		= x1;
			MaskY 		= y1;
			MaskW 		= w1;
			MaskH 		= h1;
			MaskType 	= type1;
			
	        return getPreProcessingImageBW((Bitmap)bImg);
		} // end of getPreProcessingImageBW()


		/// <summary>
		/// Same as the black-and-white overload above, for the colour pipeline; the mask settings
		/// it stores also persist.
		/// </summary>
		internal Bitmap getPreProcessingImageColor(Bitmap bImg, int x1, int y1, int w1, int h1, int type1)
		{
			MaskX 		= x1;
			MaskY 		= y1;
			MaskW 		= w1;
			MaskH 		= h1;
			MaskType 	= type1;
			
	        return getPreProcessingImageColor((Bitmap)bImg);
		} // end of getPreProcessingImageColor()



		/// <summary>
		/// Current colour pipeline; step 1 keeps colour by using get24BitsImageColor, and step 6
		/// rescales when both fixed sizes are positive.
		/// </summary>
		internal Bitmap getPreProcessingImageColor(Bitmap bInput)
		{
	        bOutput = null;
	        
	        if (bInput == null)
	        {
				a.appendText("Preprocessing: Invalid Input image!\n");
				return null;
	        }
	        
	        try
	        {
	        
				// 1. convert the input image to a 24 bits image.
				if (canPrint)
				{
					a.appendText("1. 24 bits\n");
				}
				
				// A 24-bit input is passed on as the same object, so with every step switched off
				// the caller gets its own bitmap back.
				if (bInput.PixelFormat != PixelFormat.Format24bppRgb)
				{
					bOutput = get24BitsImageColor(bInput);
				} else
				{
					bOutput = bInput;
				}
			
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: 24 bits Image Conversion fails!\n");
					return null;
		        }
	        	
	        		
				// 2. Border Cut
				if (canPrint)
				{
					a.appendText("2. Border Cut\n");
				}
				
				// A BorderCut of zero or less skips the cut.
				if (BorderCut > 0)
				{
					bOutput = a.getBorderCutImage(bOutput);
				} else
				{
					bOutput = bOutput;
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Image Border Cut fails!\n");
					return null;
		        }
								
				// 3. ROI (Mask)
				if (canPrint)
				{
					a.appendText("3. Mask\n");
				}
	        	
				if (MaskType == 0) 
				{
					bOutput	= bOutput;
				} else if (MaskType == 1)
				{
					bOutput = a.getROIImagePixel(bOutput, MaskX, MaskY, MaskW, MaskH);
				} else if (MaskType == 2)
				{
					bOutput = a.getROIImagePercent(bOutput, MaskX, MaskY, MaskW, MaskH);
				} else
				{
					bOutput = bOutput;
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Image Mask fails!\n");
					return null;
		        }
				
				// 4. Speed Up
				if (canPrint)
				{
					a.appendText("4. Speed Up\n");
				}
				
				if (a.getStickShift() == 0) 
				{
					bOutput = bOutput;
				} else 
				{
					bOutput = a.getStickShiftImageColor(bOutput);
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Image Speed Up fails!\n");
					return null;
		        }
				
				// 5. Skip Empty Space
				if (canPrint)
				{
					a.appendText("5. White space\n");
				}
				
				// Empty-space skipping runs through this layer's own imgwb, not through the owner
				// a as the border, mask and speed-up steps do.
				if (a.getSkipEmptySpaceType() == 0) 
				{
					bOutput = bOutput;
				} else 
				{
					bOutput = imgwb.getSkipEmptySpaceImage(bOutput);
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Skip Empty Space fails!\n");
					return null;
		        }
		        
				// 6. Fixed Pixel size
				if (canPrint)
				{
					a.appendText("6. Fixed Pixel size\n");
				}
	        	
				// Scaling needs both FixedPixelSizeW and FixedPixelSizeH above zero; 64 by 0 skips
				// it, while 64 by 32 stretches the image to exactly 64×32 whatever its aspect
				// ratio.
				if (FixedPixelSizeH <= 0 || FixedPixelSizeW <= 0) 
				{
					bOutput	= bOutput;
				} else 
				{
					bOutput = imgps.getImageInPixelSize(bOutput, FixedPixelSizeW, FixedPixelSizeH);
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: 6. Fixed Pixel size fails!\n");
					return null;
		        }


	        } catch (Exception e)
	        {
				// Logged, not rethrown; bOutput then holds the output of the last step that
				// finished, or null if conversion threw.
				a.appendText(e.ToString() + "\n");
	        }
	        
			return bOutput;
		} // end of getPreProcessingImageColor()



		/// <summary>
		/// Current black-and-white pipeline: the same six steps as getPreProcessingImageColor
		/// except that step 1 converts non-24-bit input through get24BitsImage, averaging channels
		/// to gray; a 24-bit colour input passes step 1 unchanged.
		/// </summary>
		internal Bitmap getPreProcessingImageBW(Bitmap bInput)
		{
	        bOutput = null;
	        
	        if (bInput == null)
	        {
				a.appendText("Preprocessing: Invalid Input image!\n");
				return null;
	        }
	        
	        try
	        {
	        
				// 1. convert the input image to a 24 bits image.
				if (canPrint)
				{
					a.appendText("1. 24 bits\n");
				}
				
				if (bInput.PixelFormat != PixelFormat.Format24bppRgb)
				{
					bOutput = get24BitsImage(bInput);
				} else
				{
					bOutput = bInput;
				}
			
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: 24 bits Image Conversion fails!\n");
					return null;
		        }
	        	
	        		
				// 2. Border Cut
				if (canPrint)
				{
					a.appendText("2. Border Cut\n");
				}
				
				if (BorderCut > 0)
				{
					bOutput = a.getBorderCutImage(bOutput);
				} else
				{
					bOutput = bOutput;
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Image Border Cut fails!\n");
					return null;
		        }
								
				// 3. ROI (Mask)
				if (canPrint)
				{
					a.appendText("3. Mask\n");
				}
	        	
				if (MaskType == 0) 
				{
					bOutput	= bOutput;
				} else if (MaskType == 1)
				{
					bOutput = a.getROIImagePixel(bOutput, MaskX, MaskY, MaskW, MaskH);
				} else if (MaskType == 2)
				{
					bOutput = a.getROIImagePercent(bOutput, MaskX, MaskY, MaskW, MaskH);
				} else
				{
					bOutput = bOutput;
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Image Mask fails!\n");
					return null;
		        }
				
				
				// 4. Speed Up
				if (canPrint)
				{
					a.appendText("4. Speed Up\n");
				}
				
				if (a.getStickShift() == 0) 
				{
					bOutput = bOutput;
				} else 
				{
		        	bOutput = a.getStickShiftImageColor(bOutput);
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Image Speed Up fails!\n");
					return null;
		        }
				
				
				// 5. Skip Empty Space
				if (canPrint)
				{
					a.appendText("5. White space\n");
				}
				
				if (a.getSkipEmptySpaceType() == 0) 
				{
					bOutput = bOutput;
				} else 
				{
					bOutput = imgwb.getSkipEmptySpaceImage(bOutput);
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: Skip Empty Space fails!\n");
					return null;
		        }

				// 6. Fixed Pixel size
				if (canPrint)
				{
					a.appendText("6. Fixed Pixel size\n");
				}
	        	
				// Both fixed sizes must be positive for the image to be rescaled; otherwise the
				// step passes the image through.
				if (FixedPixelSizeH <= 0 || FixedPixelSizeW <= 0) 
				{
					bOutput	= bOutput;
				} else 
				{
					bOutput = imgps.getImageInPixelSize(bOutput, FixedPixelSizeW, FixedPixelSizeH);
				}
				
	        	if (bOutput == null)
		        {
					a.appendText("Preprocessing: 6. Fixed Pixel size Fails!\n");
					return null;
		        }
		        	        	
	        } catch (Exception e)
	        {
				// As in the colour pipeline, the exception is only logged and the last finished
				// step's image is returned.
				a.appendText(e.ToString() + "\n");
	        }
	        
			return bOutput;
		} // end of getPreProcessingImageBW()

	}
}
