/*
 * Builds one instance of each image-processing component and wires the shared ones into the
 * components that depend on them, ending with a Batch70 that receives most of them. Each component
 * is created before any component that takes it as an argument, so the order inside init matters.
 * After construction, the public methods forward to batch70: open by index, run, save, load and
 * the file path. Messages go to a RichTextBox, either supplied by the caller or created
 * internally, and toString returns its text.
 */
using System;
using Signature = Peldador.TransApplet70.ImageSignature70.ImageSignature;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.Input70;
using Peldador.TransApplet70.VideoInput70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.ImagePacket70;
using Peldador.TransApplet70.TransAppletParameters;
using Peldador.TransApplet70.ImagePreProcessing70;
using Peldador.TransApplet70.ImageProcessing70;
using Peldador.TransApplet70.ReductionFilter70;
using Peldador.TransApplet70.UnsupervisedFilter70;
using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.NeuralFilter70;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.NeuralNet70;
using Peldador.TransApplet70.Counting70;
using Peldador.TransApplet70.OutputTracking70;
using Peldador.TransApplet70.TrackingAuto70;
using Peldador.TransApplet70.Analysis70;
using Peldador.TransApplet70.Batch70;
using Peldador.TransApplet70.Helper70;

using System.Windows.Forms;
namespace Peldador.TransApplet70.Dos70
{
    
    public class Dos70
    {
        internal RichTextBox display;
        /// <summary>
        /// Set to false when init catches an exception.
        /// </summary>
        private bool status = true;

        public Signature imageSignature;
        public Signature imageSignature1;
        public Results_1N.Results_1N results_1N;
        public Input70.Input70 input;
        public ImageSignatureFilter signatureFilter;
        public ImagePacket70.ImagePacket70 imagePacket;
        
        public TranaAppletParameters tranAppletPara;
        public ImagePreProcessing70.ImagePreProcessing70 imagePreProcessingFilter;
        public ImageProcessing70.ImageProcessing70 imageProcessingFilter;
        public ReductionFilter70.ReductionFilter70 reductionFilter;
        public UnsupervisedFilter unsupervisedFilter ;
        public BioFilter bioFilter ;
        public NeuralFilter neuralFilter;
        public ImageLibrary imageLibrary;
        public NeuralNet70.NeuralNet70 neuralNetFilter;
        public Counting70.Counting70 counting ;
        /// <summary>
        /// Field initializers run before the constructor body, so aviVideo70 and ott70 exist even
        /// if init fails; ott70 is later handed to autoTracking.
        /// </summary>
        public VideoInput70.VideoInput70 aviVideo70 = new VideoInput70.VideoInput70();   
        public OutputTracking70.OutputTracking70 ott70 = new OutputTracking70.OutputTracking70() ;
        public TrackingAuto70.TrackingAuto70 autoTracking;
        public Analysis70.Analysis analysis;
        public Batch70.Batch70 batch70;

        private MessageWindow msg;

        /// <summary>
        /// Messages appear in the caller's text box.
        /// </summary>
        public Dos70(RichTextBox display1)
        {
            display = display1;
            msg = new MessageWindow(display1);

            // The boolean result of init is discarded; on failure the exception text is written to
            // the display, and every field assigned after the failing line stays null.
            init();

        }

        /// <summary>
        /// Creates a RichTextBox that is never shown, so output is still collected and can be read
        /// back through toString.
        /// </summary>
        public Dos70()
        {
            display = new RichTextBox();
            msg = new MessageWindow(display);

            init();

        }

        private bool init()
        {
            try{
            imageSignature = new Signature();
            imageSignature1 = new Signature();
            results_1N =  new  Results_1N.Results_1N(display);
            input    =new Input70.Input70(display);
            imagePacket = new ImagePacket70.ImagePacket70();
            tranAppletPara = new TranaAppletParameters();
            imagePreProcessingFilter = new ImagePreProcessing70.ImagePreProcessing70(display);
            imageProcessingFilter = new ImageProcessing70.ImageProcessing70();
            reductionFilter=new ReductionFilter70.ReductionFilter70();
            // signatureFilter shares the same imagePacket, pre-processing, processing and
            // reduction instances created above, so state set on one is seen by the other.
            signatureFilter = new ImageSignatureFilter(display, imagePacket, imagePreProcessingFilter,imageProcessingFilter, (ReductionFilter70.ReductionFilter70)reductionFilter);
            unsupervisedFilter = new UnsupervisedFilter(signatureFilter, display);
            bioFilter = new BioFilter((ImageSignatureFilter70.ImageSignatureFilter)signatureFilter, display);
            neuralFilter = new NeuralFilter(signatureFilter, bioFilter, display);
            imageLibrary = new ImageLibrary(display);
            // Needs bioFilter and neuralFilter, so it must come after both.
            neuralNetFilter = new NeuralNet70.NeuralNet70(display, imagePacket, (ReductionFilter70.ReductionFilter70)reductionFilter, signatureFilter, bioFilter, neuralFilter);
            counting = new Counting70.Counting70(display, (ImageProcessing70.ImageProcessing70)imageProcessingFilter, (ReductionFilter70.ReductionFilter70)reductionFilter);
            // Receives the ott70 instance created at field initialization.
            autoTracking = new TrackingAuto70.TrackingAuto70(imageProcessingFilter, reductionFilter, ott70, display);
            analysis = new Analysis70.Analysis(display);
            // Created last because it takes nearly every component built above.
            batch70 = new Batch70.Batch70(display, imageSignature, results_1N, imagePreProcessingFilter, imageProcessingFilter, (ReductionFilter70.ReductionFilter70)reductionFilter, signatureFilter, unsupervisedFilter, bioFilter, neuralFilter, neuralNetFilter, tranAppletPara);

            }
            catch(Exception e)
            { msg.appendText(e.ToString() + "\n");
                status = false;
            return false;
            }
            return true ;
        
        }

        public bool run()
        {

            return batch70.run();
        }

        public bool open(int i)
        {
            return batch70.open(i);
        }
        public bool save(int  i)
        {
            return  batch70.save(i);
        }
         public bool load()
        {
            return batch70.load();        
        }

         /// <summary>
         /// Opens input i and runs only if open succeeds; a false from open returns false without
         /// running.
         /// </summary>
         public bool ImageFinderForDos(int i)
        {
            bool status1 = true;
            status1 = open(i);
            if (!status1)
                return false;


            return run();
        }

        
       
         /// <summary>
         /// Lower-case name, so this is a separate method and not an override of object.ToString;
         /// it returns all text written to the display so far.
         /// </summary>
         public string toString()
        {
            return display.Text;
        }

         /// <summary>
         /// The path is kept by batch70, not by this class.
         /// </summary>
         public string getFilePath()
         { 
             return batch70.getFilePath();
         
         }
         public void setFilePath( string  s)
         {
             batch70.setFilePath ( s); 
         }



    }
}
