using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

//import common library
using Peldador.TransApplet70.Helper70;

//import thumbnail library: image packet
using Peldador.TransApplet70.ImagePacket70;

//import image converter library: image converter
using Peldador.TransApplet70.ImagePreProcessing70;

//import CRL library
using Peldador.TransApplet70.ImageProcessing70;

//import normalization library
using Peldador.TransApplet70.ReductionFilter70;

//import abm library
using Peldador.TransApplet70.ImageSignature70;

//import Attributor library
using Peldador.TransApplet70.Attributor70;

namespace Peldador.TransApplet70.SignatureGenerator70 {

    /// <summary>
    /// A library for optimized ABM filter
    /// </summary>
    public class abmBioLayerBioData {

        /// <summary>
        /// number of filters in the current library
        /// iCode less than 0 will be set to the 1st filter
        /// iCode greater than NumberOfBioFilter-1 will be set to the last filter
        /// </summary>
        internal const int NumberOfBioFilter = 20;

        /// <summary>
        /// can print intermediate results. primarily user for debugging only
        /// </summary>
        internal bool canPrint;

        /// <summary>
        /// BioFilter definition
        /// </summary>
        internal int[] theBioFilter;

        internal bool useID;

        internal bool useMask;

        /// <summary>
        /// hardware dependent parameter
        /// </summary>
        internal int ColorArraySize = 100;

        /// <summary>
        /// template array
        /// </summary>
        public int[] templateArray;

        /// <summary>
        /// template array in color image
        /// </summary>
        internal int[] colorTemplateArray;

        /// <summary>
        /// template array in counting color
        /// </summary>
        internal int[] countingTemplateArray;

        /// <summary>
        /// the predefined filters, one array for each filter
        /// </summary>
        internal int[][] bioFilter = new int[NumberOfBioFilter][];

        internal System.Text.StringBuilder sb;

        /// <summary>
        /// bioFilter for the default filter
        /// </summary>
        internal int iBioFilter;

        /// <summary>
        /// training status
        /// </summary>
        internal bool trained;

        internal int iFinal;

        public int iOutputType;

        /// <summary>
        /// used in cutoff
        /// </summary>
        internal int iCutOff;

        /// <summary>
        /// using certain region for the test
        /// </summary>
        internal int maskX;

        /// <summary>
        /// using certain region for the test
        /// </summary>
        internal int maskY;

        /// <summary>
        /// using certain region for the test
        /// </summary>
        internal int maskW;

        /// <summary>
        /// using certain region for the test
        /// </summary>
        internal int maskH;

        /// <summary>
        /// the blurring for the neighborhood points
        /// </summary>
        internal int blurring;

        internal int sensitivity;

        /// <summary>
        /// scoring system for the contribution from each point
        /// </summary>
        internal int useRelativeScore;

        internal bool useLinkLabel;

        /// <summary>
        /// generator for the predefined filters
        /// </summary>
        private SigantureFilterGenerator sfGen = new SigantureFilterGenerator();

        /// <summary>
        /// test for the test signature
        /// </summary>
        public Peldador.TransApplet70.ImageSignature70.ImageSignature trainSignature = new Peldador.TransApplet70.ImageSignature70.ImageSignature();

        /// <summary>
        /// reference for the target
        /// </summary>
        public Peldador.TransApplet70.ImageSignature70.ImageSignature searchSignature = new Peldador.TransApplet70.ImageSignature70.ImageSignature();

        /// <summary>
        /// flag to turn on or off the abm bio filter
        /// </summary>
        internal bool abmBioFilterStatus = true;

        /// <summary>
        /// filter percentage [0, 100]
        /// </summary>
        internal int iBioFilterPercent = 20;

        /// <summary>
        /// link label
        /// </summary>
        internal string linkLabel = "";

        /// <summary>
        /// link path
        /// </summary>
        internal string linkPath = "";

        /// <summary>
        /// builds the predefined filters and selects the first one
        /// </summary>
        public abmBioLayerBioData() {
            // Order matters: setBioFilter reads bioFilter[0], which stays null until
            // initiateBioFilter has filled the slots. Without this, getBioFilterSize would throw.
            initiateBioFilter();
            setBioFilter(0);
        }

        #region core set/get calibration
        /// <summary>
        /// change the type of bio filter to use
        ///
        /// choices are 0 - 19 corresponding to twenty different BioFilter arrays
        /// </summary>
        /// <param name="iCode">select a BioFilter to use</param>
        public void setBioFilter(int iCode) {
            // Out-of-range codes are clamped rather than rejected, for example -5 selects 0 and 25
            // selects 19.
            if (iCode < 0) iBioFilter = 0;
            else if (iCode >= NumberOfBioFilter) iBioFilter = NumberOfBioFilter - 1;
            else iBioFilter = iCode;

            // This shares the array with the slot rather than copying it, so changes made through
            // getBioFilter alter the stored filter too.
            theBioFilter = bioFilter[iBioFilter];
        }

        /// <summary>
        /// c return the code (ID) for the selected BioFilter
        /// </summary>
        /// <returns>the ID/code for the BioFilter</returns>
        public int getBioFilterID() {
            return iBioFilter;
        }

        /// <summary>
        /// turn on or off the abm filter
        /// </summary>
        /// <param name="b"></param>
        public void setBioFilterStatus(bool b) {
            abmBioFilterStatus = b;
        }

        /// <summary>
        /// return the status of abm filter
        /// </summary>
        /// <returns></returns>
        public bool getBioFilterStatus() {
            return abmBioFilterStatus;
        }

        /// <summary>
        /// return the current bioFilter
        /// returns The bioFilter
        /// </summary>
        /// <returns>the bioFilter as an integer array</returns>
        public int[] getBioFilter() {
            return theBioFilter;
        }

