/*
 * Splits the channel values in a.pixelsR, a.pixelsG and a.pixelsB into parallel per-index arrays.
 * Pixels are first split into grey and colored, then the colored ones into pixels near the
 * non-grey average and the rest. Averages, deviations, distances and population shares are written
 * back into a. Every split array has the length of the shortest channel and holds zeros wherever a
 * pixel belongs to the other set, which keeps indexes aligned. Calls must follow the data:
 * fillGreyArray, then colorAverage, then fill2CArray, and only then twoColorAverage,
 * twoColorPopulation and fill2CArrayHue.
 */
using System;

namespace Peldador.TransApplet70.ColorClassification70
{
	/// <summary>
	/// Summary description for ImageColorAttributesComputing2C.
	/// </summary>
	internal class ImageColorAttributesComputing2C: ImageColorAttributesComputing2CData
	{
    public ImageColorAttributesComputing2C(ImageColorAttributesComputing pa1):base(pa1)
    {

    }

    /// <summary>
    /// Each pixel goes to the Grey arrays if a.icl.isGrey accepts it, and otherwise to the Color
    /// arrays, with hue and saturation taken from hsi; the other set gets zeros at that index. A
    /// non-grey pixel of 0,0,0 is therefore stored as all zeros, which fill2CArray treats the same
    /// as a grey slot.
    /// </summary>
    internal void fillGreyArray()
    {
      
      // Taking the shortest of the three channels keeps every index within all of them.
      int siz = min(a.pixelsR.Length, a.pixelsG.Length, a.pixelsB.Length);
      Grey_R= new int[siz];
      Grey_G= new int[siz];
      Grey_B= new int[siz];
      Grey_H = new int[siz];
      Grey_S = new int[siz];
      Color_R= new int[siz];
      Color_G= new int[siz];
      Color_B= new int[siz];
      Color_H = new int[siz];
      Color_S = new int[siz];
      for(int i=0;i<siz; i++) 
      {
        int tmr = a.pixelsR[i];
        int tmg = a.pixelsG[i];
        int tmb = a.pixelsB[i];
        if(a.icl.isGrey(tmr, tmg, tmb)) 
        {
          Grey_R[i]= tmr;
          Grey_G[i]= tmg;
          Grey_B[i]= tmb;
          hsi.setRGB(tmr, tmg, tmb);
          Grey_H[i] = hsi.getHue();
          Grey_S[i] = hsi.getSaturation();

          Color_R[i]= 0;
          Color_G[i]= 0;
          Color_B[i]= 0;
          Color_H[i] = 0;
          Color_S[i] = 0;
        }
        else
        {
          Grey_R[i]= 0;
          Grey_G[i]= 0;
          Grey_B[i]= 0;
          Grey_H[i] = 0;
          Grey_S[i] = 0;
          Color_R[i]= tmr;
          Color_G[i]= tmg;
          Color_B[i]= tmb;

          hsi.setRGB(tmr, tmg, tmb);
          Color_H[i] = hsi.getHue();
          Color_S[i] = hsi.getSaturation();
        }
      
      }



    }
    #region 2 color related functions

