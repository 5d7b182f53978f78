/*
 * Decides whether the region that imageColor currently points at has two colours, returning 4 or 3
 * when it does and -1 when it does not. getColor runs its tests in a fixed order: four rejection
 * tests, then four acceptance tests, then a vote among four weaker tests. The first test that
 * settles the answer ends the call. Every test reads the shared ImageColor: counts in theArray at
 * fixed offsets from startIndex, plus its colour and two-colour fields. Before each step getColor
 * writes a negative step code into colorArray[3], so after the call that slot shows which step
 * decided the result.
 */
using System;
using Peldador.TransApplet70.ColorClassification70;

namespace Peldador.TransApplet70.ColorClassification70
{
    class ImageColor_2C
    {

        /// <summary>
        /// Shared by every test: supplies theArray, startIndex and the colour totals that are read,
        /// and the colorArray whose slot 3 getColor overwrites with step codes.
        /// </summary>
        ImageColor imageColor;


        int Parameter_N0_deviation_from_grey = 50;


 

        /// <summary>
        /// Exclusive upper bound for the theArray entries at startIndex+3 through +8 in the first
        /// rejection test: any one entry of 105 or more rejects.
        /// </summary>
        int Parameter_N1_close_to_0_128_255 = 105;



        int Parameter_N2_RGB_deviation_non_grey = 40;


        /// <summary>
        /// Together with the next field, the third rejection test fails the region when more than 3
        /// of the seven colour fields exceed 2.
        /// </summary>
        int Parameter_N3_Number_of_color = 3;


       
        int Parameter_N3_Number_of_colorA = 2;


        int Parameter_Y1_2C_Grey_Non2C = 60;
        
        
        int Parameter_Y2_2C_Grey_percentageA = 11;


        int Parameter_Y2_2C_Grey_percentageB = 90;


        int Parameter_Y3_RGB_Deviation_none_grey = 20;


        int Parameter_Y4_2C_Grey_percentageA = 95;






        public ImageColor_2C(ImageColor theIC)
        {
            this.imageColor = theIC;
        }