        /// <summary>
        /// return the current bioFilter size
        /// </summary>
        /// <returns>size of bio filter</returns>
        public int getBioFilterSize() {
            return theBioFilter.Length;
        }

        /// <summary>
        /// Same value as getBioFilterSize: the template has one entry per filter code.
        /// </summary>
        public int getTeamplateSize() {
            return theBioFilter.Length;
        }
        #endregion


        #region bioFilter
        /// <summary>
        /// Slot 16 comes from the generator's TNS_16 builder; every other slot i comes from
        /// getFilter i.
        /// </summary>
        public void initiateBioFilter() {

            bioFilter[0] = sfGen.getFilter0();
            bioFilter[1] = sfGen.getFilter1();
            bioFilter[2] = sfGen.getFilter2();

            bioFilter[3] = sfGen.getFilter3();
            bioFilter[4] = sfGen.getFilter4();
            bioFilter[5] = sfGen.getFilter5();

            bioFilter[6] = sfGen.getFilter6();
            bioFilter[7] = sfGen.getFilter7();
            bioFilter[8] = sfGen.getFilter8();
            bioFilter[9] = sfGen.getFilter9();

            bioFilter[10] = sfGen.getFilter10();
            bioFilter[11] = sfGen.getFilter11();
            bioFilter[12] = sfGen.getFilter12();
            bioFilter[13] = sfGen.getFilter13();
            bioFilter[14] = sfGen.getFilter14();
            bioFilter[15] = sfGen.getFilter15();
            bioFilter[16] = sfGen.initiateBioFilterTNS_16();
            bioFilter[17] = sfGen.getFilter17();
            bioFilter[18] = sfGen.getFilter18();
            bioFilter[19] = sfGen.getFilter19();

        }



        /// <summary>
        /// Rebuilds slot 16 in place as a new array. If slot 16 is already selected, theBioFilter
        /// keeps pointing at the earlier array until setBioFilter is called again.
        /// </summary>
        public void initiateBioFilterTNS_16() {

            int iBF = 16;
            int theSize = 350;

            bioFilter[iBF] = new int[theSize];

            int i;
            int start = 0;
            int end = 100;

            for (i = start; i < end; i++) {
                bioFilter[iBF][i] = i;
            }

            start = end;
            int st1 = start;
            end = start + 110;
            for (i = start; i < end; i++) {
                bioFilter[iBF][i] = 100 + (i - start);
            }

            start = end;
            end = start + 25;
            for (i = start; i < end; i++) {
                bioFilter[iBF][i] = 300 + (i - start);
            }

            start = end;
            end = start + 35;
            for (i = start; i < end; i++) {
                bioFilter[iBF][i] = 400 + (i - start);
            }

            start = end;
            int st2 = start;
            end = start + 30;
            for (i = start; i < end; i++) {
                bioFilter[iBF][i] = 500 + (i - start);
            }


            start = end;
            end = theSize;
            for (i = start; i < end; i++) {
                bioFilter[iBF][i] = 590 + (i - start);
            }

            // Swaps the pairs at 3-4 and 100-101, then the pairs at 5-6 and 270-271. Entries 3..6
            // end up holding codes 100, 101, 500, 501, while 100, 101, 270, 271 hold codes 3, 4,
            // 5, 6. The second swap uses st2 (270), which the fifth block recorded.
            rearrangeOrder(bioFilter, iBF, 3, st1, 2);
            rearrangeOrder(bioFilter, iBF, 5, st2, 2);


        }

        /// <summary>
        /// Exchanges the length entries starting at start1 with those starting at start2 within
        /// filter theIndex. A non-positive length, a negative start, or a block running past the
        /// end leaves the filter unchanged.
        /// </summary>
        private void rearrangeOrder(int[][] bioFilter, int theIndex, int start1, int start2, int length) {
            if (theIndex > bioFilter.Length) return;
            if (length <= 0 || start1 < 0 || start2 < 0) return;
            if (start1 + length > bioFilter[theIndex].Length || start2 + length > bioFilter[theIndex].Length) return;

            int[] theStore = new int[length];

            int i;
            for (i = 0; i < length; i++) {
                theStore[i] = bioFilter[theIndex][start1 + i];
            }

            for (i = 0; i < length; i++) {
                bioFilter[theIndex][start1 + i] = bioFilter[theIndex][start2 + i];
            }

            for (i = 0; i < length; i++) {
                bioFilter[theIndex][start2 + i] = theStore[i];
            }
        }

        #endregion


    }

    /// <summary>
    /// process bio layer. No other activity except signature processing is available!
    /// </summary>
    internal class SignatureGeneratorLayer : abmBioLayerBioData {

        internal SignatureGenerator generator;
        private SignatureGeneratorLow sigLow;
        internal Peldador.TransApplet70.Attributor70.Attributor attibuttes;

        internal abmBioLayerBioFilter abmbilbf;

        internal int SignatureFilterDefaultIndex;

        /// <summary>
        /// Entry i names filter slot i, so the 20 entries must stay in the same order as bioFilter;
        /// slot 16 is shown as "SignatureFilter TN1".
        /// </summary>
        internal string[] BioFilterNames = {

            "SignatureFilter 0",
            "SignatureFilter 1",
            "SignatureFilter 2",
            "SignatureFilter 3",
            "SignatureFilter 4",
            "SignatureFilter 5",
            "SignatureFilter 6",
            "SignatureFilter 7",
            "SignatureFilter 8",
            "SignatureFilter 9",

            "SignatureFilter 10",
            "SignatureFilter 11",
            "SignatureFilter 12",
            "SignatureFilter 13",
            "SignatureFilter 14",
            "SignatureFilter 15",
            "SignatureFilter TN1",
            "SignatureFilter 17",
            "SignatureFilter 18",
            "SignatureFilter 19"

                                            };