    /// <summary>
    /// Needs the non-grey averages set by colorAverage. A colored pixel joins the TwoC set only if
    /// each channel lies strictly within a.TwocolorCutOff of the average. For example, with average
    /// 200,40,40 and cutoff 30, the pixel 210,50,20 is kept, while 150,40,40 is off by 50 and goes
    /// to Color_non_2C.
    /// </summary>
    internal void fill2CArray()
    {
      int siz = min(a.pixelsR.Length, a.pixelsG.Length, a.pixelsB.Length);
      TwoC_RGB_R = new int[siz];
      TwoC_RGB_G = new int[siz];
      TwoC_RGB_B = new int[siz];
      TwoC_RGB_H = new int[siz];
      TwoC_RGB_S = new int[siz];
      Color_non_2C_RGB_R = new int[siz];
      Color_non_2C_RGB_G = new int[siz];
      Color_non_2C_RGB_B = new int[siz];
      Color_non_2C_RGB_H = new int[siz];
      Color_non_2C_RGB_S = new int[siz];
      for(int i=0; i<siz; i++) 
      {
        int rr = Color_R[i];
        int rg = Color_G[i];
        int rb = Color_B[i];
        // All-zero entries are slots zeroed by fillGreyArray, so they stay out of both sets.
        if(rr > 0 || rg > 0 || rb > 0) 
        {
          if(Math.Abs(rr - a.rNonGreyAvg) < a.TwocolorCutOff &&
            Math.Abs(rg - a.gNonGreyAvg) < a.TwocolorCutOff &&
            Math.Abs(rb - a.bNonGreyAvg) < a.TwocolorCutOff)
          {
            TwoC_RGB_R[i]      = rr;
            TwoC_RGB_G[i]      = rg;
            TwoC_RGB_B[i]      = rb;

            hsi.setRGB(rr, rg, rb);
            TwoC_RGB_H[i] = hsi.getHue();
            TwoC_RGB_S[i] = hsi.getSaturation();

            Color_non_2C_RGB_R[i]      = 0;
            Color_non_2C_RGB_G[i]      = 0;
            Color_non_2C_RGB_B[i]      = 0;
            Color_non_2C_RGB_H[i] = 0;
            Color_non_2C_RGB_S[i] = 0;
          }
          else
          {
            TwoC_RGB_R[i]      = 0;
            TwoC_RGB_G[i]      = 0;
            TwoC_RGB_B[i]      = 0;
            TwoC_RGB_H[i] = 0;
            TwoC_RGB_S[i] = 0;
            Color_non_2C_RGB_R[i]      = rr;
            Color_non_2C_RGB_G[i]      = rg;
            Color_non_2C_RGB_B[i]      = rb;
            hsi.setRGB(rr, rg, rb);
            Color_non_2C_RGB_H[i] = hsi.getHue();
            Color_non_2C_RGB_S[i] = hsi.getSaturation();
          }
        }
        else 
        {
          TwoC_RGB_R[i]      = 0;
          TwoC_RGB_G[i]      = 0;
          TwoC_RGB_B[i]      = 0;
          TwoC_RGB_H[i] = 0;
          TwoC_RGB_S[i] = 0;
          Color_non_2C_RGB_R[i]      = 0;
          Color_non_2C_RGB_G[i]      = 0;
          Color_non_2C_RGB_B[i]      = 0;
          Color_non_2C_RGB_H[i] = 0;
          Color_non_2C_RGB_S[i] = 0;
        }
      }
    }

    internal void fill2CArrayHue()
    {
      int siz = min(a.pixelsR.Length, a.pixelsG.Length, a.pixelsB.Length);
      TwoC_Hue_R = new int[siz];
      TwoC_Hue_G = new int[siz];
      TwoC_Hue_B = new int[siz];

      // The reference hue comes from the two-color hues filled by fill2CArray. Colored pixels are
      // then regrouped by hue alone against the same a.TwocolorCutOff, so a pixel whose channels
      // failed the RGB test can still join here.
      int avgR = getAvg(TwoC_RGB_H, 1);

      for(int i=0; i<siz; i++)
      {
        int rr = Color_R[i];
        int rg = Color_G[i];
        int rb = Color_B[i];
        if(rr > 0 || rg > 0 || rb > 0) 
        {
          if(Math.Abs(Color_H[i] - avgR) < a.TwocolorCutOff)
          {
            TwoC_Hue_R[i]      = rr;
            TwoC_Hue_G[i]      = rg;
            TwoC_Hue_B[i]      = rb;
          }
          else
          {
            TwoC_Hue_R[i]      = 0;
            TwoC_Hue_G[i]      = 0;
            TwoC_Hue_B[i]      = 0;
          }
        }
        else 
        {
          TwoC_Hue_R[i]      = 0;
          TwoC_Hue_G[i]      = 0;
          TwoC_Hue_B[i]      = 0;
        }
      }
    }