        /// <summary>
        /// The order of the tests matters because the first acceptance returns at once. Each
        /// acceptance uses isBlead to choose 4 when any entry at startIndex+2..+8 reaches 30, and 3
        /// otherwise.
        /// </summary>
        internal int getColor(int iCode)
        {
            imageColor.colorArray[3] = -201;
            if (isNot2Clolor_step1(Parameter_N1_close_to_0_128_255)) return -1;




            imageColor.colorArray[3] = -202;
            // Rejects when the entry at startIndex+44 exceeds 40.
            if (imageColor.theArray[imageColor.startIndex + 44] > 40) return -1;




            imageColor.colorArray[3] = -203;
            // Example: red 5, green 3, blue 4, yellow 10 and the rest 0 gives four fields above 2,
            // which exceeds 3 and rejects.
            if (this.isNot2Clolor_step3(Parameter_N3_Number_of_color, Parameter_N3_Number_of_colorA)) return -1;


            
            imageColor.colorArray[3] = -203;
            // Rejects when the entry at startIndex+110 is above 13.
            if (this.isNot2Clolor_step4(13)) return -1;



   

            
     
            imageColor.colorArray[3] = -204;
            // Accepts only when twoColor plus twoColor_gray is at least 98 and isNot2Clolor also
            // passes. If isNot2Clolor fails, control falls through to the next test instead of
            // returning.
            if (is2Color_step1(imageColor.twoColor, imageColor.twoColor_gray, imageColor.twoColor_other, Parameter_Y1_2C_Grey_Non2C))
            {
  

                if (!isNot2Clolor())
                {
       
                    if (isBlead())
                    {
                        imageColor.colorArray[3] = -205;
                        return 4;
                    }
                    else
                    {
                        imageColor.colorArray[3] = -206;
                        return 3;
                    }




 
                }
            }




   
            imageColor.colorArray[3] = -211;
            if (is2Color_step2(Parameter_Y2_2C_Grey_percentageA, Parameter_Y2_2C_Grey_percentageB))
            {
       

                if (isBlead())
                {
                    imageColor.colorArray[3] = -212;
                    return 4;
                }
                else
                {
                    imageColor.colorArray[3] = -213;
                    return 3;
                }

            }



     
            imageColor.colorArray[3] = -214;
            if (is2Color_step3(Parameter_Y3_RGB_Deviation_none_grey))
            {
       


                if (isBlead())
                {
                    imageColor.colorArray[3] = -215;
                    return 4;
                }
                else
                {
                    imageColor.colorArray[3] = -216;
                    return 3;
                }
            }




    
            imageColor.colorArray[3] = -217;
            if (is2Color_step4(Parameter_Y4_2C_Grey_percentageA))
            {
         
                if (isBlead())
                {
                    imageColor.colorArray[3] = -218;
                    return 4;
                }
                else
                {
                    imageColor.colorArray[3] = -219;
                    return 3;
                }
            }




   
            imageColor.colorArray[3] = -220;








            imageColor.colorArray[3] = -230;
 
            int mayCount = 0;
            // Run with 60 and then with 50, so a grey value above 60 casts two votes and one from
            // 51 to 60 casts one.
            if (maybe2Color_step1(60))
            {
                imageColor.colorArray[3] = -231;
                mayCount++;
            }
            imageColor.colorArray[3] = -232;
            if (maybe2Color_step1(50))
            {
                imageColor.colorArray[3] = -233;
                mayCount++;
            }
            imageColor.colorArray[3] = -234;
            if (maybe2Color_step3(20))
            {
                imageColor.colorArray[3] = -235;
                mayCount++;
            }
            imageColor.colorArray[3] = -236;
            if (maybe2Color_step4(imageColor.twoColor, imageColor.twoColor_gray, imageColor.twoColor_other, 10))
            {
                imageColor.colorArray[3] = -237;
                mayCount++;
            }
            imageColor.colorArray[3] = -238;
            // More than 2 means at least three of the four votes. For example, grey 65 gives two,
            // and either the +44 test or the twoColor test then decides.
            if (mayCount > 2)
            {
                imageColor.colorArray[3] = -239;
             
                return 4;
            }
            imageColor.colorArray[3] = -290;
            return -1;
        }


        internal bool maybe2Color_step1(int threshold)
        {
            if (imageColor.grey > threshold) return true;
            return false;
        }


        internal bool maybe2Color_step2(int tmpThreshold)
        {
            if (imageColor.theArray[imageColor.startIndex + 4] < tmpThreshold && imageColor.theArray[imageColor.startIndex + 5] < tmpThreshold
                && imageColor.theArray[imageColor.startIndex + 6] < tmpThreshold) return true;
            if (imageColor.theArray[imageColor.startIndex + 2] < tmpThreshold && imageColor.theArray[imageColor.startIndex + 3] < tmpThreshold
                && imageColor.theArray[imageColor.startIndex + 3] < tmpThreshold) return true;
            return false;
        }


        /// <summary>
        /// Passes when the entry at startIndex+44 is at most the threshold; getColor passes 20,
        /// tighter than the 40 cap applied earlier.
        /// </summary>
        internal bool maybe2Color_step3(int tmpThreshold)
        {

            if (imageColor.theArray[imageColor.startIndex + 44] <= tmpThreshold) return true;
            return false;
        }