        #region constructor and set/get preprocessing
        public SignatureGeneratorLayer(SignatureGenerator generator1) {
            // generator must be stored first: the Attributor below reads generator.msg and
            // generator.imgpk from it.
            generator = generator1;
            sigLow = new SignatureGeneratorLow(this);
            attibuttes = new Peldador.TransApplet70.Attributor70.Attributor(generator.msg.display3, generator.imgpk);
            // Built last because it keeps this layer and reads its filter and attributor when a
            // template is requested.
            abmbilbf = new abmBioLayerBioFilter(this);
        }

        public Peldador.TransApplet70.ImageSignature70.ImageSignature getSignature(System.Drawing.Bitmap bImage) {

            bool b1;

            Peldador.TransApplet70.ImageSignature70.ImageSignature signature = new Peldador.TransApplet70.ImageSignature70.ImageSignature();

            if (bImage == null) {
                appendText("SignatureGenerator.getSignature: 1. Null Input Image!\n");
                signature.setStatus(-2);
                return signature;
            }

            //initialize a packet
            generator.imgpk.imageOriginal = null;

            // Clears the derived images so that a failed run cannot leave results from a previous
            // image in the packet.
            generator.imgpk.imageProcessedBW1 = null;
            generator.imgpk.imageProcessedBW2 = null;
            generator.imgpk.imageProcessedColor1 = null;
            generator.imgpk.imageProcessedColor2 = null;

            //set input image
            generator.imgpk.imageOriginal = bImage;

            //preprocessing
            b1 = sigLow.step2_preprocessing(bImage);
            // Status codes tell which step stopped the pipeline: -2 null image or preprocessing,
            // -3 image processing, -4 normalization, -5 template, and 1 success.
            if (!b1) {
                signature.setStatus(-2);
                appendText("SignatureGenerator.getSignature: 2. Image Preprocessing Fails!\n");
                return signature;
            }

            //process image
            b1 = sigLow.step3_imageprocessing();

            // The steps must run in this order because each reads what the previous one stored in
            // generator.imgpk: step 3 uses imageProcessedBW1 from step 2, and step 4 hands that
            // image to the reduction filter.
            if (!b1) {
                appendText("Image Processing fails!\n");
                signature.setStatus(-3);
                return signature;
            }

            //normalization
            b1 = sigLow.step4_normalization();
            if (!b1) {
                signature.setStatus(-4);
                return signature;
            }

            // call Attributor
            b1 = sigLow.step5_signature();
            if (!b1) {
                signature.setStatus(-5);
                return signature;
            }

            // Path, name and ID are placeholders "NA"; only the status and the template come from
            // the image.
            signature.setStatus(1);
            signature.setSignature(sigLow.localTemplate);
            signature.setImagePath("NA");
            signature.setImageName("NA");
            signature.setID("NA");



            return signature;
        }

        /// <summary>
        /// THE most important function in the library
        /// it will return the actual signature for the bioFilter
        /// </summary>
        /// <returns>the signature as an int array</returns>
        public int[] getTemplate() {
            // Also stored in templateArray; a failed attempt leaves null there.
            templateArray = abmbilbf.getTemplate();
            return templateArray;
        }
        #endregion

        internal void appendText(string s) {
            generator.msg.appendText(s);
        }

        internal void setText(string s) {
            generator.msg.setText(s);
        }

    }

    internal class abmBioLayerBioFilter {
        SignatureGeneratorLayer abmbilb;
        bool isTNS = true;

        public abmBioLayerBioFilter(SignatureGeneratorLayer abmbilb1) {
            abmbilb = abmbilb1;
        }

        public int[] getTemplate() {

            // The template has exactly one entry per code in the selected filter, so its length
            // changes with setBioFilter.
            int theLength = abmbilb.getTeamplateSize();
            int[] retArray = new int[theLength];

            try {
                // Runs before any getAttributes call for this template; each entry is the
                // attributor's value for the filter code at the same position.
                abmbilb.attibuttes.initialization();

                int i;
                for (i = 0; i < theLength; i++) {
                    retArray[i] = abmbilb.attibuttes.getAttributes(abmbilb.theBioFilter[i]);
                }

                int count = 0;
                for (int j = 0; j < theLength; j++) {

                    if (retArray[j] > 0) count++;
                }
                // Entry 0 carries its own attribute plus the number of positive entries, and entry
                // 0 itself is counted. For example, values {7, 0, 5, -2, 3} give a count of 3, so
                // entry 0 becomes 10. This runs before the check below, so that check sees the
                // summed value.
                retArray[0] += count;


                // Only a filter longer than 339 entries reaches this branch, and among the
                // predefined ones that is slot 16 (350 entries), where index 338 holds code 628.
                // If that attribute exceeds 300, entry 0 is replaced using integer division: for
                // example, 1234 becomes 4000 + 123 = 4123.
                if (isTNS && retArray.Length > 338 && retArray[338] > 300) {
                    retArray[0] = 4000 + retArray[0] / 10;

                }


            } catch (Exception ex) {
                // Any exception is logged and turns into null, which step5_signature reports as
                // failure and getSignature as status -5.
                abmbilb.generator.msg.appendText(ex + "\n");
                return null;
            }

            return retArray;
        }
    }


    /// <summary>
    /// signature generator
    /// getSignatureFilter - return the signature filter code used
    /// setSignatureFilter - set the value for signature filter
    /// getSignature - return the signature for an image
    /// </summary>
    public class SignatureGenerator : I_SignatureGenerator {

