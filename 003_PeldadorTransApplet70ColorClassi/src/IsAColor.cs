/*
功能：用于判断是否是某种颜色。基本想法是，将一个点的颜色，与标准颜色(如红色)进行比较判断，如果点的颜色
非常接近(差距小于阈值）标准颜色，则这个点被认为是红色。

*/

using System;
using System.Drawing;

namespace Peldador.TransApplet70.ColorClassification70
{
    /// <summary>
    /// Tests r, g, b values against named System.Drawing colours. Most tests first reject inputs
    /// that isGrey classes as grey, so a neutral value lying near a tinted named colour does not
    /// match it.
    /// </summary>
    public class IsAColor
    {
        /// <summary>
        /// The same 20 sets the isWhite bound (every channel above 235), the isBlack bound (every
        /// channel below 20) and isGrey's allowed distance from the mean. The test is strict, so a
        /// difference of 19 matches and 20 does not.
        /// </summary>
        private int cutOff = 20;  //判断颜色时，RGB各分量与标准颜色的差距小于cutOff，等同于同一颜色
        /// <summary>
        /// Compared in isGrey with the channel spread, max minus min, taken as a percentage of the
        /// mean.
        /// </summary>
        private int cutOff_relative = 20;  //判断灰度或RGB的阈值


        public IsAColor()
        {


        }



        /// <summary>
        /// White inputs are exempt from the grey rejection here. An input equal to AliceBlue itself
        /// has every channel above 235, and isGrey reports every white input as grey, so without
        /// the exemption it would be rejected.
        /// </summary>
        internal bool isAliceBlue(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true && this.isWhite(r, g, b) == false) return false;

            Color cl = Color.AliceBlue;
            // Each channel must lie within cutOff of the named colour's channel: an r of 225
            // passes against 240, while 220 fails.
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        /// <summary>
        /// Unlike isAliceBlue, this rejects every grey input, white included.
        /// </summary>
        internal bool isAntiqueWhite(int r, int g, int b)
        {
            


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.AntiqueWhite;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isAqua(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.Aqua;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isAquamarine(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.Aquamarine;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        /// <summary>
        /// Same white exemption as isAliceBlue.
        /// </summary>
        internal bool isAzure(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true && this.isWhite(r, g, b) == false) return false;

            Color cl = Color.Azure;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isBeige(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.Beige;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isBisque(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.Bisque;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        /// <summary>
        /// Black inputs are exempt because isGrey reports every black input as grey. For example,
        /// (5, 10, 15) passes isBlack and then matches Color.Black, since all three differences are
        /// below 20.
        /// </summary>
        internal bool isBlack1(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true && this.isBlack(r, g, b) == false) return false;

            Color cl = Color.Black;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isBlanchedAlmond(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.BlanchedAlmond;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        /// <summary>
        /// Example: (10, 10, 240) has mean 86 and a red channel 76 away from it, so it is not grey.
        /// Its differences 10, 10, 15 from Color.Blue's 0, 0, 255 all fall below 20.
        /// </summary>
        internal bool isBlue(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.Blue;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isBlueViolet(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.BlueViolet;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isBrown(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.Brown;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isBurlyWood(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.BurlyWood;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isCadetBlue(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.CadetBlue;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isChartreuse(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.Chartreuse;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isChocolate(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.Chocolate;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isCoral(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.Coral;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isCornflowerBlue(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.CornflowerBlue;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isCornsilk(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.Cornsilk;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isCrimson(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.Crimson;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isCyan(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.Cyan;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isDarkBlue(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.DarkBlue;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isDarkCyan(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.DarkCyan;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isDarkGoldenrod(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.DarkGoldenrod;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        /// <summary>
        /// Only white and black are rejected here. Color.DarkGray has equal channels, so a grey
        /// check would reject an input equal to DarkGray itself.
        /// </summary>
        internal bool isDarkGray(int r, int g, int b)
        {


            //判断颜色是不是白色或黑色
            if (this.isWhite(r, g, b) == true || this.isBlack(r, g, b) == true) return false;

            Color cl = Color.DarkGray;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isDarkGreen(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.DarkGreen;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isDarkKhaki(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.DarkKhaki;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        internal bool isDarkMagenta(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.DarkMagenta;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }

        /// <summary>
        /// Example: (240, 10, 5) has mean 85 and a red channel 155 from it, so isGrey is false.
        /// Against Color.Red's 255, 0, 0 the differences 15, 10 and 5 are all below 20, so it
        /// matches.
        /// </summary>
        internal bool isRed(int r, int g, int b)
        {


            //判断颜色到底是不是灰色
            if (this.isGrey(r, g, b) == true) return false;

            Color cl = Color.Red;
            if (Math.Abs(r - cl.R) < cutOff && Math.Abs(g - cl.G) < cutOff && Math.Abs(b - cl.B) < cutOff) return true;
            return false;
        }



        /// <summary>
        /// White and black count as grey before anything else is checked. Otherwise both conditions
        /// must hold: every channel within cutOff of the integer mean, and the spread below
        /// cutOff_relative percent of that mean.
        /// </summary>
        internal bool isGrey(int r, int g, int b)
        {
            // Integer division, so (1, 1, 0) gives 0 and is reported grey at once.
            int darkness = (r + g + b) / 3;

            // Returning here keeps the relative-spread division below from dividing by zero.
            if (darkness == 0) return true;

            if (isWhite(r, g, b) == true) return true;
            if (isBlack(r, g, b) == true) return true;







            bool cutOff_bool = false;
            bool cutOff_relative_bool = false;

            // A channel exactly 20 from the mean fails this distance test.
            if (Math.Abs(r - darkness) < cutOff && Math.Abs(g - darkness) < cutOff && Math.Abs(b - darkness) < cutOff) cutOff_bool = true;



            int max = Math.Max(r, Math.Max(g, b));
            int min = Math.Min(r, Math.Min(g, b));

            // (100, 110, 120) has mean 110, distances 10, 0, 10 and spread 20*100/110 = 18, so it
            // is grey. (50, 60, 70) passes the distance test, but its spread is 2000/60 = 33, so
            // it is not.
            int relativeCutOff = ((max - min) * 100) / darkness;
            if (relativeCutOff < cutOff_relative) cutOff_relative_bool = true;

            return cutOff_bool & cutOff_relative_bool;
        }

        /// <summary>
        /// True only when all three channels are 236 or more.
        /// </summary>
        internal bool isWhite(int r, int g, int b)
        {

            if (r > 255 - cutOff && g > 255 - cutOff && b > 255 - cutOff) return true;
            return false;
        }

        /// <summary>
        /// True only when all three channels are 19 or less.
        /// </summary>
        internal bool isBlack(int r, int g, int b)
        {


            if (r < cutOff && g < cutOff && b < cutOff) return true;
            return false;
        }
    }
}
