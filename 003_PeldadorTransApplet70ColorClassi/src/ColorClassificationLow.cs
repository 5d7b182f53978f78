using System;
using System.Drawing;
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet70.ColorClassification70
{
	/// <summary>
	/// Low layer of ColorClassification: the shared objects and the phases
	/// that turn an image (or a square of it) into the color template.
	/// </summary>
	public class ColorClassificationLow
	{
    internal MessageWindow msg;
    internal ImageColorAttributes imgca;
    internal ImagePreProcessing70.ImagePreProcessing70 imgpp;
    internal ImagePreProcessing70.ImagePreProcessing70 init_imgpp;
    internal ReductionFilter70.ReductionFilter70 rd70;
    internal ImagePacket70.ImagePacket70 imgpk;
    internal ImageColor ic;

    /// <summary>
    /// result of the last classification, see getCurrentColorString()
    /// </summary>
    internal int currentColor = -1;
    /// <summary>
    /// result of the whole image only, without the squares
    /// </summary>
    internal int currentGlobalColor = -1;
    /// <summary>
    /// start of the color elements in the template
    /// </summary>
    internal int colorIndex = 0;
    internal bool canPrint = false;

    /// <summary>
    /// r, g, b values of the image (or square) of the current phase
    /// </summary>
    protected int[] pixelsR;
    protected int[] pixelsG;
    protected int[] pixelsB;

    public ColorClassificationLow()
    {
      imgpk = new ImagePacket70.ImagePacket70();
      ic = new ImageColor();
    }

    internal void appendText(string s)
    {
      msg.appendText(s);
    }

    #region phases for the whole image
    /// <summary>
    /// r, g, b values of the whole image
    /// </summary>
    /// <returns></returns>
    internal bool phaseII()
    {
      return getRGB(imgpk.imageOriginal);
    }

    /// <summary>
    /// color attributes of the r, g, b values
    /// </summary>
    /// <returns></returns>
    internal bool phaseIII()
    {
      try
      {
        imgca.setData(pixelsR, pixelsG, pixelsB);
      }
      catch (Exception e1)
      {
        appendText(e1.ToString()+ "\n");
        return false;
      }
      return true;
    }

    /// <summary>
    /// the template of the whole image goes to signatureColor1
    /// </summary>
    /// <returns></returns>
    internal bool phaseIV()
    {
      try
      {
        imgpk.signatureColor1 = imgca.getTemplate();
      }
      catch (Exception e1)
      {
        appendText(e1.ToString()+ "\n");
        return false;
      }
      return true;
    }
    #endregion

    #region phases for a square of the image
    /// <summary>
    /// r, g, b values of a square of the image, given in percent
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="w"></param>
    /// <param name="h"></param>
    /// <returns></returns>
    internal bool phaseIISquare(int x, int y, int w, int h)
    {
      Bitmap bSquare;
      try
      {
        bSquare = imgpp.getROIImagePercent(imgpk.imageOriginal, x, y, w, h);
      }
      catch (Exception e1)
      {
        appendText(e1.ToString()+ "\n");
        return false;
      }
      return getRGB(bSquare);
    }

    internal bool phaseIIISquare()
    {
      return phaseIII();
    }

    /// <summary>
    /// the template of the square goes to signatureColor2
    /// </summary>
    /// <returns></returns>
    internal bool phaseIVSquare()
    {
      try
      {
        imgpk.signatureColor2 = imgca.getTemplate();
      }
      catch (Exception e1)
      {
        appendText(e1.ToString()+ "\n");
        return false;
      }
      return true;
    }

    /// <summary>
    /// the template of a square of getColorSquare2, also read from signatureColor2
    /// </summary>
    /// <returns></returns>
    internal bool phaseIVSquare2()
    {
      return phaseIVSquare();
    }
    #endregion

    /// <summary>
    /// reads the r, g, b values of an image thru the reduction filter;
    /// getArrayR() goes first, it reads the image and fills G and B.
    /// </summary>
    /// <param name="bImg"></param>
    /// <returns>false if fails</returns>
    private bool getRGB(Bitmap bImg)
    {
      pixelsR = null;
      pixelsG = null;
      pixelsB = null;
      if(bImg == null)
      {
        appendText("Input Image fails!\n");
        return false;
      }
      try
      {
        rd70.setImage(bImg);
        pixelsR = rd70.getArrayR();
        pixelsG = rd70.getArrayG();
        pixelsB = rd70.getArrayB();
      }
      catch (Exception e1)
      {
        appendText(e1.ToString()+ "\n");
        return false;
      }
      if(pixelsR == null)
      {
        appendText("Image r, g, b fails!\n");
        return false;
      }
      return true;
    }
	}
}