        /// <summary>
        /// image packet
        /// </summary>
        internal Peldador.TransApplet70.ImagePacket70.ImagePacket70 imgpk;

        /// <summary>
        /// image preprocessing
        /// </summary>
        internal Peldador.TransApplet70.ImagePreProcessing70.ImagePreProcessing70 imgpp;

        /// <summary>
        /// image processing
        /// </summary>
        internal Peldador.TransApplet70.ImageProcessing70.ImageProcessing70 ip70;

        /// <summary>
        /// reduction filter
        /// </summary>
        internal Peldador.TransApplet70.ReductionFilter70.ReductionFilter70 rd70;

        /// <summary>
        /// standard interface for low-level image process functions
        /// </summary>
        private SignatureGeneratorLayer imgSigLayer;

        /// <summary>
        /// message
        /// </summary>
        internal MessageWindow msg;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="display1">where to display message</param>
        /// <param name="imgpk1">image packet</param>
        /// <param name="imgpp1">image preprocessing</param>
        /// <param name="ip70_1">image processing</param>
        /// <param name="rd70_1">image reduction filter</param>
        public SignatureGenerator(System.Windows.Forms.RichTextBox display1, Peldador.TransApplet70.ImagePacket70.ImagePacket70 imgpk1, Peldador.TransApplet70.ImagePreProcessing70.ImagePreProcessing70 imgpp1, Peldador.TransApplet70.ImageProcessing70.ImageProcessing70 ip70_1, Peldador.TransApplet70.ReductionFilter70.ReductionFilter70 rd70_1) {
            imgpk = imgpk1;
            imgpp = imgpp1;
            ip70 = ip70_1;
            rd70 = rd70_1;

            // msg must exist before the layer is built, because the layer's constructor passes
            // generator.msg.display3 to the Attributor.
            msg = new MessageWindow(display1);
            imgSigLayer = new SignatureGeneratorLayer(this);
        }

        /// <summary>
        /// set the signature filter
        /// </summary>
        /// <param name="x">choice of filter</param>
        /// <returns>false when failure</returns>
        public bool setSignatureFilter(int x) {
            // The layer clamps x into 0..19, while the attributor is given x exactly as passed.
            // This always returns true.
            imgSigLayer.setBioFilter(x);
            imgSigLayer.attibuttes.setSignatureFilter(x);
            return true;
        }

        /// <summary>
        /// retrun the signature filter being selected
        /// </summary>
        /// <returns>signature filter </returns>
        public int getSignatureFilter() {
            return imgSigLayer.getBioFilterID();
        }

        /// <summary>
        /// given an image, generate the signature for the image
        /// </summary>
        /// <param name="b">image in Bitmap format</param>
        /// <returns>signature with the status of its quality</returns>
        public ImageSignature70.ImageSignature getSignature(System.Drawing.Bitmap b) {
            return imgSigLayer.getSignature(b);
        }

        /// <summary>
        /// return the size of the selected filter
        /// </summary>
        /// <returns>filter size</returns>
        public int getSignatureFilterSize() {
            return imgSigLayer.getBioFilterSize();
        }

        /// <summary>
        /// return the names for the filters. This provides temporary user
        /// interface
        /// </summary>
        /// <returns></returns>
        public string[] getSignatureFilterNames() {
            return imgSigLayer.BioFilterNames;
        }


        /// <summary>
        /// if the param is set to true, print message in .NET RichTextBox
        /// false, print in Java
        /// Default false
        /// </summary>
        /// <param name="isW">flag</param>
        public void setIsWindowsVersion(bool isW) {
            if (msg == null) return;
            msg.IsWindowsVersion = isW;
        }

        /// <summary>
        /// If the flag is false, not a Windows format, result will be printed
        /// in Java format
        /// </summary>
        /// <returns>flag</returns>
        public bool getIsWindowsVersion() {
            if (msg == null) return false;
            return msg.IsWindowsVersion;
        }

        /// <summary>
        /// For debugging purpose
        /// Whether to print in .NET console
        /// </summary>
        /// <param name="b">true to print</param>
        public void setPrintConsoleMessage(bool b) {
            if (msg == null) return;
            msg.PrintConsoleMessage = b;
        }

        /// <summary>
        /// For debugging message - see msg function in MessageWindow class
        /// </summary>
        /// <returns>true if printed</returns>
        public bool getPrintConsoleMessage() {
            if (msg == null) return false;
            return msg.PrintConsoleMessage;
        }


    }

    public class SigantureFilterGenerator {
        public SigantureFilterGenerator() {
        }

        #region predefined filters
        /// <summary>
        /// Filters 0 to 9 are plain runs 0..n-1, with n going from 10 to 100 in steps of 10.
        /// </summary>
        internal int[] getFilter0() {
            int[] retArray = new int[10];

            for (int i = 0; i < retArray.Length; i++) {
                retArray[i] = i;
            }

            return retArray;
        }

        internal int[] getFilter1() {
            int[] retArray = new int[20];

            for (int i = 0; i < retArray.Length; i++) {
                retArray[i] = i;
            }

            return retArray;
        }


        internal int[] getFilter2() {
            int[] retArray = new int[30];

            for (int i = 0; i < retArray.Length; i++) {
                retArray[i] = i;
            }

            return retArray;
        }

        internal int[] getFilter3() {
            int[] retArray = new int[40];

            for (int i = 0; i < retArray.Length; i++) {
                retArray[i] = i;
            }

            return retArray;
        }

        internal int[] getFilter4() {
            int[] retArray = new int[50];

            for (int i = 0; i < retArray.Length; i++) {
                retArray[i] = i;
            }

            return retArray;
        }

