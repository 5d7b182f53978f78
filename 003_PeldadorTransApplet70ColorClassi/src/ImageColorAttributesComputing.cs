/*
 * Computes integer color attributes of an image from three parallel channel arrays (red, green,
 * blue), where one index is one sampled pixel. setData stores the arrays and calls calculate,
 * which runs the gray-deviation helper, a fixed sequence of two-color helper steps and the
 * 64-block color signature, then sets the gray-image flag. The two helpers are built with a
 * reference to this instance, so they share its pixel arrays and result fields. Results are read
 * back through the getters, which return the -2 or 0 start values until setData has succeeded
 * once. ImageColorAttributesComputingLow separately classifies one pixel as black, white, grey or
 * a hue from absolute and relative thresholds.
 */
using System;

namespace Peldador.TransApplet70.ColorClassification70
{
    /// <summary>
    /// The actual work is done in this class.
    /// </summary>
    class ImageColorAttributesComputing
    {
        /// <summary>
        /// Per-pixel classifier, internal so that the helper objects holding this instance can
        /// reach it.
        /// </summary>
        internal ImageColorAttributesComputingLow icl = new ImageColorAttributesComputingLow();
        /// <summary>
        /// The three channel arrays hold the caller's array references, not copies, so changing the
        /// caller's arrays changes what a later calculate reads.
        /// </summary>
        internal int[] pixelsR;
        internal int[] pixelsG;
        internal int[] pixelsB;
        internal bool status;
        /// <summary>
        /// Threshold on colorDeviation for the gray-image flag: a deviation of 14 gives grayImage
        /// 1, while 15 gives 0.
        /// </summary>
        internal long BWCutOff = 15;
        internal int TwocolorCutOff = 25;
        internal int increament = 4; /// Every 4 pixels are taken out of the image
        internal int WhatIsNongrayPixel = 6; /// this is the spread of rgb components.
        /// <summary>
        /// Both helpers receive this instance in the constructor, so they read and write the fields
        /// declared here.
        /// </summary>
        ImageColorAttributesComputingBW BandW;
        ImageColorAttributesComputing2C TwoC;
        /// <summary>
        /// -2 marks "not yet calculated"; calculate replaces both values.
        /// </summary>
        private int colorDeviation = -2;
        private int grayImage = -2;
        internal int avgDistanceFrom0_2 = 0; /// for code 2 - Young Children
        internal int avgDistanceFrom255_2 = 0; /// for code 3 - Elderly
        internal int avgDistanceFrom0_3 = 0; /// For code 5 - late childhood
        internal int avgDistanceFrom128_3 = 0; /// for code 4 - late childhood, mid childhood, early adulthood,late adulthood
        internal int avgDistanceFrom255_3 = 0; /// for code 6 - early adulthood
        internal int colorDeviation_Nongray = -2; /// for code 33
        internal int avgDistanceFrom0_2_Nongray = 0; /// for code 35 - for 252
        internal int avgDistanceFrom255_2_Nongray = 0; /// for code 36 - for 252
        internal int avgDistanceFrom0_3_Nongray = 0; /// for code 38 - 252
        internal int avgDistanceFrom128_3_Nongray = 0; /// for code 37 - 252
        internal int avgDistanceFrom255_3_Nongray = 0; /// for code 39 - 252
        internal int avgDistanceFrom0_2_2ColorR = 0;
        internal int avgDistanceFrom255_2_2ColorR = 0;
        internal int avgDistanceFrom0_2_2ColorG = 0;
        internal int avgDistanceFrom255_2_2ColorG = 0;
        internal int avgDistanceFrom0_2_2ColorB = 0;
        internal int avgDistanceFrom255_2_2ColorB = 0;
        internal int avgDistanceFrom0_2_2Color = 0; /// for code 7 - 252
        internal int avgDistanceFrom255_2_2Color = 0; /// for code 8
        internal int redPopulation = 0; /// for code 9
        internal int bluePopulation = 0; /// for code 11
        internal int greenPopulation = 0; /// for code 10
        internal int yellowPopulation = 0;
        internal int lightBluePopulation = 0; /// for code 22
        internal int lightRedPopulation = 0; /// for code 20
        internal int lightGreenPopulation = 0; /// for code 21
        internal int blackPopulation = 0;
        internal int whitePopulation = 0;
        internal int greyPopulation = 0; /// for code 12
        internal int otherPopulation = 0; /// for code 13
        internal int Population2 = 0; /// for code 17 - for 252
        internal int Population2Grey = 0; /// for code 18 - for 252
        internal int Population2No2 = 0; /// for code 19 - for 252
        internal int redNongreyDeviation = 0; /// for 23
        internal int greenNongreyDeviation = 0; /// for 24
        internal int blueNongreyDeviation = 0; /// for 25
        internal int rAvg = 0;
        internal int gAvg = 0;
        internal int bAvg = 0;
        internal int rNonGreyAvg = 0; /// for code 14 - 252
        internal int gNonGreyAvg = 0; /// for code 15 - 252
        internal int bNonGreyAvg = 0; /// for code 16 - 252
        internal int redNongreyNon2Deviation = 0; /// for code 30
        internal int greenNongreyNon2Deviation = 0; ///for code 31
        internal int blueNongreyNon2Deviation = 0; /// for code 32
        internal int rNonGreyNon2Avg = 0; /// for code 27 - 252
        internal int gNonGreyNon2Avg = 0; /// for code 28 - 252
        internal int bNonGreyNon2Avg = 0; /// for code 29 - 252
        /// <summary>
        /// Starts as 64 zeros; calculate replaces it with the array built by isc.
        /// </summary>
        internal int[] colorSignature64_in_1_10th_percent = new int[64];
        internal int colorSignature64_colorCount = 0;
        internal int colorSignature64_sum = 0;
        internal int p2430_color_hue_ids_to_mean = 0; /// avg hue dist for 64-block hue for HSL
        internal int p2530_color_sat_ids_to_mean = 0; /// avg sat dist for the 64-block sat for HSL
        internal int colorSignature64_distance_to_mean=0; 
        internal IsAcolor2 isc = new IsAcolor2();
        /// <summary>
        /// Creates the helpers here because they need this to exist.
        /// </summary>
        public ImageColorAttributesComputing()
        {
            BandW = new ImageColorAttributesComputingBW(this);
            TwoC = new ImageColorAttributesComputing2C(this);
        }
        /// <summary>
        /// The channels are checked in order, red, green, then blue. If green is null, pixelsR is
        /// already replaced, status stays false, calculate does not run, and the results from the
        /// previous call remain. On success it calculates at once and returns true.
        /// </summary>
        internal bool setData(int[] pixelsR1, int[] pixelsG1, int[] pixelsB1)
        {
            status = false;
            if (pixelsR1 != null) pixelsR = pixelsR1; else return false;
            if (pixelsG1 != null) pixelsG = pixelsG1; else return false;
            if (pixelsB1 != null) pixelsB = pixelsB1; else return false;
            status = true;
            this.calculate();
            return true;
        }
        /// <summary>
        /// Returns 1 if the image is a grayscale image, 0 if not.
        /// </summary>
        internal int isGrayImage() { return this.grayImage; }
        /// <summary>
        /// The color deviation from a gray image.
        /// <para/>This is the RMSE for any pixel from gray pixel.
        /// </summary>
        internal int colorDeviationFromGray() { return this.colorDeviation; }
        /// <summary>
        /// Each getter returns the field as the last calculate left it, or 0 if calculate has not
        /// yet run.
        /// </summary>
        internal int getAvgDistanceFrom0_2() { return this.avgDistanceFrom0_2; }
        internal int getAvgDistanceFrom255_2() { return this.avgDistanceFrom255_2; }
        internal int getAvgDistanceFrom0_3() { return this.avgDistanceFrom0_3; }
        internal int getAvgDistanceFrom128_3() { return this.avgDistanceFrom128_3; }
        internal int getAvgDistanceFrom255_3() { return this.avgDistanceFrom255_3; }
        internal int colorDeviationFromGray_Nongray() { return this.colorDeviation_Nongray; }
        internal int getAvgDistanceFrom0_2_Nongray() { return this.avgDistanceFrom0_2_Nongray; }
        internal int getAvgDistanceFrom255_2_Nongray() { return this.avgDistanceFrom255_2_Nongray; }
        internal int getAvgDistanceFrom0_3_Nongray() { return this.avgDistanceFrom0_3_Nongray; }
        internal int getAvgDistanceFrom128_3_Nongray() { return this.avgDistanceFrom128_3_Nongray; }
        internal int getAvgDistanceFrom255_3_Nongray() { return this.avgDistanceFrom255_3_Nongray; }
        internal int getAvgDistanceFrom0_2Color() { return this.avgDistanceFrom0_2_2Color; }
        internal int getAvgDistanceFrom255_2Color() { return this.avgDistanceFrom255_2_2Color; }
        internal int getRedPopulation() { return redPopulation; }
        internal int getBluePopulation() { return bluePopulation; }
        internal int getGreenPopulation() { return greenPopulation; }
        internal int getYellowPopulation() { return yellowPopulation; }
        internal int getLightBluePopulation() { return lightBluePopulation; }
        internal int getLightGreenPopulation() { return lightGreenPopulation; }
        internal int getLightRedPopulation() { return lightRedPopulation; }
        internal int getGreyPopulation() { return greyPopulation; }
        internal int getOtherPopulation() { return otherPopulation; }
        /// <summary>
        /// Uses a truncated integer mean and strict comparisons. For r=100, g=110, b=120 the mean
        /// is 110 and the deviations are 10, 0 and 10. A thresh of 11 gives true and a thresh of 10
        /// gives false.
        /// </summary>
        internal bool isGrey(int r, int g, int b, int thresh)
        {
            int iSum = (r + g + b) / 3;
            if (System.Math.Abs(r - iSum) < thresh &&
                System.Math.Abs(g - iSum) < thresh &&
                System.Math.Abs(b - iSum) < thresh) return true;
            else return false;
        }
        internal int get2ColorPopulation() { return this.Population2; }
        internal int get2ColorGreyPopulation() { return this.Population2Grey; }
        internal int get2ColorNo2Population() { return this.Population2No2; }
        internal int redAvg() { return this.rAvg; }
        internal int greenAvg() { return this.gAvg; }
        internal int blueAvg() { return this.bAvg; }
        internal int redNonGreyAvg() { return this.rNonGreyAvg; }
        internal int greenNonGreyAvg() { return this.gNonGreyAvg; }
        internal int blueNonGreyAvg() { return this.bNonGreyAvg; }
        internal int getRedNongreyDeviation() { return this.redNongreyDeviation; }
        internal int getGreenNongreyDeviation() { return this.greenNongreyDeviation; }
        internal int getBlueNongreyDeviation() { return this.blueNongreyDeviation; }
        internal int redNonGreyNon2Avg() { return this.rNonGreyNon2Avg; }
        internal int greenNonGreyNon2Avg() { return this.gNonGreyNon2Avg; }
        internal int blueNonGreyNon2Avg() { return this.bNonGreyNon2Avg; }
        internal int getRedNongreyNon2Deviation() { return this.redNongreyNon2Deviation; }
        internal int getGreenNongreyNon2Deviation() { return this.greenNongreyNon2Deviation; }
        internal int getBlueNongreyNon2Deviation() { return this.blueNongreyNon2Deviation; }
        /// <summary>
        /// Returns the field's array reference itself, so a caller that writes into it changes the
        /// stored signature.
        /// </summary>
        internal int[] getColorSignature64_in_1_10th_percent()
        {
            return this.colorSignature64_in_1_10th_percent;
        }
        internal int getColorSignature64_colerCount() { return this.colorSignature64_colorCount; }
        internal int getColorSignature64_sum() { return this.colorSignature64_sum; }
        internal int getColorSignature64_distance_to_mean() { return this.colorSignature64_distance_to_mean; }

