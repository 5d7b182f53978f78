/*
 * Declares the public surface of the preprocessing component: paired get/set methods for its
 * settings (mask rectangle and type, border cut, stick shift and four skip-empty-space values) and
 * methods that turn a Bitmap into a prepared one, either one stage at a time or through a
 * whole-pipeline call. Only the six-argument overloads receive mask values directly; the
 * single-argument ones take nothing but the image.
 */
namespace Peldador.TransApplet70.ImagePreProcessing70
{
	public interface I_ImagePreProcessing70
	{
		int getMaskX();
		
		void setMaskX(int x);

		int getMaskY();

		void setMaskY(int x);

		int getMaskW();

		void setMaskW(int x);

		int getMaskH();

		void setMaskH(int x);

		int getMaskType();

		void setMaskType(int x);

		int getBorderCut();

		void setBorderCut(int x);

		int getStickShift();

		void setStickShift(int x);

		void setSkipEmptySpaceType(int x);

		int getSkipEmptySpaceType();
		
		void setSkipEmptySpacePercentage(int x);

		int getSkipEmptySpacePercentage();

		void setSkipEmptySpaceThresholdFilter(int x);

		int getSkipEmptySpaceThresholdFilter();

		void setSkipEmptySpaceEdgeFilter(int x);

		int getSkipEmptySpaceEdgeFilter();
		
		System.Drawing.Bitmap getPlainImage(string imgPath);
		
		System.Drawing.Bitmap get24BitsImage(System.Drawing.Bitmap bImg);
		
		System.Drawing.Bitmap getROIImagePixel(System.Drawing.Bitmap bImg, int x, int y, int w, int h);

		System.Drawing.Bitmap getROIImagePercent(System.Drawing.Bitmap bImg, int x, int y, int w, int h);

		System.Drawing.Bitmap getBorderCutImage(System.Drawing.Bitmap bImg);

	    System.Drawing.Bitmap getStickShiftImageColor(System.Drawing.Bitmap bImg);

	    System.Drawing.Bitmap getStickShiftImageBlackAndWhite(System.Drawing.Bitmap bImg);
		
		System.Drawing.Bitmap getSkipEmptySpaceImage(System.Drawing.Bitmap bImg);
		
		System.Drawing.Bitmap getPreProcessingImageBW(System.Drawing.Bitmap bImg);
		
		System.Drawing.Bitmap getPreProcessingImageColor(System.Drawing.Bitmap bImg);

		/// <summary>
		/// In ImagePreProcessingLayer the same-named overloads store x, y, w, h and type as the
		/// mask settings before running; type 1 reads them as pixels, 2 as percentages, 0 or other
		/// values skip the mask.
		/// </summary>
		System.Drawing.Bitmap getPreProcessingImageBW(System.Drawing.Bitmap bImg, int x, int y, int w, int h, int type);
		
		System.Drawing.Bitmap getPreProcessingImageColor(System.Drawing.Bitmap bImg, int x, int y, int w, int h, int type);
	}
}