        internal int[] getFilter5() {
            int[] retArray = new int[60];

            for (int i = 0; i < retArray.Length; i++) {
                retArray[i] = i;
            }

            return retArray;
        }

        internal int[] getFilter6() {
            int[] retArray = new int[70];

            for (int i = 0; i < retArray.Length; i++) {
                retArray[i] = i;
            }

            return retArray;
        }

        internal int[] getFilter7() {
            int[] retArray = new int[80];

            for (int i = 0; i < retArray.Length; i++) {
                retArray[i] = i;
            }

            return retArray;
        }

        internal int[] getFilter8() {
            int[] retArray = new int[90];

            for (int i = 0; i < retArray.Length; i++) {
                retArray[i] = i;
            }

            return retArray;
        }

        internal int[] getFilter9() {
            int[] retArray = new int[100];

            for (int i = 0; i < retArray.Length; i++) {
                retArray[i] = i;
            }

            return retArray;
        }

        /// <summary>
        /// Two blocks of 30: codes 0..29, then 100..129.
        /// </summary>
        internal int[] getFilter10() {
            int[] retArray;

            int totalSize = 60;
            retArray = new int[totalSize];
            int rank = 0;
            int theSector = 30;

            for (int i = 0; i < theSector; i++) retArray[rank++] = i;
            for (int i = theSector; i < totalSize; i++) retArray[rank++] = 100 + i - theSector;

            return retArray;
        }

        /// <summary>
        /// Three blocks of 30: 0..29, 100..129, 300..329.
        /// </summary>
        internal int[] getFilter11() {
            int[] retArray;
            int totalSize = 90;
            int rank = 0;
            int theSector = 30;

            retArray = new int[totalSize];
            for (int i = 0; i < theSector; i++) retArray[rank++] = i;
            for (int i = theSector; i < theSector * 2; i++) retArray[rank++] = 100 + i - theSector;
            for (int i = theSector * 2; i < retArray.Length; i++) retArray[rank++] = 300 + i - theSector * 2;


            return retArray;
        }

        /// <summary>
        /// Four blocks of 30: 0..29, 100..129, 300..329, 400..429.
        /// </summary>
        internal int[] getFilter12() {
            int[] retArray;
            int totalSize = 120;
            int theSector = 30;
            int rank = 0;

            retArray = new int[totalSize];
            for (int i = 0; i < theSector; i++) retArray[rank++] = i;
            for (int i = theSector; i < theSector * 2; i++) retArray[rank++] = 100 + i - theSector;
            for (int i = theSector * 2; i < theSector * 3; i++) retArray[rank++] = 300 + i - theSector * 2;
            for (int i = theSector * 3; i < retArray.Length; i++) retArray[rank++] = 400 + i - theSector * 3;


            return retArray;
        }

        /// <summary>
        /// Five blocks of 30: 0..29, 100..129, 300..329, 400..429, 500..529.
        /// </summary>
        internal int[] getFilter13() {
            int[] retArray;
            int totalSize = 150;
            int theSector = 30;
            int rank = 0;
            retArray = new int[totalSize];
            for (int i = 0; i < theSector; i++) retArray[rank++] = i;
            for (int i = theSector; i < theSector * 2; i++) retArray[rank++] = 100 + i - theSector;
            for (int i = theSector * 2; i < theSector * 3; i++) retArray[rank++] = 300 + i - theSector * 2;
            for (int i = theSector * 3; i < theSector * 4; i++) retArray[rank++] = 400 + i - theSector * 3;
            for (int i = theSector * 4; i < retArray.Length; i++) retArray[rank++] = 500 + i - theSector * 4;


            return retArray;
        }

        /// <summary>
        /// Two blocks of 50: 0..49, then 100..149.
        /// </summary>
        internal int[] getFilter14() {
            int[] retArray = new int[100];
            int theSector = 50;
            int i;
            int rank = 0;
            for (i = 0; i < theSector; i++) retArray[rank++] = i;
            for (i = theSector; i < retArray.Length; i++) retArray[rank++] = 100 + i - theSector;

            return retArray;
        }

        /// <summary>
        /// Three blocks of 50: 0..49, 100..149, 300..349.
        /// </summary>
        internal int[] getFilter15() {
            int[] retArray;
            int totalSize = 150;
            int rank = 0;
            int theSector = 50;

            retArray = new int[totalSize];
            for (int i = 0; i < theSector; i++) retArray[rank++] = i;
            for (int i = theSector; i < theSector * 2; i++) retArray[rank++] = 100 + i - theSector;
            for (int i = theSector * 2; i < retArray.Length; i++) retArray[rank++] = 300 + i - theSector * 2;


            return retArray;
        }

        /// <summary>
        /// Four blocks of 50: 0..49, 100..149, 300..349, 400..449.
        /// </summary>
        internal int[] getFilter17() {
            int[] retArray;
            int totalSize = 200;
            int rank = 0;
            int theSector = 50;
            retArray = new int[totalSize];
            for (int i = 0; i < theSector; i++) retArray[rank++] = i;
            for (int i = theSector; i < theSector * 2; i++) retArray[rank++] = 100 + i - theSector;
            for (int i = theSector * 2; i < theSector * 3; i++) retArray[rank++] = 300 + i - theSector * 2;
            for (int i = theSector * 3; i < retArray.Length; i++) retArray[rank++] = 400 + i - theSector * 3;


            return retArray;
        }

        internal int[] getFilter18() {
            int[] retArray = new int[200];

            for (int i = 0; i < retArray.Length; i++) {
                retArray[i] = i;
            }


            return retArray;
        }

