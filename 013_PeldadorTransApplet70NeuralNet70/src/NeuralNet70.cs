/*
 * Presents the neural net filter to callers and hands almost everything to a NeuralNetLayer. The
 * constructor first builds a message window over the given text box. It then builds the layer with
 * this instance and the image packet, reduction, signature, BioFilter and NeuralFilter objects,
 * and initializes it. Training, retraining, matching and each parameter getter or setter pass
 * their arguments to that layer and return its answer. The 1:1 matching methods refuse to run
 * until the layer reports it is trained. setNeuralNet adds its own logic: it changes the
 * representation and then resizes the net and the reduction filter from the neuron width and
 * height read back afterwards.
 */
using System;
using System.Drawing;
using Peldador.TransApplet70.ImagePacket70;    
using Peldador.TransApplet70.ReductionFilter70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.NeuralFilter70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImageSignature70;
using System.Windows.Forms;


namespace Peldador.TransApplet70.NeuralNet70
{
      //*-------------------------
	  //* Neural Net 70 Class
	  //*-------------------------
      public class NeuralNet70 : I_NeuralNetFilter
	  {

		public int BYPASS;
  
		/// <summary>
		/// Mode value that the training and search code compare the BioFilter and NeuralFilter
		/// modes against, reached as a.a.TRAINED. When a filter's mode equals 1, training requires
		/// that filter to be trained, and search lets it reject an image before the net runs.
		/// </summary>
		public int TRAINED = 1;
  
		/// <summary>
		/// Text box for all messages; it is internal so the layer and its helpers can write to the
		/// same display and refresh it during long searches.
		/// </summary>
		internal RichTextBox display;
  
		/// <summary>
		/// Used in this class only for the creation failure notice and the "Train first!" notices
		/// of the 1:1 methods.
		/// </summary>
		internal MessageWindow msg;
  
		/// <summary>
		/// Holds the training, matching and parameter state behind every public method; it is
		/// assigned once, in the constructor.
		/// </summary>
		internal NeuralNetLayer nnLayer;
  
		//*---------------------
		//* NeuralNet 70
		//*---------------------
        public NeuralNet70(RichTextBox display1,
            ImagePacket70.ImagePacket70 imagePacket1,
            ReductionFilter70.ReductionFilter70 reductionFilter1,
            ImageSignatureFilter signatureFilter1,
            BioFilter bf701,
            NeuralFilter nf701)
		{
			display = display1;

			// The message window is created before the layer so that the failure notice below has
			// somewhere to go.
			msg = new MessageWindow(display);

			//* NN layer
            nnLayer = new NeuralNetLayer(this,
                imagePacket1, reductionFilter1,
                signatureFilter1, bf701, nf701);

			// The layer receives this instance so its helpers can reach display and TRAINED.
			// initNN's result only decides whether a notice is printed: the object is built and
			// usable either way, so a failed init surfaces later as failing calls.
			bool nrr = nnLayer.initNN();
			if (!nrr)
			{
				msg.appendText("NeuralNet Filter Creation Fails!\n");
			}
		}

			//*----------------------------------------------------------------		
            public bool train(Bitmap img)
			{
				// Returns the layer's success flag for training on a bitmap; the string overload
				// below does the same for an image path.
				return nnLayer.train(img);
			}

			//*----------------------------------------------------------------		
            public bool train(String sPath)
			{
				return nnLayer.train(sPath);
			}

            public bool train(Bitmap img, int x, int y, int w, int h)
            {
                // The rectangle is passed with the image so training can use that region as its
                // segment instead of the stored one.
                return nnLayer.train (img, x, y, w, h);
            }

            public bool train(String sPath, int x, int y, int w, int h)
            {
                return nnLayer.train(sPath, x, y, w, h);
            }

			//*----------------------------------------------------------------		
            public bool retrain(Bitmap img)
			{
				return nnLayer.retrain(img);
			}

			//*----------------------------------------------------------------		
            public bool retrain(String sPath)
			{
				return nnLayer.retrain(sPath);
			}
  
            public bool retrain(Bitmap img, int x, int y, int w, int h)
            {
                return nnLayer.retrain(img, x, y, w, h);
            }

            public bool retrain(String sPath, int x, int y, int w, int h)
            {
                return nnLayer.retrain(sPath, x, y, w, h);
            }

