using System;
using System.Drawing;

namespace Peldador.TransApplet70.ImagePacket70
{
	///<summary>
	///The data the filters share for one image:
	///the original image, the preprocessed / processed images,
	///where it comes from, the normalization arrays of the reduction filter
	///and the color signatures.
	///</summary>
	public class ImagePacket70
	{
		//images
		public Bitmap imageOriginal;
		public Bitmap imageProcessedBW1;
		public Bitmap imageProcessedBW2;
		public Bitmap imageProcessedColor1;
		public Bitmap imageProcessedColor2;

		//image source
		public string absolutePath;
		public string path;
		public string name;

		//normalization (ReductionFilter70)
		public int[] normalization;
		public int[] normalizationX;
		public int[] normalizationY;
		public int normalizationW;
		public int normalizationH;
		public int normalizationS;

		//color signatures
		public int[] signatureColor1;
		public int[] signatureColor2;

		public ImagePacket70()
		{
		}

		public string getDirectory(string s)
		{
			return new Peldador.TransApplet70.Helper70.BasicFunction().getDirectory(s);
		}
		public string getFileName(string s)
		{
			return new Peldador.TransApplet70.Helper70.BasicFunction().getFileName(s);
		}
	}
}
