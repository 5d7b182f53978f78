using System;

namespace Peldador.TransApplet70.ColorClassification70
{
	/// <summary>
	/// Black and white attributes: the deviation of the pixels from grey, the
	/// distances of r, g, b from 0, 128 and 255 (2 and 3 sections), for all
	/// pixels and for the non grey pixels, and the r, g, b averages.
	/// </summary>
	internal class ImageColorAttributesComputingBW: ImageColorAttributesComputing2CData
	{
    int LengthCutOff = 40;

    public ImageColorAttributesComputingBW(ImageColorAttributesComputing pa1):base(pa1)
    {

    }

    /// <summary>
    /// The RMSE of the pixels from grey (code 0). It also computes the
    /// other black and white attributes (codes 2-6, 33, 35-39, 41-43).
    /// </summary>
    /// <returns></returns>
    internal int colorDeviationFromGray1()
    {
      if(!a.status) return -1;
      fillNongrayArray();
      grayDistance();
      nongrayDistance();
      a.rAvg = getAvg(a.pixelsR);
      a.gAvg = getAvg(a.pixelsG);
      a.bAvg = getAvg(a.pixelsB);
      a.colorDeviation_Nongray = deviationFromGray(true);
      return deviationFromGray(false);
    }

    #region black and white related functions

    /// <summary>
    /// non gray pixels keep r, g, b; gray pixels are 0.
    /// A pixel is non gray if its r, g, b spread is WhatIsNongrayPixel or more.
    /// </summary>
    private void fillNongrayArray()
    {
      int siz = min(a.pixelsR.Length, a.pixelsG.Length, a.pixelsB.Length);
      Color_R = new int[siz];
      Color_G = new int[siz];
      Color_B = new int[siz];
      for(int i=0; i<siz; i++)
      {
        int tmr = a.pixelsR[i];
        int tmg = a.pixelsG[i];
        int tmb = a.pixelsB[i];
        if(a.isGrey(tmr, tmg, tmb, a.WhatIsNongrayPixel))
        {
          Color_R[i] = 0;
          Color_G[i] = 0;
          Color_B[i] = 0;
        }
        else
        {
          Color_R[i] = tmr;
          Color_G[i] = tmg;
          Color_B[i] = tmb;
        }
      }
    }

    /// <summary>
    /// codes 2-6, all pixels
    /// </summary>
    private void grayDistance()
    {
      a.avgDistanceFrom0_2 = (distance_to_0_2sections(a.pixelsR, 1) + distance_to_0_2sections(a.pixelsG, 1) + distance_to_0_2sections(a.pixelsB, 1)) /3;
      a.avgDistanceFrom255_2 = (distance_to_256_2sections(a.pixelsR, 1) + distance_to_256_2sections(a.pixelsG, 1) + distance_to_256_2sections(a.pixelsB, 1)) /3;
      a.avgDistanceFrom0_3 = (distance_to_0_3sections(a.pixelsR, 1) + distance_to_0_3sections(a.pixelsG, 1) + distance_to_0_3sections(a.pixelsB, 1)) /3;
      a.avgDistanceFrom128_3 = (distance_to_128_3sections(a.pixelsR, 1) + distance_to_128_3sections(a.pixelsG, 1) + distance_to_128_3sections(a.pixelsB, 1)) /3;
      a.avgDistanceFrom255_3 = (distance_to_256_3sections(a.pixelsR, 1) + distance_to_256_3sections(a.pixelsG, 1) + distance_to_256_3sections(a.pixelsB, 1)) /3;
    }

    /// <summary>
    /// codes 35-39, non gray pixels
    /// </summary>
    private void nongrayDistance()
    {
      a.avgDistanceFrom0_2_Nongray = (distance_to_0_2sections(Color_R, 1) + distance_to_0_2sections(Color_G, 1) + distance_to_0_2sections(Color_B, 1)) /3;
      a.avgDistanceFrom255_2_Nongray = (distance_to_256_2sections(Color_R, 1) + distance_to_256_2sections(Color_G, 1) + distance_to_256_2sections(Color_B, 1)) /3;
      a.avgDistanceFrom0_3_Nongray = (distance_to_0_3sections(Color_R, 1) + distance_to_0_3sections(Color_G, 1) + distance_to_0_3sections(Color_B, 1)) /3;
      a.avgDistanceFrom128_3_Nongray = (distance_to_128_3sections(Color_R, 1) + distance_to_128_3sections(Color_G, 1) + distance_to_128_3sections(Color_B, 1)) /3;
      a.avgDistanceFrom255_3_Nongray = (distance_to_256_3sections(Color_R, 1) + distance_to_256_3sections(Color_G, 1) + distance_to_256_3sections(Color_B, 1)) /3;
    }

    /// <summary>
    /// RMSE of the pixels from gray: for each pixel the r, g, b deviation
    /// from their average.
    /// </summary>
    /// <param name="nongray">only the non gray pixels</param>
    /// <returns></returns>
    private int deviationFromGray(bool nongray)
    {
      int siz = min(a.pixelsR.Length, a.pixelsG.Length, a.pixelsB.Length);
      long ret = 0;
      long count = 0;
      for(int i=0; i<siz; i++)
      {
        int tmr = a.pixelsR[i];
        int tmg = a.pixelsG[i];
        int tmb = a.pixelsB[i];
        if(nongray && a.isGrey(tmr, tmg, tmb, a.WhatIsNongrayPixel)) continue;
        int avg = (tmr + tmg + tmb) /3;
        ret += ((tmr - avg) * (tmr - avg) + (tmg - avg) * (tmg - avg) + (tmb - avg) * (tmb - avg)) /3;
        count++;
      }
      if(count == 0) return 0;
      return (int) Math.Sqrt((double) ret / count);
    }

    /// <summary>
    /// 3 sections 0-85-170-255: average distance to 0 of the values below 85
    /// </summary>
    protected int distance_to_0_3sections(int[] array, int threshold)
    {
      int i;
      int ret = 0;
      int count = 0;
      for (i = 0; i < array.Length; i++)
      {
        if (array[i] > threshold)
        {
          if (array[i] < 85)
          {
            ret += array[i];
            count++;
          }
        }
      }
      if (count <= array.Length / LengthCutOff) return 0;
      return ret / count;
    }

    /// <summary>
    /// 3 sections 0-85-170-255: average distance to 128 of the values from 85 to 170
    /// </summary>
    protected int distance_to_128_3sections(int[] array, int threshold)
    {
      int i;
      int ret = 0;
      int count = 0;
      for (i = 0; i < array.Length; i++)
      {
        if (array[i] > threshold)
        {
          if (array[i] >= 85 && array[i] <= 170)
          {
            ret += Math.Abs(array[i] - 128);
            count++;
          }
        }
      }
      if (count <= array.Length / LengthCutOff) return 0;
      return ret / count;
    }

    /// <summary>
    /// 3 sections 0-85-170-255: average distance to 255 of the values above 170
    /// </summary>
    protected int distance_to_256_3sections(int[] array, int threshold)
    {
      int i;
      int ret = 0;
      int count = 0;
      for (i = 0; i < array.Length; i++)
      {
        if (array[i] > threshold)
        {
          if (array[i] > 170)
          {
            ret += 255 - array[i];
            count++;
          }
        }
      }
      if (count <= array.Length / LengthCutOff) return 0;
      return ret / count;
    }

    #endregion
	}
}
