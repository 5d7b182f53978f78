using System;
using System.Windows.Forms;

//import common library
using Peldador.TransApplet70.Helper70;

//import thumbnail library: image packet
using Peldador.TransApplet70.ImagePacket70;

namespace Peldador.TransApplet70.Attributor70
{
    /// <summary>
    /// Attributor: turns the image packet filled by the signature generator into
    /// attributes, one integer for each attribute code
    /// initialization - load the attributes from the image packet
    /// getAttributes - return the attribute for a code
    /// </summary>
    public class Attributor : I_Attributor
    {
        /// <summary>
        /// image packet
        /// </summary>
        internal Peldador.TransApplet70.ImagePacket70.ImagePacket70 imgpk;

        /// <summary>
        /// message
        /// </summary>
        internal MessageWindow msg;

        /// <summary>
        /// the data the attributes are computed from
        /// </summary>
        private AttributorLayer abmbilb;

        /// <summary>
        /// the attribute table
        /// </summary>
        private abmBioLayerBioStatistics abmbils;

        /// <summary>
        /// counts the objects of the normalized image for the counting codes
        /// </summary>
        private Peldador.TransApplet70.Counting70.Counting70 counting;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="display1">where to display message</param>
        /// <param name="imgpk1">image packet</param>
        public Attributor(RichTextBox display1, Peldador.TransApplet70.ImagePacket70.ImagePacket70 imgpk1)
        {
            imgpk = imgpk1;
            msg = new MessageWindow(display1);
            abmbilb = new AttributorLayer(this);
            abmbils = new abmBioLayerBioStatistics(abmbilb);
            counting = new Peldador.TransApplet70.Counting70.Counting70(msg, null, null);
        }

        /// <summary>
        /// load the normalized image, its projections, the images and the object count
        /// from the image packet; call it once per image before getAttributes
        /// </summary>
        public void initialization()
        {
            abmbilb.inputArray = imgpk.normalization;
            abmbilb.inputArrayX = imgpk.normalizationX;
            abmbilb.inputArrayY = imgpk.normalizationY;
            abmbilb.new_w = imgpk.normalizationW;
            abmbilb.new_h = imgpk.normalizationH;
            abmbilb.sum = imgpk.normalizationS;

            abmbils.setImage(imgpk.imageProcessedColor1);
            abmbils.setImage2(imgpk.imageOriginal);

            setCountingTemplate();

            abmbils.init();
        }

        /// <summary>
        /// counting codes from the objects of the normalized image
        /// </summary>
        private void setCountingTemplate()
        {
            int[] ret = new int[AttributorLayer.NumberOfCountingCodes];
            abmbilb.countingTemplateArray = ret;

            if (abmbilb.inputArray == null) return;
            if (!counting.setInput(abmbilb.inputArray, abmbilb.new_w, abmbilb.new_h)) return;

            ret[0] = counting.getCount();
            if (ret[0] == 0) return;
            ret[1] = counting.getMaxArea();
            ret[2] = counting.getMinArea();
            ret[3] = counting.getAvgArea();
            ret[4] = counting.getTotalArea();

            int[] area = counting.getArea();
            int[] perimeter = counting.getPerimeter();
            for (int i = 0; i < 10 && i < area.Length; i++)
            {
                ret[5 + i] = area[i];
                ret[15 + i] = perimeter[i];
            }
        }

        /// <summary>
        /// return the attribute for a code
        /// </summary>
        /// <param name="i">attribute code</param>
        /// <returns>the attribute, 0 for an unknown code</returns>
        public int getAttributes(int i)
        {
            return abmbils.getTemplateElement(i);
        }

        /// <summary>
        /// the signature filter the codes come from: nothing to keep, the generator asks
        /// for each code of its filter through getAttributes
        /// </summary>
        /// <param name="x">signature filter, 0 - 19</param>
        public void setSignatureFilter(int x)
        {
        }
    }
}
