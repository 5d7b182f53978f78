/*
 * Turns a numeric code into one integer feature of an AttributorLayer, with getTemplateElement as
 * the single entry point. Codes 0 to 99 run helpers inherited from abmBioLayerBioStatisticsLow
 * over the layer's inputArrayY (paired with new_h) or inputArrayX (paired with new_w). Codes 100
 * to 209 and 500 to 640 go to two colour filters, which are built in the constructor and given
 * bitmaps through setImage and setImage2. Codes 300 to 324 read the layer's countingTemplateArray,
 * and codes 400 to 431 run a transform and read its output arrays. Any other code yields 0.
 */
using System.Drawing;
using Peldador.TransApplet70.ImagePacket70;

namespace Peldador.TransApplet70.Attributor70
{
    /// <summary>
    /// The four transform arrays are the only feature data held here. Every statistic code reads
    /// the layer's arrays, lengths and sums at the moment of the call, so a result follows whatever
    /// the layer holds then.
    /// </summary>
    class abmBioLayerBioStatistics:abmBioLayerBioStatisticsLow
    {
        /// <summary>
        /// This is the same layer instance that goes to the base constructor. It is kept here so
        /// getTemplateElement and performTransform can reach its input arrays, sum, counting table
        /// and the value passed to the transformation.
        /// </summary>
        AttributorLayer abmbilb;
        /// <summary>
        /// Both filters are built over the same layer, but each gets its bitmap through a separate
        /// setter. This lets codes 100–209 and 500–640 report on two different images.
        /// </summary>
        public abmBioLayerBioStatistics(AttributorLayer abmbilb1):base(abmbilb1)
        {
            abmbilb = abmbilb1;
            cfilter = new abmBioLayerBioColorFilter2(abmbilb1);
            cfilter2 = new abmBioLayerBioColorFilter2(abmbilb1);
        }
        bool canDisplay = false;
        abmBioLayerBioColorFilter2 cfilter = null;
        /// <summary>
        /// performTransform sets this flag and init clears it. getTemplateElement never checks it,
        /// so the transform codes recompute on every call.
        /// </summary>
        bool transformed = false;

        /// <summary>
        /// Codes 400–431 read entries 0–7 of each of these four arrays, so each must hold at least
        /// eight values. They stay null until performTransform has run at least once.
        /// </summary>
        int[] hadamardArrayX;
        int[] hadamardArrayY;
        int[] affineArrayX;
        int[] affineArrayY;
        abmBioLayerBioColorFilter2 cfilter2 = null;

        /// <summary>
        /// Hands the bitmap to the filter behind codes 100–209 and returns whatever success flag
        /// that filter reports.
        /// </summary>
        public bool setImage(System.Drawing.Bitmap temp1)
        {
            return cfilter.setImage(temp1);
        }
        /// <summary>
        /// Works like setImage, but for the filter behind codes 500–640. Feeding one filter leaves
        /// the other untouched.
        /// </summary>
        public bool setImage2(System.Drawing.Bitmap temp1)
        {
            return cfilter2.setImage(temp1);
        }
        /// <summary>
        /// Only resets the transformed flag. The transform arrays, both filters and any bitmaps
        /// given to them stay as they are.
        /// </summary>
        public void init()
        {
            transformed = false;
        }