      //*---------------------------------------------------------------------
      //* 1:1 matching
      //*---------------------------------------------------------------------
      public Results_1N.Results_1N findMatch11(Bitmap img1)
      {
          // The trained check comes before delegation, so an untrained net gives null and a notice
          // rather than a result; callers must handle a null return.
          if (!nnLayer.isTrained())
          {
              msg.appendText("Train first!\n");
              return null;
          }

          return nnLayer.findMatch11(img1);
      }

      public Results_1N.Results_1N findMatch11(String path1)
      {
          if (!nnLayer.isTrained())
          {
              msg.appendText("Train first!\n");
              return null;
          }

          return nnLayer.findMatch11(path1);
      }

        //*--------------------------------------------------------------------
        //* find Match 1:N
        //*--------------------------------------------------------------------
            private void test(String[] sDir)
            {
                // Writes each entry of sDir to the layer's text output on its own line; an empty
                // array writes nothing.
                for (int i = 0; i < sDir.Length; i++)
                {
                    nnLayer.appendText(sDir[i] + "\n");
                }


            }

      public Results_1N.Results_1N findMatch1N(String[] fileList)
      {
        // Unlike the 1:1 methods, no trained check is made here; whatever the layer returns is
        // passed back as is.
        return nnLayer.findMatch1N (fileList);
      }

        //*----------------------------------------------------------------
        //* c1 version
        //*----------------------------------------------------------------
            public bool findMatchNN(String[] fileList, String c1File)
            {
                // The NN and NM variants return only the layer's success flag, not a result set;
                // c1File is passed to the layer unchanged.
                return nnLayer.findMatchNN(fileList, c1File);
            }

			//*----------------------------------------------------------------
            public bool findMatchNM(String[] keyList, String[] libraryList, String c1File)
			{
                // NM takes separate key and library lists, where NN takes one list for both roles.
                return nnLayer.findMatchNM(keyList, libraryList, c1File);
            }

            public bool findMatchNN(String[] fileList, int x, int y, int w, int h, String c1File)
            {
                // Rectangle variants pass x, y, w, h along with the lists so the layer can
                // restrict the work to that region.
                return nnLayer.findMatchNN(fileList, x, y, w, h, c1File);
      }

			//*----------------------------------------------------------------
            public bool findMatchNM(String[] keyList, String[] libraryList, int x, int y, int w, int h, String c1File)
            {
                return nnLayer.findMatchNM(keyList, libraryList, x, y, w, h, c1File);
            }


      //*---------------------------------------------------------
      //* setNeuralNet(x) 
      //*
      //* possible values: 0 to 5
	  //*---------------------------------------------------------

      public void setNeuralNet(int x)
			  {
				  // Values outside 0 to 5 are ignored with no message, and the representation,
				  // dimensions and log stay as they were. For example, setNeuralNet(6) does
				  // nothing, while setNeuralNet(2) applies representation 2 and then logs the size
				  // read back from the net.
				  if (x >= 0 && x <= 5)
				  {
					  // The representation must be set first: the neuron sizes read in
					  // Com_representationSeg and in the log line come from the net after the
					  // change.
					  Com_representationSeg(x);
					  nnLayer.appendText("Neural Net: " + nnLayer.abmInterface.abm.getNeuronW() + " x " +
													    nnLayer.abmInterface.abm.getNeuronW() + "\n");
				  }
			  }

			  //*-----------------------------------------------------------------
			  //* iB_representation is from 0 to 5
			  //*-----------------------------------------------------------------
			  private void Com_representationSeg(int iB_representation)
			  {
				  //* Set representation 
				  nnLayer.abmInterface.abm.setRepresentation(iB_representation);
      
				  //* Neural Net Dimensions 
				  nnLayer.abmInterface.abm.setSymDimension(
					  0,
					  nnLayer.abmInterface.abm.getNeuronW() * nnLayer.abmInterface.abm.getNeuronH() - 1, 
					  nnLayer.abmInterface.abm.getNeuronW(), 
					  nnLayer.abmInterface.abm.getNeuronH());

                  // The symmetric dimension set just above spans indices 0 to W*H-1, for example 0
                  // to 99 for a 10 by 10 net. The reduction filter is then resized from the neuron
                  // width alone.
                  nnLayer.reductionFilter.setNeuralNetWAndH(nnLayer.abmInterface.abm.getNeuronW());
              }

      public int getNeuralNet()
      {
        // Reads the representation from the net itself rather than from a copy kept here, so it
        // reflects the last accepted setNeuralNet value.
        return nnLayer.abmInterface.abm.getRepresentation();
      }

    public String[] getNeuralNetNames()
    {
      return nnLayer.NeuralNetNames;
    }