        /// <summary>
        /// 280 entries: 0..199, 300..339, 400..439.
        /// </summary>
        internal int[] getFilter19() {
            int[] retArray = new int[280];

            for (int i = 0; i < 200; i++) retArray[i] = i;
            for (int i = 200; i < 240; i++) retArray[i] = 300 + i - 200;
            for (int i = 240; i < 280; i++) retArray[i] = 400 + i - 240;

            return retArray;
        }

        /// <summary>
        /// Indices 0..31 hold 0..31, index 32 keeps the default 0, and 33-34 hold 1000. Indices
        /// 35..71 hold 100..136 and 72..101 hold 157..186, filling all 102 entries.
        /// </summary>
        public int[] initiateBioFilterCL10() {
            int[] bFilter = new int[102];

            for (int i = 0; i < 32; i++) bFilter[i] = i;
            bFilter[33] = 1000;
            bFilter[34] = 1000;

            for (int i = 0; i < 37; i++) bFilter[35 + i] = 100 + i;
            for (int i = 57; i < 87; i++) bFilter[35 + 37 + i - 57] = 100 + i;

            return bFilter;
        }

        /// <summary>
        /// Indices 0..30 hold 0..30, then 31..50 hold 54..73.
        /// </summary>
        public int[] initiateBioFilterCL11() {
            int[] bFilter = new int[51];

            for (int i = 0; i < 31; i++) bFilter[i] = i;
            for (int i = 31; i < 51; i++) bFilter[i] = 23 + 31 + (i - 31);

            return bFilter;
        }

        public int[] initiateBioFilterTNS12() {
            int[] bFilter = new int[163];

            for (int i = 0; i < 74; i++) bFilter[i] = i;
            for (int i = 74; i < 163; i++) bFilter[i] = 100 + i - 74;

            // Overwrites indices 33..53 with a fixed order of codes from the 100 range, which
            // therefore occur twice in the array.
            bFilter[33] = 101;
            bFilter[34] = 107;
            bFilter[35] = 116;
            bFilter[36] = 110;
            bFilter[37] = 113;
            bFilter[38] = 119;

            bFilter[39] = 125;
            bFilter[40] = 128;
            bFilter[41] = 134;
            bFilter[42] = 122;
            bFilter[43] = 131;

            bFilter[44] = 157;
            bFilter[45] = 166;
            bFilter[46] = 160;
            bFilter[47] = 163;
            bFilter[48] = 169;

            bFilter[49] = 175;
            bFilter[50] = 178;
            bFilter[51] = 184;
            bFilter[52] = 172;
            bFilter[53] = 181;

            return bFilter;
        }

        /// <summary>
        /// The same layout as TNS12 without the overrides: 0..73, then 100..188.
        /// </summary>
        public int[] initiateBioFilterTNS13() {
            int[] bFilter = new int[163];

            for (int i = 0; i < 74; i++) bFilter[i] = i;
            for (int i = 74; i < 163; i++) bFilter[i] = 100 + i - 74;


            return bFilter;
        }

        /// <summary>
        /// 0..73, 100..188, 300..324; AP2_15 builds an identical array.
        /// </summary>
        public int[] initiateBioFilterAP1_14() {
            int[] bFilter = new int[188];

            for (int i = 0; i < 74; i++) bFilter[i] = i;
            for (int i = 74; i < 163; i++) bFilter[i] = 100 + i - 74;
            for (int i = 163; i < 188; i++) bFilter[i] = 300 + i - 163;

            return bFilter;
        }

        public int[] initiateBioFilterAP2_15() {
            int[] bFilter = new int[188];

            for (int i = 0; i < 74; i++) bFilter[i] = i;
            for (int i = 74; i < 163; i++) bFilter[i] = 100 + i - 74;
            for (int i = 163; i < 188; i++) bFilter[i] = 300 + i - 163;

            return bFilter;
        }

        /// <summary>
        /// Three -1 entries follow each of the first two blocks, and everything after code 324 is
        /// -1: 0..73, 100..209, 300..324.
        /// </summary>
        public int[] initiateBioFilterTNS_17() {
            int[] bFilter = new int[250];
            int i;
            int start = 0;
            int end = 74;
            for (i = start; i < end; i++) bFilter[i] = i;
            bFilter[end] = -1;
            bFilter[end + 1] = -1;
            bFilter[end + 2] = -1;

            start = end + 3;
            end = start + 110;
            for (i = start; i < end; i++) bFilter[i] = 100 + i - start;
            bFilter[end] = -1;
            bFilter[end + 1] = -1;
            bFilter[end + 2] = -1;

            start = end + 3;
            end = start + 25;
            for (i = start; i < end; i++) bFilter[i] = 300 + i - start;

            start = end;
            end = 250;
            for (i = start; i < end; i++) bFilter[i] = -1;

            return bFilter;
        }

        /// <summary>
        /// Like TNS_17, but with three -1 entries after 300..324 as well, and the tail filled with
        /// 400..431 instead of -1.
        /// </summary>
        public int[] initiateBioFilterTNS_18() {
            int[] bFilter = new int[250];
            int i;
            int start = 0;
            int end = 74;
            for (i = start; i < end; i++) bFilter[i] = i;
            bFilter[end] = -1;
            bFilter[end + 1] = -1;
            bFilter[end + 2] = -1;

            start = end + 3;
            end = start + 110;
            for (i = start; i < end; i++) bFilter[i] = 100 + i - start;
            bFilter[end] = -1;
            bFilter[end + 1] = -1;
            bFilter[end + 2] = -1;

            start = end + 3;
            end = start + 25;
            for (i = start; i < end; i++) bFilter[i] = 300 + i - start;
            bFilter[end] = -1;
            bFilter[end + 1] = -1;
            bFilter[end + 2] = -1;

            start = end + 3;
            end = 250;
            for (i = start; i < end; i++) bFilter[i] = 400 + i - start;


            return bFilter;
        }

