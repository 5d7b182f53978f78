/*
 * Contract to load an image by Bitmap or path, run process, then read its four empty-border edges.
 */
namespace Peldador.TransApplet70.ImagePreProcessing70
{
	public interface I_ImageWhiteBorderParameter
	{
		bool setImage(System.Drawing.Bitmap bImg);

		bool setImage(string imgPath);
		
		bool process();
		
		int getEmptyBorderX1();
		
		int getEmptyBorderX2();
		
		int getEmptyBorderY1();
		
		int getEmptyBorderY2();
	}
}