    #endregion
    #region color signature related functions
    
    /// <summary>
    /// Averages the three channel results into one distance to 0 and one to 255 over the Color
    /// arrays; the integer division truncates.
    /// </summary>
    internal int colorDistance()
    {
      if(!a.status) return -1;
      a.avgDistanceFrom0_2_2ColorR= distance_to_0_2sections(Color_R, 1);
      a.avgDistanceFrom0_2_2ColorG= distance_to_0_2sections(Color_G, 1);
      a.avgDistanceFrom0_2_2ColorB= distance_to_0_2sections(Color_B, 1);
      a.avgDistanceFrom0_2_2Color = (a.avgDistanceFrom0_2_2ColorR + a.avgDistanceFrom0_2_2ColorG + a.avgDistanceFrom0_2_2ColorB) /3;
      a.avgDistanceFrom255_2_2ColorR= distance_to_256_2sections(Color_R, 1);
      a.avgDistanceFrom255_2_2ColorG= distance_to_256_2sections(Color_G, 1);
      a.avgDistanceFrom255_2_2ColorB= distance_to_256_2sections(Color_B, 1);    
      a.avgDistanceFrom255_2_2Color = (a.avgDistanceFrom255_2_2ColorR + a.avgDistanceFrom255_2_2ColorG + a.avgDistanceFrom255_2_2ColorB) /3;
      return 1;
    }

    /// <summary>
    /// Returns 0 when the counts are computed, where the other measures return 1, and -1 when
    /// a.status is false.
    /// </summary>
    internal int colorPopulation()
    {
      if(!a.status) return -1;
      int siz = Math.Min(a.pixelsR.Length,  Math.Min(a.pixelsG.Length,  a.pixelsB.Length) );
      a.redPopulation = 0;
      a.bluePopulation = 0;
      a.greenPopulation = 0;
      a.yellowPopulation = 0;
      a.lightBluePopulation = 0;
      a.lightRedPopulation = 0;
      a.lightGreenPopulation = 0;
      a.greyPopulation = 0;
      a.otherPopulation = 0;

      int cases = 0;
      
      // The sampling step is a.increament, but it becomes 1 below 500 pixels, 2 below 1000 and 3
      // below 1500, and is never less than 1.
      int increament = a.increament;
      if(siz < 500) increament = 1;
      else if(siz < 1000) increament = 2;
      else if(siz < 1500) increament = 3;
      if(increament < 1) increament = 1;
      
      for(int i=0;i<siz;i+=increament)
      {
        int r1 = a.pixelsR[i];
        int g1 = a.pixelsG[i];
        int b1 = a.pixelsB[i];
        // In this else-if chain each sample is counted in the first category that accepts it, so
        // reordering the tests changes the counts.
        if(a.icl.isRed(r1, g1, b1)) a.redPopulation ++;
        else if(a.icl.isGreen(r1, g1, b1)) a.greenPopulation ++;
        else if(a.icl.isBlue(r1, g1, b1)) a.bluePopulation ++;
        else if(a.icl.isYellow(r1, g1, b1)) a.yellowPopulation ++;
        else if(a.icl.isLightGreen(r1, g1, b1)) a.lightGreenPopulation ++;
        else if(a.icl.isLightBlue(r1, g1, b1)) a.lightBluePopulation ++;
        else if(a.icl.isLightRed(r1, g1, b1)) a.lightRedPopulation ++;
        else if(a.icl.isGrey(r1, g1, b1)) a.greyPopulation ++;

        else a.otherPopulation ++;
        cases ++;
      }
      if(increament == 0) return -1;
      if(cases == 0) return -1;
      // Counts become integer percentages of the samples only when enough samples were taken;
      // otherwise they stay raw counts. For example, 1200 pixels give step 3, 400 samples and a
      // threshold of 1200 / 120 = 10, so a red count of 100 becomes 25. Truncation can leave the
      // total below 100.
      if(cases > siz/(increament*40) ) 
      {
        a.redPopulation = a.redPopulation *100 / cases;
        a.bluePopulation = a.bluePopulation *100 / cases;
        a.greenPopulation = a.greenPopulation *100 / cases;
        a.yellowPopulation  = a.yellowPopulation *100 / cases;
        a.lightBluePopulation = a.lightBluePopulation *100 / cases;
        a.lightRedPopulation = a.lightRedPopulation *100 / cases;
        a.lightGreenPopulation = a.lightGreenPopulation *100 / cases;
        a.greyPopulation = a.greyPopulation *100 / cases;
        a.otherPopulation = a.otherPopulation *100 / cases;
      }
      return 0; //computed for all cases.
    }

    
    /// <summary>
    /// must use grey filteredimage.
    /// </summary>
    /// <returns></returns>
    internal int colorAverage()
    {
      // Must follow fillGreyArray; the averages set here are the centre that fill2CArray measures
      // against.
      if(!a.status) return -1;
      a.rNonGreyAvg = getAvg(Color_R, 1);
      a.gNonGreyAvg = getAvg(Color_G, 1);
      a.bNonGreyAvg = getAvg(Color_B, 1);
      a.redNongreyDeviation = distance_to_mean(Color_R, 1);
      a.greenNongreyDeviation = distance_to_mean(Color_G, 1);
      a.blueNongreyDeviation = distance_to_mean(Color_B, 1);
      a.p2430_color_hue_ids_to_mean = distance_to_mean(Color_H, 1);
      a.p2530_color_sat_ids_to_mean = distance_to_mean(Color_S, 1);
      
      return 1;
    }