    public int getNeuralNetDefaultIndex()
    {
      return nnLayer.NeuralNetDefaultIndex;
    }

    //*-----------------------------------------------------
    //* set/get symmetry
    //*-----------------------------------------------------
    public void setSymmetry(int x)
    {
      nnLayer.setSymmetry(x);
    }
    public int getSymmetry()
    {
      return nnLayer.getSymmetry();
    }

    //*-----------------------------------------------------
    //* set/get Rotation
    //*-----------------------------------------------------
    public void setRotationType(int x)
		{
			nnLayer.setRotationType(x);
		}

		public int getRotationType()
		{
			return nnLayer.getRotationType();
        }

    //*-----------------------------------------------------
    //* set/get Translation
    //*-----------------------------------------------------
    public void setTranslationType(int x)
    {
      nnLayer.setTranslationType(x);
    }

    public int getTranslationType()
    {
      return nnLayer.getTranslationType();
    }

    //*-----------------------------------------------------
    //* set/get Scaling
    //*-----------------------------------------------------
    public void setScalingType(int x)
    {
      nnLayer.setScalingType(x);
    }

    public int getScalingType()
    {
      return nnLayer.getScalingType();
    }

    //*-----------------------------------------------------
    //* set/get Sensitivity
    //*-----------------------------------------------------
    public void setSensitivity(int x)
    {
      nnLayer.setSensitivity(x);
    }

    public int getSensitivity()
    {
      return nnLayer.getSensitivity();
    }

    //*-----------------------------------------------------
    //* set/get Blurring
    //*-----------------------------------------------------
    public void setBlurring(int x)
    {
      nnLayer.setBlurring(x);
    }

    public int getBlurring()
    {
      return nnLayer.getBlurring();
    }

    //* Threshold: internal
    public void setInternalThreshold(int x)
    {
      nnLayer.setInternalWeightCut(x);
    }

    public int getInternalThreshold()
    {
      return nnLayer.getInternalWeightCut();
    }

    //* Threshold: external
    public void setExternalThreshold(int x)
    {
      nnLayer.setExternalWeightCut(x);
    }

    public int getExternalThreshold()
    {
      return nnLayer.getExternalWeightCut();
    }

    //* Segment Size
    public void setSegmentSize(int x)
    {
      nnLayer.setSegmentSize(x);
    }

    public int getSegmentSize()
    {
      return nnLayer.getSegmentSize();
    }

    //* Score Type
    public void setScoreType(int x)
    {
      // Score type and image type use one layer setting. setScoreType(x) has the same effect as
      // setImageType(x), and getScoreType returns the image type.
      nnLayer.setImageType(x);
    }

    public int getScoreType()
    {
      return nnLayer.getImageType();
    }

		public void setAutoSegment(int x)
		{
			nnLayer.setAutoSegment(x);
		}

		public int getAutoSegment()
		{
			return nnLayer.getAutoSegment();
      }

      //*
      //* neural net mode
      //*
      public void setNeuralNetMode(int x)
      {
        nnLayer.setNeuralNetMode(x);
      }

      public int getNeuralNetMode()
      {
        return nnLayer.getNeuralNetMode();
      }

      //*----------------------------------------
      //* image type
      //* Default is Gray
      //*----------------------------------------

      public void setImageType(int i)
      {
        nnLayer.setImageType(i);
      }

      public int getImageType()
      {
        return nnLayer.getImageType();
      }

      //*----------------------------------------
      //* Segment X, Y, W and H
      //*----------------------------------------
      public void setSegmentX(int x, int imgW)
      {
        // Each segment setter takes the image width or height with the coordinate so the layer can
        // relate the value to that image's size.
        nnLayer.setSegmentX(x, imgW);
      }

      public int getSegmentX()
      {
        return nnLayer.getSegmentX();
      }

      public void setSegmentY(int x, int imgH)
      {
        nnLayer.setSegmentY(x, imgH);
      }

      public int getSegmentY()
      {
        return nnLayer.getSegmentY();
      }

      public void setSegmentW(int x, int imgW)
      {
        // W and H are set as lengths measured from X and Y, through the layer's Xlength and
        // YLength setters, not as right and bottom edges.
        nnLayer.setSegmentXlength(x, imgW);
      }

      public int getSegmentW()
      {
        return nnLayer.getSegmentXlength();
      }

      public void setSegmentH(int x, int imgH)
      {
        nnLayer.setSegmentYLength(x, imgH);
      }

      public int getSegmentH()
      {
        return nnLayer.getSegmentYLength();
      }

    }
}