        /// <summary>
        /// Never passes with twoColor below 4 or twoColor_other above 15. Below 5 others, twoColor
        /// must exceed twice that count: c2 8 with c2no 3 gives 8 &gt; 6 and passes. From 5 to 15
        /// others it only has to exceed the count, so c2 8 with c2no 9 fails.
        /// </summary>
        internal bool maybe2Color_step4(int c2, int c2grey, int c2no, int tmpThreshold)
        {
            if (c2 < 4) return false;
            if (c2no > 15) return false;

            if (c2no < 5)
            {
                if (c2 > 3 * c2no)
                {
                    return true;
                }
                if (c2 > 2 * c2no)
                {
                    return true;
                }
            }
            else
            {
                if (c2no < 10)
                {
                    if (c2 > c2no)
                    {
                        return true;
                    }
                }
                else
                {
                    if (c2 > c2no)
                    {
                        return true;
                    }
                }
            }
            return false;
        }



        /// <summary>
        /// Passes when the first two arguments sum to at least 98, e.g. 60 plus 38.
        /// </summary>
        internal bool is2Color_step1(int c2, int c2grey, int c2no, int threshold)
        {
            if (c2 + c2grey >= 98) return true;
            return false;

        }

        /// <summary>
        /// Both thresholds apply only when rgbCount is exactly 1. With red 8 and green 1 the total
        /// 9 misses 11, but adding an entry of 85 at +12 gives 94, which reaches 90.
        /// </summary>
        bool is2Color_step2(int threshold1, int threshold2)
        {
            if (this.rgbCount() == 1)
            {
                if (imageColor.red + imageColor.green + imageColor.blue + imageColor.lightblue + imageColor.yellow + imageColor.lightred + imageColor.lightgreen > threshold1)
                    return true;
                if (imageColor.red + imageColor.green + imageColor.blue + imageColor.lightblue + imageColor.yellow + imageColor.theArray[imageColor.startIndex + 12] + imageColor.lightred + imageColor.lightgreen >= threshold2)
                    return true;
            }


            return false;
        }




        /// <summary>
        /// Passes only if the minimum of the entries at +23..+25 is below threshold and their
        /// integer mean is below threshold plus 5. With 20, the values 30, 15, 25 give minimum 15
        /// and mean 23 and pass, while 30, 15, 35 give mean 26 and fail.
        /// </summary>
        bool is2Color_step3(int threshold)
        {
 
            int ct1 = imageColor.theArray[imageColor.startIndex + 23];
            int ct2 = imageColor.theArray[imageColor.startIndex + 24];
            int ct3 = imageColor.theArray[imageColor.startIndex + 25];



            
            int ct1_min = Math.Min(ct1, Math.Min(ct2, ct3));

  
            int ct1_avg = (ct1 + ct2 + ct3) / 3;


            if (!(ct1_min >= threshold || ct1_avg >= 5 + threshold)) return true;



            
            return false;
        }




        /// <summary>
        /// Each of red, green and blue is added to the same entry at +12 and tested alone, so one
        /// channel is enough.
        /// </summary>
        bool is2Color_step4(int threshold)
        {


            if (imageColor.red + imageColor.theArray[imageColor.startIndex + 12] > threshold) return true;
            if (imageColor.green + imageColor.theArray[imageColor.startIndex + 12] > threshold) return true;
            if (imageColor.blue + imageColor.theArray[imageColor.startIndex + 12] > threshold) return true;



            return false;
        }




        /// <summary>
        /// Returns true unless all six entries from +3 to +8 are below the threshold.
        /// </summary>
        bool isNot2Clolor_step1(int thereshold)
        {

            if (!(imageColor.theArray[imageColor.startIndex + 3] < thereshold && imageColor.theArray[imageColor.startIndex + 4] < thereshold
                && imageColor.theArray[imageColor.startIndex + 5] < thereshold && imageColor.theArray[imageColor.startIndex + 6] < thereshold && imageColor.theArray[imageColor.startIndex + 7] < thereshold
                && imageColor.theArray[imageColor.startIndex + 8] < thereshold)) return true;
            return false;
        }