    internal int twoColorAverage()
    {
      if(!a.status) return -1;
      // Computes the same statistics over colored pixels left out of the two-color group, so
      // fill2CArray must run first.
      a.rNonGreyNon2Avg = getAvg(Color_non_2C_RGB_R, 1);
      a.gNonGreyNon2Avg = getAvg(Color_non_2C_RGB_G, 1);
      a.bNonGreyNon2Avg = getAvg(Color_non_2C_RGB_B, 1);
      a.redNongreyNon2Deviation = distance_to_mean(Color_non_2C_RGB_R, 1);
      a.greenNongreyNon2Deviation = distance_to_mean(Color_non_2C_RGB_G, 1);
      a.blueNongreyNon2Deviation = distance_to_mean(Color_non_2C_RGB_B, 1);
      
      return 1;
    }

    /// <summary>
    /// Recounts from the raw pixels. A pixel that a.isGrey rejects with tolerance 15 counts as
    /// two-color if each channel lies within a.TwocolorCutOff of the TwoC_RGB averages, and as
    /// other color if not. Grey pixels are counted separately. This grey test differs from the
    /// a.icl.isGrey test in fillGreyArray, so these shares need not match the array split.
    /// </summary>
    internal void twoColorPopulation()
    {
      
      int increament = a.increament;
      int siz = Math.Min(a.pixelsR.Length,  Math.Min(a.pixelsG.Length,  a.pixelsB.Length) );
      if(siz < 500) increament = 1;
      else if(siz < 1000) increament = 2;
      else if(siz < 1500) increament = 3;
      if(increament < 1) increament = 1;
      int cnt = 0;
      int cnt0 = 0;
      int cnt1 = 0;
      int CUTOFF = 15;
      int avgR = getAvg(TwoC_RGB_R, 1);
      int avgG = getAvg(TwoC_RGB_G, 1);
      int avgB = getAvg(TwoC_RGB_B, 1);

      for(int i=0; i<siz; i+=increament)
      {
        if(!a.isGrey(a.pixelsR[i], a.pixelsG[i], a.pixelsB[i], CUTOFF)) 
        {
          if(Math.Abs(a.pixelsR[i] - avgR) < a.TwocolorCutOff && 
            Math.Abs(a.pixelsG[i] - avgG) < a.TwocolorCutOff && 
            Math.Abs(a.pixelsB[i] - avgB) < a.TwocolorCutOff)
            cnt++;
          else 
          {
            cnt0 ++;
          }
        }
        else cnt1++;
      }
      int siz0 = cnt + cnt0 + cnt1;
      // The shares are percentages of all samples when enough were taken; otherwise all three are
      // 0.
      if(siz0 > siz/(increament*40) )
      {
        a.Population2 = cnt  * 100 / siz0;
        a.Population2No2  = cnt0 * 100 / siz0;
        a.Population2Grey    = cnt1 * 100 / siz0;
      }
      else
      {
        a.Population2 = 0 ;
        a.Population2No2  = 0;
        a.Population2Grey     = 0;
      }
    }

