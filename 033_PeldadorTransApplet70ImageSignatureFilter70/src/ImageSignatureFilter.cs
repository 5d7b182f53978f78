using System;
using System.Windows.Forms;
using System.Drawing;

//import common library
using Peldador.TransApplet70.Helper70;

//import signature generator library
using Peldador.TransApplet70.SignatureGenerator70;

namespace Peldador.TransApplet70.ImageSignatureFilter70 {

    /// <summary>
    /// image signature filter: the signature generator, plus the signature of an image file
    /// getSignatureFilter - return the signature filter code used
    /// setSignatureFilter - set the value for signature filter
    /// getSignature - return the signature for an image or an image file
    /// </summary>
    public class ImageSignatureFilter : SignatureGenerator {

        /// <summary>
        /// file name functions
        /// </summary>
        private BasicFunction basic = new BasicFunction();

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="display1">where to display message</param>
        /// <param name="imgpk1">image packet</param>
        /// <param name="imgpp1">image preprocessing</param>
        /// <param name="ip70_1">image processing</param>
        /// <param name="rd70_1">image reduction filter</param>
        public ImageSignatureFilter(System.Windows.Forms.RichTextBox display1, Peldador.TransApplet70.ImagePacket70.ImagePacket70 imgpk1, Peldador.TransApplet70.ImagePreProcessing70.ImagePreProcessing70 imgpp1, Peldador.TransApplet70.ImageProcessing70.ImageProcessing70 ip70_1, Peldador.TransApplet70.ReductionFilter70.ReductionFilter70 rd70_1)
            : base(display1, imgpk1, imgpp1, ip70_1, rd70_1) {
        }

        /// <summary>
        /// given an image file, generate the signature for the image;
        /// the signature carries the directory, the file name and the ID (file name without extension)
        /// </summary>
        /// <param name="path">image file</param>
        /// <returns>signature with the status of its quality</returns>
        public ImageSignature70.ImageSignature getSignature(string path) {
            System.Drawing.Bitmap b = null;
            try {
                b = new System.Drawing.Bitmap(path);
            } catch {
                msg.appendText("ImageSignatureFilter.getSignature: Invalid input image path!\n");
            }

            ImageSignature70.ImageSignature signature = getSignature(b);

            string localFileName = imgpk.getFileName(path);
            signature.setImagePath(imgpk.getDirectory(path));
            signature.setImageName(localFileName);
            signature.setID(basic.getIDFromFileName(localFileName));

            return signature;
        }
    }
}
