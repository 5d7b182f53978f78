namespace Peldador.TransApplet70.ColorClassification70
{
    /// <summary>
    /// Returns the color attributes of an image as int values, each selected by its element code.
    /// </summary>
    public class ImageColorAttributesLow
    {
        /// <summary>
        /// The element codes this class can return.
        /// </summary>
        protected int[] theBioFilter;
        /// <summary>
        /// The number of int elements calculated by the Low Level class.
        /// <para /> 0. Color deviation from gray.
        /// <para /> 1. Reserve for obvious reason.
        /// <para /> 2. Unsigned Int output using 2/5 ratio input 0 to 255. Early Childhood.
        /// <para /> 3. Unsigned Int output using 2/5 ration input 255 to 0. Late Adulthood.
        /// <para /> 4. Unsigned Int output using input for 128-3/9. Late Childhohod, Mid Childhood. Late Adulthood,Early Adulthood
        /// <para /> 5. Unsigned Int output using 3/9 ration input 0 to 255. Late Childhood, Mid Childhood
        /// <para /> 6. Unsigned Int output using 3/9 ratio input 255 to 0 Early Adulthood
        /// <para /> 7. for nongray is 2 color checker
        /// <para /> 8. for nongray is 2 color checker
        /// <para /> 9. Red population.
        /// <para /> 10. Gree content
        /// <para /> 11. Blue content
        /// <para /> 12. grey percentage
        /// <para /> 13. Other percentage
        /// <para /> 14. AVerage for red for non gray -for code 7
        /// <para /> 15. AVerage for green - this is there because we want to find out who is highest
        /// <para /> 16. AVerage for blue
        /// <para /> 17. population for 2-color
        /// <para /> 18. population for 2-color + grcy
        /// <para /> 19. no 2 color population
        /// <para /> 20. Light red for the image
        /// <para /> 21. Light green for image
        /// <para /> 22. Light blue for image
        /// <para /> 23. red deviation
        /// <para /> 24. green deviation
        /// <para /> 25. blue deviation
        /// <para /> 26. Always 0.
        /// <para /> 27. Red in 2-color no-grey,non-2,=0
        /// <para /> 28. Green in 2-color no-grey,non-2,=0
        /// <para /> 29. Blue in 2-color no-grey,non-2,=0
        /// <para /> 30, red deviation
        /// <para /> 31, green deviation
        /// <para /> 32, blue deviation
        /// <para /> 33, But for no-gray
        /// <para /> 34, Reserve for obvious reasons
        /// <para /> 35, But for no-gray
        /// <para /> 36, But for no-gray
        /// <para /> 37, But for no-gray
        /// <para /> 38, But for no-gray
        /// <para /> 39, But for no-gray
        /// <para /> 40, Yellow population for rdg
        /// <para /> 41. Red average
        /// <para /> 42. Green average
        /// <para /> 43. Blue average
        /// <para /> 1000-1063, first 64 color hue signature reduced in 1/10 level of 64 block resolution
        /// <para /> 1064, color Count for 64 block color characteristic for HSl
        /// <para /> 1065, Sum of all colors in 1/10th of 64 block color characteristic for HSL
        /// <para /> 2430, avg dist for the hue in 64-color block - used in code 244
        /// <para /> 2530, avg dist for the sat in 64-color block - used in code 245
        /// </summary>
        protected int NUMBEROFELEMENTS = 112;
        public ImageColorAttributesLow(ColorClassification a1)
        {
            a = a1;
            imageColorAttributesComputing = new ImageColorAttributesComputing();
            this.theBioFilter = new int[NUMBEROFELEMENTS];
            int i;
            for (i = 0; i < 44; i++)
            {
                this.theBioFilter[i] = i;
            }
            this.theBioFilter[44] = 2430;
            this.theBioFilter[45] = 2530;
            for (i = 0; i < 66; i++)
            {
                this.theBioFilter[46 + i] = 1000 + i;
            }
        }
        internal int getTemplateElement(int iCode)
        {
            int tmp=0;
            switch (iCode)
            {
                case 0: tmp = imageColorAttributesComputing.colorDeviationFromGray(); break;
                case 1: tmp = -1; break;
                case 2: tmp = imageColorAttributesComputing.getAvgDistanceFrom0_2(); break;
                case 3: tmp = imageColorAttributesComputing.getAvgDistanceFrom255_2(); break;
                case 4: tmp = imageColorAttributesComputing.getAvgDistanceFrom128_3(); break;
                case 5: tmp = imageColorAttributesComputing.getAvgDistanceFrom0_3(); break;
                case 6: tmp = imageColorAttributesComputing.getAvgDistanceFrom255_3(); break;
                case 7: tmp = imageColorAttributesComputing.getAvgDistanceFrom0_2Color(); break;
                case 8: tmp = imageColorAttributesComputing.getAvgDistanceFrom255_2Color(); break;
                case 9: tmp = imageColorAttributesComputing.getRedPopulation(); break;
                case 10: tmp = imageColorAttributesComputing.getGreenPopulation(); break;
                case 11: tmp = imageColorAttributesComputing.getBluePopulation(); break;
                case 12: tmp = imageColorAttributesComputing.getGreyPopulation(); break;
                case 13: tmp = imageColorAttributesComputing.getOtherPopulation(); break;
                case 14: tmp = imageColorAttributesComputing.redNonGreyAvg(); break;
                case 15: tmp = imageColorAttributesComputing.greenNonGreyAvg(); break;
                case 16: tmp = imageColorAttributesComputing.blueNonGreyAvg(); break;
                case 17: tmp = imageColorAttributesComputing.get2ColorPopulation(); break;
                case 18: tmp = imageColorAttributesComputing.get2ColorGreyPopulation(); break;
                case 19: tmp = imageColorAttributesComputing.get2ColorNo2Population(); break;
                case 20: tmp = imageColorAttributesComputing.getLightRedPopulation(); break;
                case 21: tmp = imageColorAttributesComputing.getLightGreenPopulation(); break;
                case 22: tmp = imageColorAttributesComputing.getLightBluePopulation(); break;
                case 23: tmp = imageColorAttributesComputing.getRedNongreyDeviation(); break;
                case 24: tmp = imageColorAttributesComputing.getGreenNongreyDeviation(); break;
                case 25: tmp = imageColorAttributesComputing.getBlueNongreyDeviation(); break;
                case 26: tmp = 0; break;
                case 27: tmp = imageColorAttributesComputing.redNonGreyNon2Avg(); break;
                case 28: tmp = imageColorAttributesComputing.greenNonGreyNon2Avg(); break;
                case 29: tmp = imageColorAttributesComputing.blueNonGreyNon2Avg(); break;
                case 30: tmp = imageColorAttributesComputing.getRedNongreyNon2Deviation(); break;
                case 31: tmp = imageColorAttributesComputing.getGreenNongreyNon2Deviation(); break;
                case 32: tmp = imageColorAttributesComputing.getBlueNongreyNon2Deviation(); break;
                case 33: tmp = imageColorAttributesComputing.colorDeviationFromGray_Nongray(); break;
                case 34: tmp = -1; break;
                case 35: tmp = imageColorAttributesComputing.getAvgDistanceFrom0_2_Nongray(); break;
                case 36: tmp = imageColorAttributesComputing.getAvgDistanceFrom255_2_Nongray(); break;
                case 37: tmp = imageColorAttributesComputing.getAvgDistanceFrom128_3_Nongray(); break;
                case 38: tmp = imageColorAttributesComputing.getAvgDistanceFrom0_3_Nongray(); break;
                case 39: tmp = imageColorAttributesComputing.getAvgDistanceFrom255_3_Nongray(); break;
                case 40: tmp = imageColorAttributesComputing.getYellowPopulation(); break;
                case 41: tmp = imageColorAttributesComputing.redAvg(); break;
                case 42: tmp = imageColorAttributesComputing.greenAvg(); break;
                case 43: tmp = imageColorAttributesComputing.blueAvg(); break;
                case 1000: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[0]; break;
                case 1001: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[1]; break;
                case 1002: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[2]; break;
                case 1003: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[3]; break;
                case 1004: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[4]; break;
                case 1005: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[5]; break;
                case 1006: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[6]; break;
                case 1007: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[7]; break;
                case 1008: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[8]; break;
                case 1009: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[9]; break;
                case 1010: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[10]; break;
                case 1011: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[11]; break;
                case 1012: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[12]; break;
                case 1013: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[13]; break;
                case 1014: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[14]; break;
                case 1015: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[15]; break;
                case 1016: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[16]; break;
                case 1017: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[17]; break;
                case 1018: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[18]; break;
                case 1019: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[19]; break;
                case 1020: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[20]; break;
                case 1021: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[21]; break;
                case 1022: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[22]; break;
                case 1023: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[23]; break;
                case 1024: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[24]; break;
                case 1025: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[25]; break;
                case 1026: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[26]; break;
                case 1027: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[27]; break;
                case 1028: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[28]; break;
                case 1029: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[29]; break;
                case 1030: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[30]; break;
                case 1031: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[31]; break;
                case 1032: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[32]; break;
                case 1033: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[33]; break;
                case 1034: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[34]; break;
                case 1035: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[35]; break;
                case 1036: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[36]; break;
                case 1037: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[37]; break;
                case 1038: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[38]; break;
                case 1039: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[39]; break;
                case 1040: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[40]; break;
                case 1041: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[41]; break;
                case 1042: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[42]; break;
                case 1043: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[43]; break;
                case 1044: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[44]; break;
                case 1045: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[45]; break;
                case 1046: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[46]; break;
                case 1047: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[47]; break;
                case 1048: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[48]; break;
                case 1049: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[49]; break;
                case 1050: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[50]; break;
                case 1051: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[51]; break;
                case 1052: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[52]; break;
                case 1053: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[53]; break;
                case 1054: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[54]; break;
                case 1055: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[55]; break;
                case 1056: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[56]; break;
                case 1057: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[57]; break;
                case 1058: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[58]; break;
                case 1059: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[59]; break;
                case 1060: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[60]; break;
                case 1061: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[61]; break;
                case 1062: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[62]; break;
                case 1063: tmp = imageColorAttributesComputing.getColorSignature64_in_1_10th_percent()[63]; break;
                case 1064: tmp = imageColorAttributesComputing.getColorSignature64_colerCount(); break;
                case 1065: tmp = imageColorAttributesComputing.getColorSignature64_sum(); break;
                case 2430: tmp = imageColorAttributesComputing.p2430_color_hue_ids_to_mean; break;
                case 2530: tmp = imageColorAttributesComputing.p2530_color_sat_ids_to_mean; break;
                default :tmp = -6; break;

            }
            return tmp;
        }
        internal ColorClassification a;
        internal ImageColorAttributesComputing imageColorAttributesComputing = null; 
        // created in the constructor of ImageColorAttributesLow
        
    }
}
