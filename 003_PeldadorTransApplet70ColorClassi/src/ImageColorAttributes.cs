/*
 * Passes three per-channel pixel arrays to a shared computing object and builds an integer
 * template holding one getTemplateElement value per theBioFilter entry.
 */
using System;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImagePreProcessing70;
using Peldador.TransApplet70.ReductionFilter70;
using System.Windows.Forms;
using Peldador.TransApplet70.ImagePacket70;

namespace Peldador.TransApplet70.ColorClassification70
{
	/// <summary>
	/// Summary description for ImageColorAttributes.
	/// </summary>
	internal class ImageColorAttributes: ImageColorAttributesLow
	{

    public ImageColorAttributes(ColorClassification pa1):base(pa1)
    {
      
    }

    public void setData(int[] pixelsR, int[] pixelsG, int[] pixelsB)
    {
      imageColorAttributesComputing.setData(pixelsR, pixelsG, pixelsB);
    }

    public int[] getTemplate()
    {
      // Output length always matches theBioFilter, so entry i corresponds to theBioFilter[i].
      int fieldLength = theBioFilter.Length;
      int[] values = new int[fieldLength];
      try
      {
        for (int i=0; i<fieldLength; i++)       
          values[i] = getTemplateElement(theBioFilter[i]);
      }
      catch (Exception e1)
      {
        // On failure the error text is appended and the partly filled array is still returned;
        // entries not yet reached stay 0.
        a.appendText(e1.ToString() + "\n");
      }
      return values;
    }
	}
}