        /// <summary>
        /// All -1 except the first 20. Index 0 holds 602, indices 1..6 hold 188, 189, 196..199, and
        /// indices 7..19 hold 609..621.
        /// </summary>
        public int[] initiateBioFilterTNS_19() {
            int[] bFilter = new int[250];
            for (int i = 0; i < bFilter.Length; i++) bFilter[i] = -1;

            for (int i = 0; i < 20; i++) bFilter[i] = i + 602;

            bFilter[1] = 188;
            bFilter[2] = 189;

            bFilter[3] = 196;
            bFilter[4] = 197;

            bFilter[5] = 198;
            bFilter[6] = 199;

            return bFilter;
        }


        public int[] initiateBioFilterTNS_16() {

            int iBF = 16;
            int theSize = 350;

            int[] bioFilter = new int[theSize];

            int i;
            int start = 0;
            int end = 100;

            for (i = start; i < end; i++) {
                bioFilter[i] = i;
            }

            start = end;
            int st1 = start;
            end = start + 110;
            for (i = start; i < end; i++) {
                bioFilter[i] = 100 + (i - start);
            }

            start = end;
            end = start + 25;
            for (i = start; i < end; i++) {
                bioFilter[i] = 300 + (i - start);
            }

            start = end;
            end = start + 35;
            for (i = start; i < end; i++) {
                bioFilter[i] = 400 + (i - start);
            }

            start = end;
            int st2 = start;
            end = start + 30;
            for (i = start; i < end; i++) {
                bioFilter[i] = 500 + (i - start);
            }


            start = end;
            end = theSize;
            for (i = start; i < end; i++) {
                bioFilter[i] = 590 + (i - start);
            }

            // Same two swaps as the layer version, so this array equals what that version builds:
            // 0..99 with the swaps applied, then 100..209, 300..324, 400..434, 500..529 and
            // 590..639. Index 338 therefore holds 628, which abmBioLayerBioFilter.getTemplate
            // tests.
            rearrangeOrder(bioFilter, iBF, 3, st1, 2);
            rearrangeOrder(bioFilter, iBF, 5, st2, 2);

            return bioFilter;
        }

        /// <summary>
        /// Exchanges the length entries starting at start1 with those at start2. A non-positive
        /// length, a negative start, or a start1 block past the end returns without changes.
        /// theIndex does not take part in the swap.
        /// </summary>
        private void rearrangeOrder(int[] bioFilter, int theIndex, int start1, int start2, int length) {
            if (length <= 0 || start1 < 0 || start2 < 0) return;
            if (start1 + length > bioFilter.Length || start1 + length > bioFilter.Length) return;


            int[] theStore = new int[length];

            int i;
            for (i = 0; i < length; i++) {
                theStore[i] = bioFilter[start1 + i];
            }

            for (i = 0; i < length; i++) {
                bioFilter[start1 + i] = bioFilter[start2 + i];
            }

            for (i = 0; i < length; i++) {
                bioFilter[start2 + i] = theStore[i];
            }
        }


        #endregion

    }

    internal class SignatureGeneratorLow {

        //low layer: imaging processing
        //
        //library needed: image processing library
        //handles all the non-unique or low image processing functions
        //process function may be called separately.

        /// <summary>
        /// access to the signature layer. Most parameters are set thru this class
        /// </summary>
        protected SignatureGeneratorLayer layer;

        /// <summary>
        /// can print
        /// </summary>
        protected bool canPrint;


        //true to allow to process consecutively
        protected bool paging = true;

        /// <summary>
        /// file name and directory name of the currently accessed issue only. can be empty
        /// </summary>
        internal string localFileName = "";

        /// <summary>
        /// file name and directory name of the currently accessed issue only. can be empty
        /// </summary>
        internal string localDir = "";

        /// <summary>
        /// flag for original style (5.0) or bw style of filters (6.0)
        /// </summary>
        private int style;

        /// <summary>
        /// store the template (bio-code) in a local variable
        /// for the object
        /// </summary>
        internal int[] localTemplate;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="layer1"></param>
        public SignatureGeneratorLow(SignatureGeneratorLayer layer1) {
            layer = layer1;
        }

        /// <summary>
        /// similar to the Unix dirname
        /// </summary>
        /// <param name="s">a file name</param>
        /// <returns>the direcotry for this file</returns>
        internal string getDirectory(string s) {
            // Returns "" for a path that does not exist; otherwise the directory ends with a
            // backslash, ready for concatenation.
            if (!File.Exists(s)) return "";

            System.IO.FileInfo fp = new System.IO.FileInfo(s);
            return fp.DirectoryName + "\\";
        }

        /// <summary>
        /// similar to Unix basename
        /// </summary>
        /// <param name="s">file name with directory</param>
        /// <returns>file name only</returns>
        internal string getFileName(string s) {
            // Returns "" for a path that does not exist, even when the string itself contains a
            // name.
            if (!File.Exists(s)) return "";
            System.IO.FileInfo fp = new System.IO.FileInfo(s);
            return fp.Name;
        }