        /// <summary>
        /// Computes every attribute in a fixed order. The helper fill steps run before the helper
        /// steps listed after them. The gray flag is set last because it needs colorDeviation. It
        /// always returns true.
        /// </summary>
        internal bool calculate()
        {
            colorDeviation = BandW.colorDeviationFromGray1();
            TwoC.fillGreyArray();
            TwoC.colorDistance();
            TwoC.colorPopulation();
            TwoC.colorAverage();
            TwoC.fill2CArray();
            TwoC.twoColorAverage();
            TwoC.twoColorPopulation();
            this.colorSignature64_in_1_10th_percent = isc.getColorSignature64_in_1_10th_percent(pixelsR, pixelsG,pixelsB);
            // Count, sum and distance are all derived from the signature just computed, so they
            // must follow the line above.
            this.colorSignature64_colorCount = isc.getCount(this.colorSignature64_in_1_10th_percent, 4);
            this.colorSignature64_sum = isc.getSum(this.colorSignature64_in_1_10th_percent, 4);
            this.colorSignature64_distance_to_mean = isc.getAvgDistance_to_mean(this.colorSignature64_in_1_10th_percent, 4);
            if (colorDeviation < BWCutOff)
                grayImage = 1;
            else
                grayImage = 0;
            return true;
        }
    }
    /// <summary>
    /// Classifies one RGB pixel by its component values. Every hue test first rejects grey pixels,
    /// and black and white pixels count as grey.
    /// </summary>
    class ImageColorAttributesComputingLow
    {
        /// <summary>
        /// Absolute threshold. It makes a pixel black below 20 on all channels, white above 235 on
        /// all channels, and grey-candidate when each channel is within 20 of the mean.
        /// </summary>
        private int cutOff = 20;
        private int cutOff_relative = 20; /// spread of the components, in percent of their average, below which a pixel is grey
        public ImageColorAttributesComputingLow()
        {
        }
        /// <summary>
        /// True only for the strong hues, where one channel exceeds twice each of the others.
        /// </summary>
        internal bool isFixedColor(int r, int g, int b)
        {
            return (isRed(r, g, b) || isGreen(r, g, b) || isBlue(r, g, b));
        }
        /// <summary>
        /// For r=200, g=90, b=50 the mean is 113 and red is 87 away from it, so the pixel is not
        /// grey. Since 200 &gt; 180 and 200 &gt; 100, it is red.
        /// </summary>
        internal bool isRed(int r, int g, int b)
        {
            if (isGrey(r, g, b)) return false;
            return r > 2 * g && r > 2 * b;
        }
        /// <summary>
        /// A weaker test than isRed: red only has to be the largest channel, so r=200, g=150, b=50
        /// is light red but not red.
        /// </summary>
        internal bool isLightRed(int r, int g, int b)
        {
            if (isGrey(r, g, b)) return false;
            return r > g && r > b;
        }
        internal bool isGreen(int r, int g, int b)
        {
            if (isGrey(r, g, b)) return false;
            return g > 2 * r && g > 2 * b;
        }
        internal bool isLightGreen(int r, int g, int b)
        {
            if (isGrey(r, g, b)) return false;
            return g > r && g > b;
        }
        internal bool isBlue(int r, int g, int b)
        {
            if (isGrey(r, g, b)) return false;
            return b > 2 * r && b > 2 * g;
        }
        /// <summary>
        /// For a non-grey pixel, this returns true when blue exceeds both red and green.
        /// </summary>
        internal bool isLightBlue(int r, int g, int b)
        {
            if (isGrey(r, g, b)) return false;
            return ((b > 2 * r) && (b > g) && (g > r)) || ((b > r) && (b > g));
        }
        /// <summary>
        /// For r=200, g=180, b=60, the mean of 146 is far from red, so the pixel is not grey. Both
        /// 200 and 180 exceed 120, so it is yellow.
        /// </summary>
        internal bool isYellow(int r, int g, int b)
        {
            if (isGrey(r, g, b)) return false;
            return r > 2 * b && g > 2 * b;
        }
        internal bool isLightYellow(int r, int g, int b)
        {
            if (isGrey(r, g, b)) return false;
            return r > b && g > b;
        }
        /// <summary>
        /// Strict comparison: a channel value of exactly 20 is not black.
        /// </summary>
        internal bool isBlack(int r, int g, int b)
        {
            return (r < this.cutOff && g < this.cutOff && b < this.cutOff);
        }
        /// <summary>
        /// A gray color can not have a color artifact. If a r cutOff number a color has to be
        /// different then some other r number. A gray pixel has the same artifacts.
        /// </summary>
        internal bool isGrey(int r, int g, int b)
        {
            // Truncated integer mean. The zero check returns before the division by avg below can
            // fail.
            int avg = (r+g+b)/3;
            if (avg == 0) return true;
            if (isWhite(r, g, b)) return true;
            if (isBlack(r, g, b)) return true;
            // Absolute test: every channel must lie within cutOff of the mean.
            bool cond1 = System.Math.Abs(r - avg) < cutOff &&
                System.Math.Abs(g - avg) < cutOff &&
                System.Math.Abs(b - avg) < cutOff;
            bool cond2 = false;
            int xtrm_high = System.Math.Max(r, System.Math.Max(g, b));
            int xtrm_low = System.Math.Min(r, System.Math.Min(g, b));
            // Relative test: the spread between the largest and smallest channel, as a percent of
            // the mean. For 100, 110, 120 it is 2000/110 = 18, so the pixel is grey. For 60, 70,
            // 80, both pass the absolute test, but 2000/70 = 28, so it is not grey.
            int ratio1 = ((xtrm_high - xtrm_low) * 100) / avg;
            if (ratio1 < this.cutOff_relative) cond2 = true;
            // Both tests must hold. The absolute test alone would accept dark pixels whose
            // channels differ strongly relative to their level.
            return cond1 & cond2;
        }
        /// <summary>
        /// Strict comparison: every channel must exceed 235, so 235 itself is not white.
        /// </summary>
        internal bool isWhite(int r, int g, int b) { return r > 255 - cutOff && g > 255 - cutOff && b > 255-cutOff; }
    }
}