        /// <summary>
        /// Dispatches on iCode. Any code without a case returns 0, including negative values and
        /// the gaps 210–299, 325–399, 432–499 and 641–999. For example, code 3 calls avg on
        /// inputArrayY with new_h and 15, and code 135 asks the first filter for its code 35.
        /// </summary>
        internal int getTemplateElement(int iCode)
        {
            int result = 0;
            
            // The layer sum is fetched up front for every code, although only cases 31 and 32 use
            // this copy. Case 0 asks the layer again.
            int sum_ = abmbilb.getSum();
            switch (iCode)
            {
                // common templates
                case 0:
                    {
                        int sum = abmbilb.getSum();
                        result = sum;
                    }
                    break;
                // Codes 1 to 30 come in pairs. Each odd code works on inputArrayY with new_h, and
                // the next even code calls the same helper with the same trailing arguments on
                // inputArrayX with new_w.
                case 1:
                    {
                        int result3 = avg(abmbilb.inputArrayY, abmbilb.new_h, 10);
                        result = result3;
                    }
                    break;
                case 2:
                    {
                        int result4 = avg(abmbilb.inputArrayX, abmbilb.new_w, 10);
                        result = result4;
                    }
                    break;
                // Codes 3 and 4 differ from codes 1 and 2 only in the last argument, 15 instead of
                // 10. Codes 13 and 14 call avg with 5.
                case 3:
                    {
                        int result5 = avg(abmbilb.inputArrayY, abmbilb.new_h, 15);
                        result = result5;
                    }
                    break;
                case 4:
                    {
                        int result6 = avg(abmbilb.inputArrayX, abmbilb.new_w, 15);
                        result = result6;
                    }
                    break;
                case 5:
                    {
                        // The stddev pairs use 10 at codes 5/6, 5 at codes 9/10 and 20 at codes
                        // 21/22. Codes 58/59 and 68/69 use its four-argument form.
                        int result7 = stddev(abmbilb.inputArrayY, abmbilb.new_h, 10);
                        result = result7;
                    }
                    break;
                case 6:
                    {
                        int result8 = stddev(abmbilb.inputArrayX, abmbilb.new_w, 10);
                        result = result8;
                    }
                    break;
                case 7:
                    {
                        // fluidigmCount_ilands is called with 5 at codes 7/8 and with 10 at codes
                        // 19/20. Codes 60–63 and 66/67 pass the same number twice.
                        int result9 = fluidigmCount_ilands(abmbilb.inputArrayY, abmbilb.new_h, 5);
                        result = result9;
                    }
                    break;
                case 8:
                    {
                        int result10 = fluidigmCount_ilands(abmbilb.inputArrayX, abmbilb.new_w, 5);
                        result = result10;
                    }
                    break;
                case 9:
                    {
                        int result11 = stddev(abmbilb.inputArrayY, abmbilb.new_h, 5);
                        result = result11;
                    }
                    break;
                case 10:
                    {
                        int result12 = stddev(abmbilb.inputArrayX, abmbilb.new_w, 5);
                        result = result12;
                    }
                    break;
                case 11:
                    {
                        // The getCenter_gravity pairs with three arguments use 20 here, 10 at
                        // codes 15/16 and 5 at codes 17/18.
                        int result13 = getCenter_gravity(abmbilb.inputArrayY, abmbilb.new_h, 20);
                        result = result13;
                    }
                    break;
                case 12:
                    {
                        int result14 = getCenter_gravity(abmbilb.inputArrayX, abmbilb.new_w, 20);
                        result = result14;
                    }
                    break;
                case 13:
                    {
                        int result15 = avg(abmbilb.inputArrayY, abmbilb.new_h, 5);
                        result = result15;
                    }
                    break;
                case 14:
                    {
                        int result16 = avg(abmbilb.inputArrayX, abmbilb.new_w, 5);
                        result = result16;
                    }
                    break;
                case 15:
                    {
                        int result17 = getCenter_gravity(abmbilb.inputArrayY, abmbilb.new_h, 10);
                        result = result17;
                    }
                    break;
                case 16:
                    {
                        int result18 = getCenter_gravity(abmbilb.inputArrayX, abmbilb.new_w, 10);
                        result = result18;
                    }
                    break;
                case 17:
                    {
                        int result19 = getCenter_gravity(abmbilb.inputArrayY, abmbilb.new_h, 5);
                        result = result19;
                    }
                    break;
                case 18:
                    {
                        int result20 = getCenter_gravity(abmbilb.inputArrayX, abmbilb.new_w, 5);
                        result = result20;
                    }
                    break;
                case 19:
                    {
                        int result21 = fluidigmCount_ilands(abmbilb.inputArrayY, abmbilb.new_h, 10);
                        result = result21;
                    }
                    break;
                case 20:
                    {
                        int result22 = fluidigmCount_ilands(abmbilb.inputArrayX, abmbilb.new_w, 10);
                        result = result22;
                    }
                    break;
                case 21:
                    {
                        int result23 = stddev(abmbilb.inputArrayY, abmbilb.new_h, 20);
                        result = result23;
                    }
                    break;
                case 22:
                    {
                        int result24 = stddev(abmbilb.inputArrayX, abmbilb.new_w, 20);
                        result = result24;
                    }
                    break;
                case 23:
                    {
                        // sMaxCut takes two trailing numbers, 2 and 10. Codes 70/71 add a third,
                        // 5.
                        int result25 = sMaxCut(abmbilb.inputArrayY, abmbilb.new_h, 2, 10);
                        result = result25;
                    }
                    break;
                case 24:
                    {
                        int result26 = sMaxCut(abmbilb.inputArrayX, abmbilb.new_w, 2, 10);
                        result = result26;
                    }
                    break;
                case 25:
                    {
                        // The occupation pairs use 10 at codes 25/26 and 5 at codes 27/28. Codes
                        // 72/73 repeat 10 as a fourth argument.
                        int result27 = occupation(abmbilb.inputArrayY, abmbilb.new_h, 10);
                        result = result27;
                    }
                    break;
                case 26:
                    {
                        int result28 = occupation(abmbilb.inputArrayX, abmbilb.new_w, 10);
                        result = result28;
                    }
                    break;
                case 27:
                    {
                        int result29 = occupation(abmbilb.inputArrayY, abmbilb.new_h, 5);
                        result = result29;
                    }
                    break;
                case 28:
                    {
                        int result30 = occupation(abmbilb.inputArrayX, abmbilb.new_w, 5);
                        result = result30;
                    }
                    break;
                case 29:
                    {
                        // Codes 29 and 30 are the only ones that call sMax.
                        int result31 = sMax(abmbilb.inputArrayY, abmbilb.new_h, 5);
                        result = result31;
                    }
                    break;
                case 30:
                    {
                        int result32 = sMax(abmbilb.inputArrayX, abmbilb.new_w, 5);
                        result = result32;
                    }
                    break;
                // Returns the share of the layer sum left after subtracting FD5(0), scaled by 100
                // and truncated by integer division. A zero or negative sum skips the division and
                // leaves 0. For example, a sum of 200 and FD5(0) of 50 give (200 − 50) * 100 / 200
                // = 75. The multiply by 100 is done in int, so the difference must stay below
                // about 21.4 million to avoid wrapping.
                case 31:
                    result = 0;
                    if (sum_ > 0)
                    {
                        result = (sum_ - FD5(0)) * 100 / sum_;
                    }
                    break;
                // Uses the same formula with FD7(0). If FD7(0) exceeds the sum, the result is
                // negative: a sum of 100 and FD7(0) of 150 give (100 − 150) * 100 / 100 = −50.
                case 32:
                    result = 0;
                    if (sum_ > 0)
                    {
                        result = (sum_ - FD7(0)) * 100 / sum_;
                    }
                    break;
                // Codes 33–41 call getCenter_gravity on inputArrayX with 10 followed by a pair of
                // bounds. The pairs split 0–100 into halves (0–50, 50–100), thirds (0–33, 33–66,
                // 66–99) and quarters (0–25 through 75–100).
                case 33:
                    {
                        int result3r3 = getCenter_gravity(abmbilb.inputArrayX, abmbilb.new_w, 10, 0, 50);
                        result = result3r3;
                    }
                    break;
                case 34:
                    {
                        int result4r4 = getCenter_gravity(abmbilb.inputArrayX, abmbilb.new_w, 10, 50, 100);
                        result = result4r4;
                    }
                    break;
                case 35:
                    {
                        int result5r5 = getCenter_gravity(abmbilb.inputArrayX, abmbilb.new_w, 10, 0, 33);
                        result = result5r5;
                    }
                    break;
                case 36:
                    {
                        int result6r6 = getCenter_gravity(abmbilb.inputArrayX, abmbilb.new_w, 10, 33, 66);
                        result = result6r6;
                    }
                    break;
                case 37:
                    {
                        int result7r7 = getCenter_gravity(abmbilb.inputArrayX, abmbilb.new_w, 10, 66, 99);
                        result = result7r7;
                    }
                    break;
                case 38:
                    {
                        int result8r8 = getCenter_gravity(abmbilb.inputArrayX, abmbilb.new_w, 10, 0, 25);
                        result = result8r8;
                    }
                    break;
                case 39:
                    {
                        int result9r9 = getCenter_gravity(abmbilb.inputArrayX, abmbilb.new_w, 10, 25, 50);
                        result = result9r9;
                    }
                    break;
                case 40:
                    {
                        int result10r10 = getCenter_gravity(abmbilb.inputArrayX, abmbilb.new_w, 10, 50, 75);
                        result = result10r10;
                    }
                    break;
                case 41:
                    {
                        int result11r11 = getCenter_gravity(abmbilb.inputArrayX, abmbilb.new_w, 10, 75, 100);
                        result = result11r11;
                    }
                    break;
                // Codes 42–50 mirror codes 33–41 on inputArrayY one for one. Code n here takes the
                // same bounds as code n − 9, so 42 uses 0–50 like 33, and 50 uses 75–100 like 41.
                case 42:
                    {
                        int result12r12 = getCenter_gravity(abmbilb.inputArrayY, abmbilb.new_h, 10, 0, 50);
                        result = result12r12;
                    }
                    break;
                case 43:
                    {
                        int result13r13 = getCenter_gravity(abmbilb.inputArrayY, abmbilb.new_h, 10, 50, 100);
                        result = result13r13;
                    }
                    break;
                case 44:
                    {
                        int result14r14 = getCenter_gravity(abmbilb.inputArrayY, abmbilb.new_h, 10, 0, 33);
                        result = result14r14;
                    }
                    break;
                case 45:
                    {
                        int result15r15 = getCenter_gravity(abmbilb.inputArrayY, abmbilb.new_h, 10, 33, 66);
                        result = result15r15;
                    }
                    break;
                case 46:
                    {
                        int result16r16 = getCenter_gravity(abmbilb.inputArrayY, abmbilb.new_h, 10, 66, 99);
                        result = result16r16;
                    }
                    break;
                case 47:
                    {
                        int result17r17 = getCenter_gravity(abmbilb.inputArrayY, abmbilb.new_h, 10, 0, 25);
                        result = result17r17;
                    }
                    break;
                case 48:
                    {
                        int result18r18 = getCenter_gravity(abmbilb.inputArrayY, abmbilb.new_h, 10, 25, 50);
                        result = result18r18;
                    }
                    break;
                case 49:
                    {
                        int result19r19 = getCenter_gravity(abmbilb.inputArrayY, abmbilb.new_h, 10, 50, 75);
                        result = result19r19;
                    }
                    break;
                case 50:
                    {
                        int result20r20 = getCenter_gravity(abmbilb.inputArrayY, abmbilb.new_h, 10, 75, 100);
                        result = result20r20;
                    }
                    break;
                case 51:
                    {
                        // Codes 51 and 52 use the three-argument center call with 30. Code 53 uses
                        // 50 on inputArrayX only, which breaks the pairing, so code 54 starts
                        // again on inputArrayY.
                        int result21r21 = getCenter_gravity(abmbilb.inputArrayY, abmbilb.new_h, 30);
                        result = result21r21;
                    }
                    break;
                case 52:
                    {
                        int result22r22 = getCenter_gravity(abmbilb.inputArrayX, abmbilb.new_w, 30);
                        result = result22r22;
                    }
                    break;
                case 53:
                    {
                        int result23r23 = getCenter_gravity(abmbilb.inputArrayX, abmbilb.new_w, 50);
                        result = result23r23;
                    }
                    break;
                case 54:
                    {
                        // From 54 to 73, each even code uses inputArrayY and the next odd code
                        // uses inputArrayX, calling four-argument helper forms. In these calls the
                        // fourth argument repeats the third (10/10, 15/15, 5/5, 20/20); the
                        // exception is sMaxCut at 70/71.
                        int result24r24 = avg(abmbilb.inputArrayY, abmbilb.new_h, 10, 10);
                        result = result24r24;
                    }
                    break;
                case 55:
                    {
                        int result25r25 = avg(abmbilb.inputArrayX, abmbilb.new_w, 10, 10);
                        result = result25r25;
                    }
                    break;
                case 56:
                    {
                        int result26r26 = avg(abmbilb.inputArrayY, abmbilb.new_h, 15, 15);
                        result = result26r26;
                    }
                    break;
                case 57:
                    {
                        int result27r27 = avg(abmbilb.inputArrayX, abmbilb.new_w, 15, 15);
                        result = result27r27;
                    }
                    break;
                case 58:
                    {
                        int result28r28 = stddev(abmbilb.inputArrayY, abmbilb.new_h, 10, 10);
                        result = result28r28;
                    }
                    break;
                case 59:
                    {
                        int result29r29 = stddev(abmbilb.inputArrayX, abmbilb.new_w, 10, 10);
                        result = result29r29;
                    }
                    break;
                case 60:
                    {
                        int result30r30 = fluidigmCount_ilands(abmbilb.inputArrayY, abmbilb.new_h, 5, 5);
                        result = result30r30;
                    }
                    break;
                case 61:
                    {
                        int result31r31 = fluidigmCount_ilands(abmbilb.inputArrayX, abmbilb.new_w, 5, 5);
                        result = result31r31;
                    }
                    break;
                case 62:
                    {
                        int result32r32 = fluidigmCount_ilands(abmbilb.inputArrayY, abmbilb.new_h, 20, 20);
                        result = result32r32;
                    }
                    break;
                case 63:
                    {
                        int result33 = fluidigmCount_ilands(abmbilb.inputArrayX, abmbilb.new_w, 20, 20);
                        result = result33;
                    }
                    break;
                case 64:
                    {
                        int result34 = avg(abmbilb.inputArrayY, abmbilb.new_h, 5, 5);
                        result = result34;
                    }
                    break;
                case 65:
                    {
                        int result35 = avg(abmbilb.inputArrayX, abmbilb.new_w, 5, 5);
                        result = result35;
                    }
                    break;
                case 66:
                    {
                        int result36 = fluidigmCount_ilands(abmbilb.inputArrayY, abmbilb.new_h, 10, 10);
                        result = result36;
                    }
                    break;
                case 67:
                    {
                        int result37 = fluidigmCount_ilands(abmbilb.inputArrayX, abmbilb.new_w, 10, 10);
                        result = result37;
                    }
                    break;
                case 68:
                    {
                        int result38 = stddev(abmbilb.inputArrayY, abmbilb.new_h, 20, 20);
                        result = result38;
                    }
                    break;
                case 69:
                    {
                        int result39 = stddev(abmbilb.inputArrayX, abmbilb.new_w, 20, 20);
                        result = result39;
                    }
                    break;
                case 70:
                    {
                        // This passes the same 2 and 10 as codes 23/24, plus a trailing 5.
                        int result40 = sMaxCut(abmbilb.inputArrayY, abmbilb.new_h, 2, 10, 5);
                        result = result40;
                    }
                    break;
                case 71:
                    {
                        int result41 = sMaxCut(abmbilb.inputArrayX, abmbilb.new_w, 2, 10, 5);
                        result = result41;
                    }
                    break;
                case 72:
                    {
                        int result42 = occupation(abmbilb.inputArrayY, abmbilb.new_h, 10, 10);
                        result = result42;
                    }
                    break;
                case 73:
                    {
                        int result43 = occupation(abmbilb.inputArrayX, abmbilb.new_w, 10, 10);
                        result = result43;
                    }
                    break;
                case 74:
                    // Codes 74–77 on inputArrayY and 78–81 on inputArrayX call the weighted-region
                    // helper with 10 and 4. The final argument steps 0, 1, 2, 3, so code 74 + k
                    // and code 78 + k differ only in axis.
                    result = getCenter_gravity_weightRegion(abmbilb.inputArrayY, abmbilb.new_h, 10, 4, 0);
                    break;
                case 75:
                    result = getCenter_gravity_weightRegion(abmbilb.inputArrayY, abmbilb.new_h, 10, 4, 1);
                    break;
                case 76:
                    result = getCenter_gravity_weightRegion(abmbilb.inputArrayY, abmbilb.new_h, 10, 4, 2);
                    break;
                case 77:
                    result = getCenter_gravity_weightRegion(abmbilb.inputArrayY, abmbilb.new_h, 10, 4, 3);
                    break;
                case 78:
                    result = getCenter_gravity_weightRegion(abmbilb.inputArrayX, abmbilb.new_w, 10, 4, 0);
                    break;
                case 79:
                    result = getCenter_gravity_weightRegion(abmbilb.inputArrayX, abmbilb.new_w, 10, 4, 1);
                    break;
                case 80:
                    result = getCenter_gravity_weightRegion(abmbilb.inputArrayX, abmbilb.new_w, 10, 4, 2);
                    break;
                case 81:
                    result = getCenter_gravity_weightRegion(abmbilb.inputArrayX, abmbilb.new_w, 10, 4, 3);
                    break;
                case 82:
                    // Codes 82–90 on inputArrayX slide a bound pair from 5–15 up to 85–95 in steps
                    // of 10. Across those codes the third argument goes 5, 10, 15, 20, 25 and back
                    // down to 5, and 90 is passed in every call.
                    result = getRegionSum(abmbilb.inputArrayX, abmbilb.new_w, 5, 90, 5, 15);
                    break;
                case 83:
                    result = getRegionSum(abmbilb.inputArrayX, abmbilb.new_w, 10, 90, 15, 25);
                    break;
                case 84:
                    result = getRegionSum(abmbilb.inputArrayX, abmbilb.new_w, 15, 90, 25, 35);
                    break;
                case 85:
                    result = getRegionSum(abmbilb.inputArrayX, abmbilb.new_w, 20, 90, 35, 45);
                    break;
                case 86:
                    result = getRegionSum(abmbilb.inputArrayX, abmbilb.new_w, 25, 90, 45, 55);
                    break;
                case 87:
                    result = getRegionSum(abmbilb.inputArrayX, abmbilb.new_w, 20, 90, 55, 65);
                    break;
                case 88:
                    result = getRegionSum(abmbilb.inputArrayX, abmbilb.new_w, 15, 90, 65, 75);
                    break;
                case 89:
                    result = getRegionSum(abmbilb.inputArrayX, abmbilb.new_w, 10, 90, 75, 85);
                    break;
                case 90:
                    result = getRegionSum(abmbilb.inputArrayX, abmbilb.new_w, 5, 90, 85, 95);
                    break;
                case 91:
                    // Codes 91–99 mirror codes 82–90 on inputArrayY, so code n here uses the same
                    // arguments as code n − 9.
                    result = getRegionSum(abmbilb.inputArrayY, abmbilb.new_h, 5, 90, 5, 15);
                    break;
                case 92:
                    result = getRegionSum(abmbilb.inputArrayY, abmbilb.new_h, 10, 90, 15, 25);
                    break;
                case 93:
                    result = getRegionSum(abmbilb.inputArrayY, abmbilb.new_h, 15, 90, 25, 35);
                    break;
                case 94:
                    result = getRegionSum(abmbilb.inputArrayY, abmbilb.new_h, 20, 90, 35, 45);
                    break;
                case 95:
                    result = getRegionSum(abmbilb.inputArrayY, abmbilb.new_h, 25, 90, 45, 55);
                    break;
                case 96:
                    result = getRegionSum(abmbilb.inputArrayY, abmbilb.new_h, 20, 90, 55, 65);
                    break;
                case 97:
                    result = getRegionSum(abmbilb.inputArrayY, abmbilb.new_h, 15, 90, 65, 75);
                    break;
                case 98:

                    result = getRegionSum(abmbilb.inputArrayY, abmbilb.new_h, 10, 90, 75, 85);
                    break;
                case 99:
                    result = getRegionSum(abmbilb.inputArrayY, abmbilb.new_h, 5, 90, 85, 95);
                    break;

                // color filter codes
                case 100:
                case 101:
                case 102:
                case 103:
                case 104:
                case 105:
                case 106:
                case 107:
                case 108:
                case 109:
                    // Every code from 100 to 209 forwards iCode − 100 to the first filter, so that
                    // filter sees codes 0–109. For example, 135 asks it for 35.
                    result = cfilter.getTemplateElement(iCode - 100);
                    break;
                case 110:
                case 111:
                case 112:
                case 113:
                case 114:
                case 115:
                case 116:
                case 117:
                case 118:
                case 119:
                    // This makes the same call as the block above. Every block of ten through 179
                    // differs only in the codes it lists.
                    result = cfilter.getTemplateElement(iCode - 100);
                    break;
                case 120:
                case 121:
                case 122:
                case 123:
                case 124:
                case 125:
                case 126:
                case 127:
                case 128:
                case 129:
                    result = cfilter.getTemplateElement(iCode - 100);
                    break;
                case 130:
                case 131:
                case 132:
                case 133:
                case 134:
                case 135:
                case 136:
                case 137:
                case 138:
                case 139:
                    result = cfilter.getTemplateElement(iCode - 100);
                    break;
                case 140:
                case 141:
                case 142:
                case 143:
                case 144:
                case 145:
                case 146:
                case 147:
                case 148:
                case 149:
                    result = cfilter.getTemplateElement(iCode - 100);
                    break;
                case 150:
                case 151:
                case 152:
                case 153:
                case 154:
                case 155:
                case 156:
                case 157:
                case 158:
                case 159:
                    result = cfilter.getTemplateElement(iCode - 100);
                    break;
                case 160:
                case 161:
                case 162:
                case 163:
                case 164:
                case 165:
                case 166:
                case 167:
                case 168:
                case 169:
                    result = cfilter.getTemplateElement(iCode - 100);
                    break;
                case 170:
                case 171:
                case 172:
                case 173:
                case 174:
                case 175:
                case 176:
                case 177:
                case 178:
                case 179:
                    result = cfilter.getTemplateElement(iCode - 100);
                    break;

                // gray scale codes
                case 180:
                case 181:
                case 182:
                case 183:
                case 184:
                case 185:
                case 186:
                case 187:
                case 188:
                case 189:
                case 190:
                case 191:
                case 192:
                case 193:
                case 194:
                case 195:
                case 196:
                case 197:
                case 198:
                case 199:
                case 200:
                case 201:
                case 202:
                case 203:
                case 204:
                case 205:
                case 206:
                case 207:
                case 208:
                case 209:
                    // Codes 180–209 reach filter codes 80–109 through the same first filter and
                    // the same offset as 100–179. No other filter is used here.
                    result = cfilter.getTemplateElement(iCode - 100);
                    break;


                // Counting codes

                case 300:
                case 301:
                case 302:
                case 303:
                case 304:
                case 305:
                case 306:
                case 307:
                case 308:
                case 309:
                case 310:
                case 311:
                case 312:
                case 313:
                case 314:
                case 315:
                case 316:
                case 317:
                case 318:
                case 319:
                case 320:
                case 321:
                case 322:
                case 323:
                case 324:
                    // Reads entries 0–24 of the layer's counting table: code 300 reads entry 0 and
                    // code 324 reads entry 24. The table needs at least 25 values, because a
                    // shorter one makes this index throw IndexOutOfRangeException.
                    result = abmbilb.countingTemplateArray[iCode - 300];
                    break;

                // transformation
                case 400:
                case 401:
                case 402:
                case 403:
                case 404:
                case 405:
                case 406:
                case 407:
                    // Every code in 400–431 runs the transform afresh and rebuilds all four
                    // arrays, even though only one entry is returned. Reading all 32 transform
                    // codes therefore runs it 32 times.
                    performTransform();
                    // Codes 400–407 return entries 0–7 of the Hadamard result for inputArrayY.
                    result = hadamardArrayY[iCode - 400];
                    break;
                case 408:
                case 409:
                case 410:
                case 411:
                case 412:
                case 413:
                case 414:
                case 415:
                    performTransform();
                    // Subtracting 408 maps codes 408–415 onto entries 0–7 of the inputArrayX
                    // Hadamard result. Each block of eight subtracts its own base so its index
                    // starts at 0.
                    result = hadamardArrayX[iCode - 408];
                    break;
                case 416:
                case 417:
                case 418:
                case 419:
                case 420:
                case 421:
                case 422:
                case 423:
                    performTransform();
                    // Codes 416–423 return entries 0–7 of the affine result for inputArrayY.
                    result = affineArrayY[iCode - 416];
                    break;
                case 424:
                case 425:
                case 426:
                case 427:
                case 428:
                case 429:
                case 430:
                case 431:
                    performTransform();
                    // Codes 424–431 return entries 0–7 of the affine result for inputArrayX.
                    result = affineArrayX[iCode - 424];
                    break;

                case 500:
                    // Code 500 asks the second filter for code 0, which is the same value the
                    // iCode − 500 formula below would give.
                    result = cfilter2.getTemplateElement(0);
                    break;
                case 501:
                case 502:
                case 503:
                case 504:
                case 505:
                case 506:
                case 507:
                case 508:
                case 509:
                case 510:
                    // Codes 501–640 forward iCode − 500 to the second filter, so it sees codes
                    // 1–140; for example, 523 asks it for 23. The split into blocks of ten does
                    // not change the call.
                    result = cfilter2.getTemplateElement(iCode - 500);
                    break;
                case 511:
                case 512:
                case 513:
                case 514:
                case 515:
                case 516:
                case 517:
                case 518:
                case 519:
                case 520:
                    result = cfilter2.getTemplateElement(iCode - 500);
                    break;
                case 521:
                case 522:
                case 523:
                case 524:
                case 525:
                case 526:
                case 527:
                case 528:
                case 529:
                case 530:
                    result = cfilter2.getTemplateElement(iCode - 500);
                    break;
                case 531:
                case 532:
                case 533:
                case 534:
                case 535:
                case 536:
                case 537:
                case 538:
                case 539:
                case 540:
                    result = cfilter2.getTemplateElement(iCode - 500);
                    break;
                case 541:
                case 542:
                case 543:
                case 544:
                case 545:
                case 546:
                case 547:
                case 548:
                case 549:
                case 550:
                    result = cfilter2.getTemplateElement(iCode - 500);
                    break;
                case 551:
                case 552:
                case 553:
                case 554:
                case 555:
                case 556:
                case 557:
                case 558:
                case 559:
                case 560:
                    result = cfilter2.getTemplateElement(iCode - 500);
                    break;
                case 561:
                case 562:
                case 563:
                case 564:
                case 565:
                case 566:
                case 567:
                case 568:
                case 569:
                case 570:
                    result = cfilter2.getTemplateElement(iCode - 500);
                    break;
                case 571:
                case 572:
                case 573:
                case 574:
                case 575:
                case 576:
                case 577:
                case 578:
                case 579:
                case 580:
                    result = cfilter2.getTemplateElement(iCode - 500);
                    break;
                case 581:
                case 582:
                case 583:
                case 584:
                case 585:
                case 586:
                case 587:
                case 588:
                case 589:
                case 590:
                    result = cfilter2.getTemplateElement(iCode - 500);
                    break;
                case 591:
                case 592:
                case 593:
                case 594:
                case 595:
                case 596:
                case 597:
                case 598:
                case 599:
                case 600:
                    result = cfilter2.getTemplateElement(iCode - 500);
                    break;
                case 601:
                case 602:
                case 603:
                case 604:
                case 605:
                case 606:
                case 607:
                case 608:
                case 609:
                case 610:
                    result = cfilter2.getTemplateElement(iCode - 500);
                    break;
                case 611:
                case 612:
                case 613:
                case 614:
                case 615:
                case 616:
                case 617:
                case 618:
                case 619:
                case 620:
                    result = cfilter2.getTemplateElement(iCode - 500);
                    break;
                case 621:
                case 622:
                case 623:
                case 624:
                case 625:
                case 626:
                case 627:
                case 628:
                case 629:
                case 630:
                    result = cfilter2.getTemplateElement(iCode - 500);
                    break;
                case 631:
                case 632:
                case 633:
                case 634:
                case 635:
                case 636:
                case 637:
                case 638:
                case 639:
                case 640:
                    result = cfilter2.getTemplateElement(iCode - 500);
                    break;



                // Catches every code that has no case. Its position before case 1000 does not
                // matter, because C# matches cases by value, not by order.
                default:
                    result = 0;
                    break;

                // Code 1000 is listed explicitly but returns the same 0 as the default.
                case 1000:
                    result = 0;

                    break;
            }
            return result;
        }
        /// <summary>
        /// Builds a new abmBioFilterTransformation from abmbilb.a.msg and fills all four arrays
        /// from the layer's current input arrays, doing inputArrayY before inputArrayX for each
        /// transform. It then sets the transformed flag. Each call replaces the previous arrays, so
        /// the returned entries always reflect the layer as it was at the latest transform code.
        /// </summary>
        private void performTransform()
        {
            abmBioFilterTransformation filter = new abmBioFilterTransformation(abmbilb.a.msg);
            hadamardArrayY = filter.getHadamard(abmbilb.inputArrayY);
            hadamardArrayX = filter.getHadamard(abmbilb.inputArrayX);
            affineArrayY = filter.getAffine(abmbilb.inputArrayY);
            affineArrayX = filter.getAffine(abmbilb.inputArrayX);
            filter = null;
            transformed = true;
        }
    }
}
