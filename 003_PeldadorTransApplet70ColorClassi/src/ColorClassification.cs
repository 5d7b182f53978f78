/*
 * Classifies an image into a numbered color class and stores it in currentColor: -1 is an error, 0
 * unclassified, and 1 to 8 cover black & white, 2-, 4- and 5-color, each with a bleed variant.
 * Each public getColor overload loads pixels and source details into the shared packet imgpk, and
 * some overloads crop the image and convert it to 24 bits. They then call the private getColor,
 * which runs phaseI_A through phaseIV in order and scores imgpk.signatureColor1. Low whole-image
 * scores are rechecked over a grid of squares whose phases fill signatureColor2, and the higher
 * score wins.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Peldador.TransApplet70.ReductionFilter70;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImagePacket70;
using Peldador.TransApplet70.ImagePreProcessing70;

namespace Peldador.TransApplet70.ColorClassification70
{
	/// <summary>
	/// Summary description for ColorClassification.
	/// </summary>
  /// 
	public class ColorClassification : ColorClassificationLow
	{
    /// <summary>
    /// Routes messages to the given text box. imgca receives this instance. init_imgpp is a
    /// separate instance from imgpp, so the setStickShift call in phaseI_A is made on init_imgpp
    /// only.
    /// </summary>
    public ColorClassification( RichTextBox  dis)
    {
      msg = new MessageWindow(dis);
      imgca = new ImageColorAttributes(this);   
      imgpp = new ImagePreProcessing70.ImagePreProcessing70(dis);
      init_imgpp = new ImagePreProcessing70.ImagePreProcessing70(dis);
      rd70 = new ReductionFilter70.ReductionFilter70();
    }

    //##########################################*exposed functions
    #region exposed functions
    public ColorClassification()
    {
      
      // Creates a text box of its own so MessageWindow and both preprocessors have a target when
      // no display is supplied; the helpers built are the same as in the other constructor.
      RichTextBox dis = new RichTextBox();
      msg = new MessageWindow(dis);
      imgca = new ImageColorAttributes(this);   
      imgpp = new ImagePreProcessing70.ImagePreProcessing70(dis);
      init_imgpp = new ImagePreProcessing70.ImagePreProcessing70(dis);
      rd70 = new ReductionFilter70.ReductionFilter70();
    }
    /// <summary>
    /// Using memory image
    /// </summary>
    /// 
    /// <param name="bInput"></param>
    /// <returns></returns>
    public int getColor(Bitmap bInput)
    {
      
      try
      {
        // The bitmap is stored as given, with no crop or 24-bit conversion, and the path fields
        // are set to "NA" because no file stands behind it.
        imgpk.imageOriginal = bInput;
        imgpk.absolutePath = "NA";
        imgpk.path= "NA";
        imgpk.name = "NA";
      }
      catch (Exception e1)
      {       
        appendText(e1.ToString() + "\n");
      }

      return getColor();
    }
    /// <summary>
    /// Using file path
    /// </summary>
    /// <param name="sInput"></param>
    /// <returns></returns>
    public int getColor(String sInput) 
    {

      try
      {
        // If loading or splitting the path throws, the error is logged, currentColor becomes -1
        // and classification does not run.
        imgpk.imageOriginal = imgpp.getPlainImage(sInput);
        imgpk.absolutePath = sInput;
        imgpk.path= imgpk.getDirectory(sInput);
        imgpk.name = imgpk.getFileName(sInput);
      }
      catch (Exception e1)
      {       
        appendText(e1.ToString() + "\n");
        currentColor = -1;
        return -1;
      }

      return getColor();
    }
    /// <summary>
    /// Using memory image, area of interest defined by x,y offset and w,h.
    /// </summary>
    /// <param name="bInput"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="w"></param>
    /// <param name="h"></param>
    /// <returns></returns>
    public int getColor(Bitmap bInput, int x, int y, int w, int h)
    {
      try
      {
        // Crops to the x, y, w, h region first and then converts to 24-bit color, so the phases
        // see only that region in one pixel format; any failure returns -1.
        imgpk.imageOriginal = imgpp.getROIImagePixel((Bitmap)bInput, x, y, w, h);
        imgpk.imageOriginal = imgpp.get24BitsImageColor(imgpk.imageOriginal);
        imgpk.absolutePath = "NA";
        imgpk.path= "NA";
        imgpk.name = "NA";
      }
      catch (Exception e1)
      {       
        appendText(e1.ToString() + "\n");
        currentColor = -1;
        return -1;
      }

      return getColor();
    }

    /// <summary>
    /// Using file path, area of interest defined by x,y offset and w,h.
    /// </summary>
    /// <param name="sInput"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="w"></param>
    /// <param name="h"></param>
    /// <returns></returns>
    public int getColor(String sInput, int x, int y, int w, int h)
    {
      try
      {
        
        // Follows the same steps as the bitmap region overload once the file is loaded; the path
        // fields are set to "NA" here even though a path is known.
        imgpk.imageOriginal = imgpp.getPlainImage(sInput);
        imgpk.imageOriginal = imgpp.getROIImagePixel(imgpk.imageOriginal, x, y, w, h);
        imgpk.imageOriginal = imgpp.get24BitsImageColor(imgpk.imageOriginal);
        imgpk.absolutePath = "NA";
        imgpk.path= "NA";
        imgpk.name = "NA";
      }
      catch (Exception e1)
      {       
        appendText(e1.ToString() + "\n");
        currentColor = -1;
        return -1;
      }
      return getColor();
    }
    
    /// <summary>
    /// Convert the image packet info a printable string.
    /// </summary>
    /// <returns></returns>
    public string toString()
    {
      return ic.toString();
    }

    #endregion

    //##########################################
    
    #region color classification related
    /// <summary>
    /// fine tune backgroundwhite
    /// </summary>
    /// <returns></returns>
    private bool phaseI_A()
    {
      try
      {
        // Applies stick shift 5 on the initial preprocessor, and the preprocessed result
        // overwrites imgpk.imageOriginal rather than being kept beside it.
        init_imgpp.setStickShift(5);
        imgpk.imageOriginal  = init_imgpp.getPreProcessingImageColor(imgpk.imageOriginal);
      }
      catch (Exception e1)
      {
        appendText(e1.ToString()+ "\n");
        return false;
      }
      return true;
    }  

    private int getColor()
    {
      // Reset first so a failing phase leaves -1 instead of the previous image's class; the phases
      // run in order and stop at the first false.
      currentColor = -1;
      try
      {
        bool status = phaseI_A();
        if(!status) return -1;
        status = phaseII();
        if(!status) return -1;
        status = phaseIII();
        if(!status) return -1;
        status = phaseIV();
        if(!status) return -1;
        
        // Whole-image score from signatureColor1 with code 1. Scores of 4 or less (up to 2-color
        // bleed) get a second look over two square grids.
        int score1 = getColor(imgpk.signatureColor1,  1);
        int score = score1;
        if(score1 <=4) 
        {
          // check again using square.
          int score2_11 = getColorSquare_1_11_06(score1, 1);
          int score2_22 = getColorSquare_1_11_06(score1, 2);
          score = Math.Max(score2_11, score2_22);
        }
        // The maximum means the square check can only raise the result. For example, score1 = 3
        // with square scores 6 and -1 gives 6 (4CB), and squares returning -1 leave score1 in
        // place. currentGlobalColor keeps the unrefined whole-image score.
        currentColor = Math.Max(score1, score);
        currentGlobalColor = score1;      
      }
      catch (Exception e1)
      {
        appendText(e1.ToString()+ "\n");
        return -1;
      }
      return currentColor;
    }

    /// <summary>
    /// Writes the values tab-separated on one line ending in a newline, for the debug output
    /// guarded by canPrint; null gives an empty string.
    /// </summary>
    private string  printArray(int[] array)
    {
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      if(array == null) return "";
      for(int i=0; i<array.Length; i++)
      {
        sb.Append("" + array[i] + "\t");
      }
      sb.Append("\n");
      return sb.ToString();
    }

    /// <summary>
    /// Starts from originalscore and returns the highest square score. Squares0, the number of
    /// squares per side, is the larger of Width / 150 and Height / 210. Each square's offsets and
    /// sizes go to phaseIISquare.
    /// </summary>
    private int getColorSquare_1_11_06(int originalscore, int iType)
    {
      bool status;
      int finalscore = originalscore;
      try
      { 
        
        int Cutoff = 10;
        int Size1 = 10;
        int Size2 = 10;
        int Squares0 = 10;
        int Squares1 = imgpk.imageOriginal.Width / 150;
        
        int Squares2 = imgpk.imageOriginal.Height / 210;
        Squares0 = Math.Max(Squares1, Squares2);
        if(iType == 2)
        {
          Squares1 /= 2;
          Squares2 /= 2;
        }
        // Images at least 1500 by 2100 keep offset 10 and size 10, and Squares0 is then at least
        // 10. For example, 1500 by 2100 gives 10 squares per side at offsets 10, 20, … 100.
        if(imgpk.imageOriginal.Width >= 1500 &&
          imgpk.imageOriginal.Height >= 2100 )
        {
          Cutoff = 10;
          Size1 = 10;
          Size2 = 10;
        }
        else
        {
          // With fewer than two squares per side the score is returned unchanged.
          if(Squares0 == 0) return originalscore;
          if(Squares0 == 1) return originalscore;
          // Two squares per side become one 50 by 50 square at offset 25, 25.
          if(Squares0 == 2) 
          {
            Cutoff = 25;
            Size1 = 50;
            Size2 = 50;
            Squares0 = 1;
          }
          else 
          {
            // Otherwise offset and size both equal 100 / Squares0. For example, 600 by 840 gives
            // Squares0 = 4 and 25-wide squares at 25, 50, 75 and 100.
            Cutoff = 100 / Squares0;
            Size1 = Cutoff;
            Size2 = Cutoff;
          }
        }
        for(int i=0; i<Squares0; i++)
        {
          for(int j=0; j<Squares0; j++)
          {
            int start1 = Cutoff + i*Size1;
            int start2 = Cutoff + j*Size2;
            // Each square reruns phases II to IV for its region. Any phase failure ends the scan
            // with -1, which the Math.Max calls in getColor then pass over in favour of score1.
            status = phaseIISquare(start1, start2, Size1, Size2); 
            if(!status) return -1;        
            status = phaseIIISquare();
            if(!status) return -1;
            status = phaseIVSquare();
            if(!status) return -1;
            int score = getColor(imgpk.signatureColor2, 2);
            if(canPrint) appendText("i, j = " + i + " "+ j + "\n" + printArray(imgpk.signatureColor2) + score + "\n");
             if(finalscore < score)
            {
              finalscore = score;
              // When the whole image scored 2-color (3 or 4), the first square scoring above 4
              // ends the scan at once.
              if(originalscore == 3 || originalscore == 4)
              {
                if(finalscore > 4)  return finalscore;
              }
            }
          }
        }
      }
      catch (Exception e1) 
      {  
        // Exceptions are logged and the best score found so far is returned.
        appendText(e1.ToString()+ "\n\n\n");
      }
      return finalscore;
    }


    /// <summary>
    /// Runs the same square scan with offset and sizes given by the caller. Squares per side = (100
    /// - 2 * start1) / w1, so start1 10 and w1 20 give 4 squares at 10, 30, 50 and 70. Zero sizes
    /// return -1 before the division.
    /// </summary>
    private int getColorSquare1(int originalscore, int start1, int w1, int h1)
    {
      if(w1 == 0 ) return -1;
      if(h1 == 0 ) return -1;

      bool status;
      int finalscore;
      finalscore = originalscore;
      int siz1 = (100 - start1 - start1) / w1;
      for(int i=0; i<siz1; i++)
      {
        for(int j=0; j<siz1; j++)
        {
          int start2 = start1 + i*w1;
          int start3 = start1 + j*h1;
          status = phaseIISquare(start2, start3, w1, h1); 
          if(!status) return -1;         
          status = phaseIIISquare();
          if(!status) return -1;
          status = phaseIVSquare();
          if(!status) return -1;
                  
          int score = getColor(imgpk.signatureColor2, 2);
          if(canPrint) appendText("i, j = " + i + " "+ j + "\n" + printArray(imgpk.signatureColor2) + score + "\n");
          if(finalscore < score)
          {
            finalscore = score;
            if(originalscore == 3 || originalscore == 4)
            {
              if(finalscore > 4)  return finalscore;
            }
          }
        }
      }
      return finalscore;
    }

    /// <summary>
    /// Scans a fixed 5 by 5 grid of 10 by 10 squares at offsets 0, 20, … 80, using phaseIVSquare2.
    /// It starts from 0 instead of a prior score and returns the best square score, or -1 on any
    /// phase failure.
    /// </summary>
    private int getColorSquare2(int originalscore)
    {
      bool status;
      int finalscore=0;
      int cutsize = 5;
      for(int i=0; i<cutsize; i++)
      {
        for(int j=0; j<cutsize; j++)
        {
          int start1 = 0 + i*20;
          int start2 = 0 + j*20;
          int size1 = 10;
          int size2 = 10;
          status = phaseIISquare(start1, start2, size1, size2); 
          if(!status) return -1;         
          status = phaseIIISquare();
          if(!status) return -1;
          status = phaseIVSquare2();
          if(!status) return -1;
                  
          int score = getColor(imgpk.signatureColor2, 2);
          if(finalscore < score) finalscore = score;
        }
      }
      return finalscore;
    }

    /// <summary>
    /// Returns -1 when the signature is null or too short to hold colorIndex; otherwise ic chooses
    /// the class. Callers pass code 1 with signatureColor1 and code 2 with signatureColor2.
    /// </summary>
    internal int getColor(int[] tmp, int iCode)
    {
      int[] tmp1 = tmp;
      if(tmp1 == null) return -1;
      if(colorIndex >= tmp1.Length) return -1;     
      return ic.getColor(tmp1, colorIndex, iCode);
    }

    public string getCurrentColorString()
    {
        // Codes 1, 3, 5 and 7 are the plain classes, and 2, 4, 6 and 8 their bleed variants; any
        // value not listed gives "Unknown".
        switch (currentColor)
      {
        case -1:
          return "Error";  
        case 0:
          return "Unclassified";
        case 1:
          return "BW";
        case 2:
          return "BWB";
        case 3:
          return "2C";
        case 4:
          return "2CB";
        case 5:
          return "4C";
        case 6:
          return "4CB";
        case 7:
          return "5C";
        case 8:
          return "5CB";
      }
      return "Unknown";
    }
    
   
    public string getCurrentLongColorString()
    {
      // Uses the same codes as getCurrentColorString, with full names.
      switch (currentColor)
      {
        case -1:
          return "Error";
        case 0:
          return "Unclassified";
        case 1:
          return "Black & White";
        case 2:
          return "Black & White Bleed";
        case 3:
          return "2-Color";
        case 4:
          return "2-Color Bleed";
        case 5:
          return "4-Color";
        case 6:
          return "4-Color Bleed";
        case 7:
          return "5-Color";
        case 8:
          return "5-Color Bleed";
      }
      return "Unknown";
    }

    #endregion
	}
}
