using System;
using System.Windows.Forms;

//import common library
using Peldador.TransApplet70.Helper70;

//import thumbnail library: image packet
using Peldador.TransApplet70.ImagePacket70;

//import normalization library
using Peldador.TransApplet70.ReductionFilter70;

//import signature library: the signature filter codes
using Peldador.TransApplet70.SignatureGenerator70;

//import abm library
using Peldador.TransApplet70.ImageSignature70;

//import Attributor library
using Peldador.TransApplet70.Attributor70;

namespace Peldador.TransApplet70.NNSignatureGenerator70
{
    /// <summary>
    /// signature of a neural net array
    /// getSignature - return the signature for an array of the net (pixels '0' - '9'),
    /// computed by the same attributes as the image signature
    /// </summary>
    public class NNSignatureGenerator70
    {
        /// <summary>
        /// image packet: holds the array as the normalized image
        /// </summary>
        internal Peldador.TransApplet70.ImagePacket70.ImagePacket70 imgpk;

        /// <summary>
        /// attributes of the normalized image
        /// </summary>
        internal Peldador.TransApplet70.Attributor70.Attributor attibuttes;

        /// <summary>
        /// the signature filter codes, the default filter of the image signature
        /// </summary>
        internal abmBioLayerBioData bioData;

        /// <summary>
        /// message
        /// </summary>
        internal MessageWindow msg;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="display1">where to display message</param>
        public NNSignatureGenerator70(RichTextBox display1)
        {
            msg = new MessageWindow(display1);
            imgpk = new Peldador.TransApplet70.ImagePacket70.ImagePacket70();
            attibuttes = new Peldador.TransApplet70.Attributor70.Attributor(display1, imgpk);
            bioData = new abmBioLayerBioData();
        }

        /// <summary>
        /// the signature of an array of the net
        /// </summary>
        /// <param name="array">n pixels, row by row, '0' is empty</param>
        /// <param name="n">number of pixels, width * height of the net</param>
        /// <param name="ones">number of pixels set</param>
        /// <returns>the signature; status 1 ok, -2 no array</returns>
        public ImageSignature getSignature(int[] array, int n, int ones)
        {
            ImageSignature signature = new ImageSignature();

            if (array == null || n <= 0)
            {
                msg.appendText("NNSignatureGenerator.getSignature: Null Input Array!\n");
                signature.setStatus(-2);
                return signature;
            }

            //the net is square
            int w = (int)Math.Sqrt(n);
            int h = n / w;
            int[] normalization = new int[w * h];
            Array.Copy(array, normalization, w * h);

            //projections as the reduction filter makes them
            abmTranslationLayerArray2 projection = new abmTranslationLayerArray2();
            projection.setData(normalization, w, h);
            projection.calculate();

            imgpk.imageOriginal = null;
            imgpk.imageProcessedColor1 = null;
            imgpk.normalization = normalization;
            imgpk.normalizationX = projection.getX();
            imgpk.normalizationY = projection.getY();
            imgpk.normalizationW = w;
            imgpk.normalizationH = h;
            imgpk.normalizationS = ones;

            // call Attributor
            attibuttes.initialization();
            int[] codes = bioData.getBioFilter();
            int[] template = new int[codes.Length];
            for (int i = 0; i < codes.Length; i++)
            {
                template[i] = attibuttes.getAttributes(codes[i]);
            }

            signature.setStatus(1);
            signature.setSignature(template);
            signature.setImagePath("NA");
            signature.setImageName("NA");
            signature.setID("NA");

            return signature;
        }
    }
}