    /// <summary>
    /// Counts each channel of the Grey, TwoC_RGB and Color_non_2C arrays with getCount and averages
    /// the three channels. The averages become shares of their sum, and an empty total sets all
    /// three to -1 instead of 0.
    /// </summary>
    internal void twoColorPopulation_old()
    {
      int avgGray_R = getCount(Grey_R, 1);
      int avgGray_G = getCount(Grey_G, 1);
      int avgGray_B = getCount(Grey_B, 1);
      int avgGray   = (avgGray_R + avgGray_G + avgGray_B) /3;

      int avkk_R = getCount(TwoC_RGB_R, 1);
      int avkk_G = getCount(TwoC_RGB_G, 1);
      int avkk_B = getCount(TwoC_RGB_B, 1);
      int avkk   = (avkk_R + avkk_G + avkk_B) /3;

      int avc_R = getCount(Color_non_2C_RGB_R, 1);
      int avc_G = getCount(Color_non_2C_RGB_G, 1);
      int avc_B = getCount(Color_non_2C_RGB_B, 1);
      int avc   = (avc_R + avc_G + avc_B) /3;
      int ss = avgGray + avkk + avc;
      if(ss > 0)
      {
        a.Population2 = avkk * 100 / ss;
        a.Population2No2 = avc * 100 / ss;
        a.Population2Grey = avgGray * 100 / ss;
      }
      else 
      {
        a.Population2 = -1;
        a.Population2No2 = -1;
        a.Population2Grey = -1;
      }
    }

    /// <summary>
    /// Needs fill2CArrayHue. It writes the same Population2 fields as twoColorPopulation, so
    /// whichever of the two runs last sets them.
    /// </summary>
    internal void twoColorPopulationHue()
    {
      int avgGray_R = getCount(Grey_R, 1);
      int avgGray_G = getCount(Grey_G, 1);
      int avgGray_B = getCount(Grey_B, 1);
      int avgGray   = (avgGray_R + avgGray_G + avgGray_B) /3;

      int avkk_R = getCount(Color_R, 1);
      int avkk_G = getCount(Color_G, 1);
      int avkk_B = getCount(Color_B, 1);
      int avkk   = (avkk_R + avkk_G + avkk_B) /3;

      int avc_R = getCount(TwoC_Hue_R, 1);
      int avc_G = getCount(TwoC_Hue_G, 1);
      int avc_B = getCount(TwoC_Hue_B, 1);
      int avc   = (avc_R + avc_G + avc_B) /3;

      // The non-matching colored count is all colored pixels minus the hue-matched ones, channel
      // by channel, so the three shares divide ss without overlap.
      int avn_R = avkk_R - avc_R;
      int avn_G = avkk_G - avc_G;
      int avn_B = avkk_B - avc_B;
      int avn   = ( avn_R + avn_G + avn_B) /3;
      int ss = avgGray + avc + avn;
      if(ss > 0)
      {
        a.Population2 = avc * 100 / ss;
        a.Population2No2  = avn * 100 / ss;
        a.Population2Grey = avgGray * 100 / ss;
      }
      else 
      {
        a.Population2 = -1;
        a.Population2No2 = -1;
        a.Population2Grey = -1;
      }
    }


    internal int colorDeviationFrom2Color2()
    {
      return 0;
    }



    #endregion
	}
}