        /// <summary>
        /// call preprocessing to binarize color and
        /// gray image
        /// </summary>
        /// <param name="bImg">the image</param>
        /// <returns>false if fails</returns>
        internal bool step2_preprocessing(Bitmap bImg) {
            //image not initialized, return false
            if (layer.generator.imgpk.imageOriginal == null) {
                appendText("Input Image fails!\n");
                return false;
            }

            try {
                layer.generator.imgpk.imageProcessedBW1 = layer.generator.imgpp.getPreProcessingImageBW(layer.generator.imgpk.imageOriginal);
                // A null BW image stops the pipeline before the color image is built.
                if (layer.generator.imgpk.imageProcessedBW1 == null) {
                    appendText("Image preprocessing fails!\n");
                    return false;
                }
                //step3 processes BW1 in place: keep the caller's image (and the color image) unchanged
                if (layer.generator.imgpk.imageProcessedBW1 == layer.generator.imgpk.imageOriginal) layer.generator.imgpk.imageProcessedBW1 = layer.generator.imgpk.imageOriginal.Clone(new Rectangle(0, 0, bImg.Width, bImg.Height), PixelFormat.Format24bppRgb);

                // Built from imageOriginal, not from BW1, so the in-place processing of BW1 in
                // step 3 does not reach it.
                layer.generator.imgpk.imageProcessedColor1 = layer.generator.imgpp.getPreProcessingImageColor(layer.generator.imgpk.imageOriginal);
                if (layer.generator.imgpk.imageProcessedColor1 == null) {
                    appendText("Image preprocessing fails!\n");
                    return false;
                }

            } catch (Exception e) {
                appendText(e + "\n");
                return false;
            }

            return true;
        }

        /// <summary>
        /// image processing
        /// </summary>
        /// <returns>false if fails</returns>
        internal bool step3_imageprocessing() {
            //call ip
            if (style == 0) layer.generator.ip70.setImage(layer.generator.imgpk.imageProcessedBW1);
            else layer.generator.ip70.setImage(layer.generator.imgpk.imageOriginal);

            // style is 0 unless changed, in which case the BW1 image is the one processed.
            bool b;

            b = layer.generator.ip70.imageProcess();

            if (!b) {
                appendText(layer.generator.ip70.getMessage() + "\n");
                return false;
            }

            // Step 4 reads BW1 next, so a null image here counts as failure even when imageProcess
            // succeeded.
            if (layer.generator.imgpk.imageProcessedBW1 == null) return false;

            return true;
        }

        /// <summary>
        /// normalization
        /// </summary>
        /// <returns>false if fails</returns>
        internal bool step4_normalization() {
            //call normalization
            //update ImagePacket normalizeArray, normalizeArrayWidth, normalizeArrayHeight

            //clear the previous result
            layer.generator.imgpk.normalization = null;
            // Cleared first so that a failed reduction leaves no stale normalization arrays from
            // an earlier image.
            layer.generator.imgpk.normalizationX = null;
            layer.generator.imgpk.normalizationY = null;


            //call normalization library
            if (style == 0) layer.generator.rd70.setImage(layer.generator.imgpk.imageProcessedBW1);
            else layer.generator.rd70.setImage(layer.generator.imgpk.imageOriginal);

            // On false, the normalization fields stay null from the clearing above.
            bool b = layer.generator.rd70.getReductionFilterStatus();

            if (!b) {
                return false;
            }

            // All six fields are taken from the same reduction run so that array, coordinates,
            // size and S stay consistent.
            layer.generator.imgpk.normalization = layer.generator.rd70.getArray();
            layer.generator.imgpk.normalizationX = layer.generator.rd70.getArrayX();
            layer.generator.imgpk.normalizationY = layer.generator.rd70.getArrayY();
            layer.generator.imgpk.normalizationW = layer.generator.rd70.getArrayWidth();
            layer.generator.imgpk.normalizationH = layer.generator.rd70.getArrayHeight();
            layer.generator.imgpk.normalizationS = layer.generator.rd70.getS();

            return true;
        }

        internal bool step5_signature() {
            // A null template, from an exception in the attributor, is the only failure this step
            // reports.
            localTemplate = layer.getTemplate();
            return localTemplate != null;

        }

        /// <summary>
        /// remove the file name extension (filter) at the end of the file name
        /// </summary>
        /// <param name="fn">a file name</param>
        /// <returns>the file name without '.ext'</returns>
        private string getIDFromFileName(string fn) {
            int xx = fn.LastIndexOf('.');
            string theNewID;
            // xx > 0 keeps a name that only starts with a dot (".cfg") whole; "a.b.jpg" becomes
            // "a.b".
            if (xx > 0) theNewID = fn.Substring(0, xx);
            else theNewID = fn;

            return theNewID;
        }

        /// <summary>
        /// normal message append
        /// </summary>
        /// <param name="s">message</param>
        internal void appendText(string s) {
            layer.generator.msg.appendText(s);
        }

        /// <summary>
        /// message replacement
        /// </summary>
        /// <param name="s">message</param>
        internal void setText(string s) {
            layer.generator.msg.setText(s);
        }
    }

    /// <summary>
    /// standard interface for Signature Generator
    /// </summary>
    public interface I_SignatureGenerator {

        /// <summary>
        /// set the signature filter
        /// </summary>
        /// <param name="x">choice of filter</param>
        /// <returns>false when failure</returns>
        bool setSignatureFilter(int x);

        /// <summary>
        /// retrun the signature filter being selected
        /// </summary>
        /// <returns>signature filter </returns>
        int getSignatureFilter();

        /// <summary>
        /// given an image, generate the signature for the image
        /// </summary>
        /// <param name="b">image in Bitmap format</param>
        /// <returns>signature with the status of its quality</returns>
        ImageSignature70.ImageSignature getSignature(System.Drawing.Bitmap b);

        /// <summary>
        /// return the size of the selected filter
        /// </summary>
        /// <returns>filter size</returns>
        int getSignatureFilterSize();

        /// <summary>
        /// return the names for the filters. This provides temporary user
        /// interface
        /// </summary>
        /// <returns></returns>
        string[] getSignatureFilterNames();

    }
}