        bool isNot2Clolor_step2(int thereshold)
        {

            if (!(imageColor.theArray[23] < thereshold && imageColor.theArray[24] < thereshold
                && imageColor.theArray[25] < thereshold)) return true;


            return false;
        }
        bool isNot2Clolor_step2A(int thereshold)
        {

            if (!(imageColor.theArray[30] < thereshold && imageColor.theArray[31] < thereshold
                && imageColor.theArray[32] < thereshold)) return true;


            return false;
        }

        bool isNot2Clolor_step3(int countLimit, int threshold)
        {





            int count = 0;
            if (imageColor.red > threshold) count++;
            if (imageColor.green > threshold) count++;
            if (imageColor.blue > threshold) count++;
            if (imageColor.yellow > threshold) count++;
            if (imageColor.lightred > threshold) count++;
            if (imageColor.lightgreen > threshold) count++;
            if (imageColor.lightblue > threshold) count++;






            if (count > countLimit) return true;
            return false;
        }
        bool isNot2Clolor_step4(int threshold)
        {
            if (imageColor.theArray[imageColor.startIndex + 110] > threshold) return true;
            return false;
        }


        /// <summary>
        /// Uses a fixed 75 for the same six entries, then also fails when +7 and +8 together exceed
        /// 102. For example, 60 and 50 each stay under 75 but sum to 110.
        /// </summary>
        bool isNot2Clolor()
        {
            int threshold = 75;

            if (!(imageColor.theArray[imageColor.startIndex + 3] < threshold && imageColor.theArray[imageColor.startIndex + 4] < threshold
                && imageColor.theArray[imageColor.startIndex + 5] < threshold && imageColor.theArray[imageColor.startIndex + 6] < threshold && imageColor.theArray[imageColor.startIndex + 7] < threshold
                && imageColor.theArray[imageColor.startIndex + 8] < threshold)) return true;

            int tmp = imageColor.theArray[imageColor.startIndex + 7] + imageColor.theArray[imageColor.startIndex + 8];
            if (tmp > 102) return true;
   

            return false;
        }

        /// <summary>
        /// Returns false only when every entry from +2 to +8 is below 30. A single entry of 30 or
        /// more makes it true, which getColor maps to 4.
        /// </summary>
        internal bool isBlead()
        {

            if (imageColor.theArray[imageColor.startIndex + 2] < 30 && imageColor.theArray[imageColor.startIndex + 3] < 30
                && imageColor.theArray[imageColor.startIndex + 4] < 30 && imageColor.theArray[imageColor.startIndex + 5] < 30 && imageColor.theArray[imageColor.startIndex + 6] < 30
                && imageColor.theArray[imageColor.startIndex + 7] < 30 && imageColor.theArray[imageColor.startIndex + 8] < 30) return false;
            return true;
        }
        /// <summary>
        /// Same test with a caller-supplied bound in place of 30.
        /// </summary>
        internal bool isBlead(int threshold)
        {
            
            if (imageColor.theArray[imageColor.startIndex + 2] < threshold && imageColor.theArray[imageColor.startIndex + 3] < threshold
                && imageColor.theArray[imageColor.startIndex + 4] < threshold && imageColor.theArray[imageColor.startIndex + 5] < threshold && imageColor.theArray[imageColor.startIndex + 6] < threshold
                && imageColor.theArray[imageColor.startIndex + 7] < threshold && imageColor.theArray[imageColor.startIndex + 8] < threshold) return false;
            return true;
        }

        /// <summary>
        /// Counts the seven colour fields holding more than 1; is2Color_step2 requires this count
        /// to be exactly 1.
        /// </summary>
        private int rgbCount()
        {
            int count = 0;
            int threshold = 1;
            if (imageColor.red > threshold) count++;
            if (imageColor.green > threshold) count++;
            if (imageColor.blue > threshold) count++;
            if (imageColor.yellow > threshold) count++;
            if (imageColor.lightred > threshold) count++;
            if (imageColor.lightgreen > threshold) count++;
            if (imageColor.lightblue > threshold) count++;





            return count++;
        }
    }
}
