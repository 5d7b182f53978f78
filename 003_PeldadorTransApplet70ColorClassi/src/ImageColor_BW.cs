using System;
using Peldador.TransApplet70.ColorClassification70;

namespace Peldador.TransApplet70.ColorClassification70
{
    class ImageColor_BW
    {

        ImageColor imageColor;


        // RMSE from grey of all pixels, as BWCutOff of ImageColorAttributesComputing
        int Parameter_N0_deviation_from_grey = 15;


        // grey population in percent
        int Parameter_Y1_Grey_percentage = 90;


        // distance from 0, 128, 255 of the grey shades
        int Parameter_B1_bleed = 30;


        public ImageColor_BW(ImageColor theIC)
        {
            this.imageColor = theIC;
        }


        /// <summary>
        /// 1 Black & White, 2 Black & White Bleed, -1 not Black & White.
        /// </summary>
        internal int getColor(int iCode)
        {
            imageColor.colorArray[1] = -101;
            if (isNotBW_step1(Parameter_N0_deviation_from_grey)) return -1;


            imageColor.colorArray[1] = -102;
            if (isNotBW_step2(Parameter_Y1_Grey_percentage)) return -1;


            if (isBlead(Parameter_B1_bleed))
            {
                imageColor.colorArray[1] = -103;
                return 2;
            }
            imageColor.colorArray[1] = -104;
            return 1;
        }


        bool isNotBW_step1(int threshold)
        {
            if (imageColor.deviation_from_gray_all_element >= threshold) return true;
            return false;
        }


        bool isNotBW_step2(int threshold)
        {
            if (imageColor.grey < threshold) return true;
            return false;
        }


        /// <summary>
        /// grey shades: the distances of all pixels from 0, 128, 255 (elements 2-6).
        /// </summary>
        internal bool isBlead(int threshold)
        {
            if (imageColor.theArray[imageColor.startIndex + 2] < threshold && imageColor.theArray[imageColor.startIndex + 3] < threshold
                && imageColor.theArray[imageColor.startIndex + 4] < threshold && imageColor.theArray[imageColor.startIndex + 5] < threshold
                && imageColor.theArray[imageColor.startIndex + 6] < threshold) return false;
            return true;
        }
    }
}
