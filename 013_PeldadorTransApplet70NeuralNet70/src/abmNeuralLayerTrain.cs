/*
 * Trains or retrains the net from one bitmap. train runs init, check, segment and net call in that
 * order, and stops at the first step that returns false. retrain skips init, needs a previous
 * successful train, and ends with the retraining net call. The check step stores the bitmap,
 * records its size, takes a signature, and stops if the BioFilter or NeuralFilter is in trained
 * mode but not trained. The segment step either derives a crop from the image projections or
 * validates the stored segment in original pixels. trained, canRetrain and trainSignature keep
 * their values between calls.
 */
using System;
using System.Drawing;
using Peldador.TransApplet70.ImagePacket70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet70.NeuralNet70
{

	  //*-------------------------------------------
	  //* train
	  //*-------------------------------------------
  internal class abmNeuralLayerTrain
  {
	  NeuralNetLayer a;
	  /// <summary>
	  /// Set true only when a train or retrain reaches its net call; init clears it, and while it
	  /// is false retrain refuses to run.
	  /// </summary>
	  bool canRetrain;
      bool canRetrainSeg;
	  /// <summary>
	  /// Cleared at the start of every train, so a train that fails at any step leaves the net
	  /// reported as untrained even if an earlier train succeeded.
	  /// </summary>
	  bool trained;
      internal ImageSignature trainSignature;
      internal Helper70.Helper70 f;
      int TRAIN = 0;
      int RETRAIN = 1;
      private bool paging = true;
  
	  //*-------------------------------------
	  //* constructor
	  //*-------------------------------------
	  public abmNeuralLayerTrain(NeuralNetLayer a1)
	  {	
		  a = a1;
          f = new Helper70.Helper70(a.a.display);
	  }

	  public bool isTrained()
	  {
		  return trained;
	  }


	  //*----------------
	  //* train_1_init
	  //*----------------
	  private bool train_1_init()
	  {
          if (a.canPrint)
          {
             appendText("1. init\n");
          }
		  trained = false; 
		  canRetrain = false; 
		  return true;
	  }

	  //*---------------------------------------------------------------------------
	  //* Train
	  //*---------------------------------------------------------------------------

	  //*-------------------------------------
	  //* call
	  //*-------------------------------------
	  //* train_1_init
	  //* train_2_check
	  //* train_3_getTrainingSegment
	  //* train_4_train
	  //*-------------------------------------
	  public bool train(Bitmap bImg)
	  {
          try
          {
              bool b = train_1_init();
              if (!b) return false;

              b = train_2_check(bImg);
              if (!b) return false;

              b = train_3_getTrainingSegment();
              if (!b)
              {
                  appendText("Invalid Segment!\n");
                  return b;
              }

              b = train_4_train();
              // Both flags follow the net call's result, which is true whenever the normalization
              // array exists.
              canRetrain = b;
              trained = b;
          }
          catch (Exception e)
          {
              // After an exception is logged, the method returns trained, which init has already
              // set to false.
              appendText(e.ToString());
          }

		  return trained;
	  }

      public bool train(Bitmap bImg, int x, int y, int w, int h)
      {
          // The rectangle is stored through the layer before training and is not reset afterwards
          // by this class. The bitmap's size is passed along so the layer can relate the rectangle
          // to it.
          a.setSegmentX(x, bImg.Width);
          a.setSegmentY(y, bImg.Height);
          a.setSegmentXlength(w, bImg.Width);
          a.setSegmentYLength(h, bImg.Height);

          return train(bImg);
      }

	  //*-------------------------------------
	  //* retrain
	  //*-------------------------------------	  
	  //* retrain_2_check
	  //* train_3_getTrainingSegment
	  //* retrain_4_retrain
	  //*-------------------------------------
	  public bool retrain(Bitmap bImg)
	  {
		  // canRetrain is false until a train succeeds, so retrain cannot run first.
		  if (canRetrain == false) 
		  {
			  appendText("Please train first!\n");
			  return false;
		  }

          bool done = false;
          try
          {
              bool b = retrain_2_check(bImg);
              if (!b) return false;

              b = train_3_getTrainingSegment();
              if (!b)
              {
                  appendText("Invalid Segment!\n");
                  return b;
              }

              b = retrain_4_retrain();
              canRetrain = b;
              trained = b;
              // done starts false and is separate from trained, so an exception returns false even
              // when trained still holds true from an earlier call.
              done = b;
          }
          catch (Exception e)
          {
              appendText(e.ToString());
          }

          return done;
      }

	  //*-------------------------------------
	  //* retrain
	  //*-------------------------------------	  
	  //* retrain_2_check
	  //* train_3_getTrainingSegment
	  //* retrain_4_retrain
	  //*-------------------------------------
      public bool retrain(Bitmap bImg, int x, int y, int w, int h)
      {
          a.setSegmentX(x, bImg.Width);
          a.setSegmentY(y, bImg.Height);
          a.setSegmentXlength(w, bImg.Width);
          a.setSegmentYLength(h, bImg.Height);

          return retrain(bImg);
      }

      public ImageSignature getTrainSignature()
      {
          return trainSignature;
      }

      public bool getImage(Bitmap bImg, int iPrint)
      {
          //* Get image
          a.imagePacket.imageOriginal = bImg;
          // These sizes become the bounds for segment validation and the scale for autosegment
          // boxes.
          a.abmnlabmdata.xw = bImg.Width;
          a.abmnlabmdata.yh = bImg.Height;

          // Retraining overwrites the signature too, so searches compare against the most recently
          // trained image.
          trainSignature = a.signatureFilter.getSignature(bImg);

          if (a.imagePacket == null)
          {
              appendText("NeuralNet train: image packet fails!\n");
              return false;
          }


          int[] normalization = a.imagePacket.normalization;
          int normalizationW = a.imagePacket.normalizationW;
          int normalizationH = a.imagePacket.normalizationH;
          int[] normalizationX = a.imagePacket.normalizationX;
          int[] normalizationY = a.imagePacket.normalizationY;
          int normalizationS = a.imagePacket.normalizationS;

          // Training cannot continue without the normalization array that the image packet exposes
          // for this image.
          if (normalization == null)
          {
              appendText("NeuralNet train: normalization Array fails!\n");
              return false;
          }

          return true;
      }

      public bool getImage(Bitmap bImg, int x, int y, int w, int h, int iPrint)
      {
          //* Get image
          getImage(bImg, iPrint);

          return true;
      }

	  //*-------------
	  //* Train_2
	  //*-------------
	  private bool train_2_check(Bitmap bImg)
	  {
          if (a.canPrint)
          {
             appendText("2. check\n");
          }

		  // setText starts a new log with the header, replacing earlier output.
		  setText("Training ... \n");

          bool noFail = getImage(bImg, TRAIN);
          if (a.canPrint)
          {
             appendText("Image\n");
          }

		  if (noFail == false) 
		  {
			  appendText("Get Training Image Fails!\n");
			  return false;
		  }
          if (a.canPrint)
          {
             appendText("2. BioFilter\n");
          }

          // A filter in trained mode (mode equals TRAINED, 1) must itself be trained or training
          // stops; in any other mode its state is not checked.
          if (a.bf70.getBioFilterMode() == a.a.TRAINED)
		  {
			  if (!a.bf70.isTrained())
			  {
				  appendText("BioFilter not trained!\n");
				  return false;
			  }
		  }
          if (a.canPrint)
          {
             appendText("3. Neural Filter\n");
          }

          if (a.nf70.getNeuralFilterMode() == a.a.TRAINED)
		  {
              if (!a.nf70.isTrained())
              {
                  appendText("NeuralFilter not trained!\n");
                  return false;
              }
		  }

		  return true;
	  }
  
	  //*-------------
	  //* retrain_2
	  //*-------------
	  private bool retrain_2_check(Bitmap bImg)
	  {
		  setText("Retraining ... \n");

          bool noFail = getImage(bImg, TRAIN);

          if (a.canPrint)
          {
             appendText("Image\n");
          }

		  if (noFail == false) 
		  {
			  appendText("Get Training Image Fails!\n");
			  return false;
		  }
          if (a.canPrint)
          {
             appendText("2. BioFilter\n");
          }

          if (a.bf70.getBioFilterMode() == a.a.TRAINED)
		  {
			  if (!a.bf70.isTrained())
			  {
				  appendText("BioFilter not trained!\n");
				  return false;
			  }
		  }
          if (a.canPrint)
          {
             appendText("3. Neural Filter\n");
          }

          if (a.nf70.getNeuralFilterMode() == a.a.TRAINED)
		  {
              if (!a.nf70.isTrained())
              {
                  appendText("NeuralFilter not trained!\n");
                  return false;
              }
		  }

		  return true;
	  }

	  //*---------------
	  //* retrain_4_train
	  //*---------------
	  private bool retrain_4_retrain()
	  {

          if (a.canPrint)
          {
             appendText("4. train \n");
          }
         
        // Local codes: 0 for the whole image, 1 for a manual segment, 3 for autosegment. Below,
        // only BYPASS versus any other code changes the call.
        int BYPASS = 0;
        int USE_SEGMENT = 1;
        int AUTOSEGMENT = 3;

        int[] normalization = a.imagePacket.normalization;
          int normalizationW = a.imagePacket.normalizationW;
          int normalizationH = a.imagePacket.normalizationH;
		  
		  int segmentationOption;

		  if (normalization == null)
		  {
              appendText("Neural Net train: neural input vector fails! \n");
              return false;
		  }

		  if (a.abmnlabmdata.iB_autoSegment == 0)
		  {
			  // Either no segment (all zero) or a segment equal to the whole image, start 0,0 with
			  // width xw and height yh, means whole-image training.
			  if (a.abmnlabmdata.x00 == 0 && a.abmnlabmdata.x11 == 0 && a.abmnlabmdata.y00 == 0 && a.abmnlabmdata.y11 == 0) 
			  {
				  segmentationOption = BYPASS;
			  }
			  else if (a.abmnlabmdata.x00 == 0 && a.abmnlabmdata.x11 == a.abmnlabmdata.xw && a.abmnlabmdata.y00 == 0 && a.abmnlabmdata.y11 == a.abmnlabmdata.yh)
			  {
				  segmentationOption = BYPASS;
			  }
			  else 
			  {
				  segmentationOption = USE_SEGMENT;
			  }
		  }
		  else 
		  {
			  segmentationOption = AUTOSEGMENT;
		  }

		  //*-------------
		  //* call NN
		  //*-------------

		  if (segmentationOption == BYPASS) 
		  {
			  // Retraining passes 2 for the whole image and 4 otherwise, where train_4_train
			  // passes 1 and 3. The segment coordinates are not arguments here.
			  a.abmInterface.datagenSeg(2, 1, normalization, normalizationH, normalizationW);
		  }
		  else 
		  {
			  a.abmInterface.datagenSeg(4, 1, normalization, normalizationH, normalizationW);
		  }

		  appendText("Training End!\n");
		  return true;
	  }


	  //*------------------
	  //* getTrainingSet
	  //*------------------
	  private bool train_3_getTrainingSegment()
	  {
          if (a.canPrint)
          {
             appendText("3. train segement \n");
          }

          int normalizationW = a.imagePacket.normalizationW;
          int normalizationH = a.imagePacket.normalizationH;

		  int x1;
		  int x2;
		  int y1;
		  int y2;

		  //*--------------------------------------------------
		  //* Invalid case: default is the whole image
		  //*--------------------------------------------------

          if (a.abmnlabmdata.iB_autoSegment != 0)
          {

              if (a.canPrint)
              {
                  appendText("Autosegment\n");
              }
			  autoSegmentation();
			  x1 = a.abmAutoSeg.getX1();
			  x2 = a.abmAutoSeg.getX2();
			  y1 = a.abmAutoSeg.getY1();
			  y2 = a.abmAutoSeg.getY2();

			  // The autosegment box is in normalized units and becomes start plus length in
			  // original pixels. With xw 640, normalizationW 100, x1 10 and x2 60, x00 =
			  // 640*10/100 = 64 and x11 = 640*50/100 = 320.
			  a.abmnlabmdata.x00 = a.abmnlabmdata.xw * x1 / normalizationW;
			  a.abmnlabmdata.x11 = a.abmnlabmdata.xw * (x2 - x1) / normalizationW;
			  a.abmnlabmdata.y00 = a.abmnlabmdata.yh * y1 / normalizationH;
			  a.abmnlabmdata.y11 = a.abmnlabmdata.yh * (y2 - y1) / normalizationH;
		  }
      if (a.canPrint)
      {
			  appendText("Training segment: " + a.abmnlabmdata.x00 + " " + a.abmnlabmdata.y00 + " " +
										   a.abmnlabmdata.x11 + " " + a.abmnlabmdata.y11 + "\n");
		  }
		  bool segmentValid;
		  segmentValid = false;

      int imageAreaWidth = 0;
      int imageAreaHeight = 0;

          //* 1. use the whole image
          imageAreaWidth = a.abmnlabmdata.xw;
          imageAreaHeight = a.abmnlabmdata.yh;

          // All four at zero means the whole image and is accepted without further checks.
          // Otherwise the start must be at least 0, the length positive, and start plus length
          // within the image. With xw 640, x00 600 and x11 40 pass, while x11 41 fails.
          if (a.abmnlabmdata.x00 == 0 && a.abmnlabmdata.x11 == 0 && a.abmnlabmdata.y00 == 0 && a.abmnlabmdata.y11 == 0) 
		  {
			  return true;
		  }
          else
          {
              if (a.abmnlabmdata.x00 >= 0 &&
                  a.abmnlabmdata.x11 > 0 &&
                 (a.abmnlabmdata.x00 + a.abmnlabmdata.x11) <= imageAreaWidth &&
                  a.abmnlabmdata.y00 >= 0 &&
                  a.abmnlabmdata.y11 > 0 &&
                 (a.abmnlabmdata.y00 + a.abmnlabmdata.y11) <= imageAreaHeight) segmentValid = true;
              else segmentValid = false;
          }

          return segmentValid;
      }

	  private void autoSegmentation()
	  {
          // The autosegment level times 5 is the percentage at which each edge stops. Level 2, for
          // example, puts each edge about where 10 percent of the projection total has built up.
          int scale = 5;

		  int normalizationW = a.imagePacket.normalizationW;
		  int normalizationH = a.imagePacket.normalizationH;
          int[] normalizationX = a.imagePacket.normalizationX;
          int[] normalizationY = a.imagePacket.normalizationY;
          int sum = a.imagePacket.normalizationS;

          a.abmAutoSeg.setScale(a.abmnlabmdata.iB_autoSegment * scale);

          // The projections are in normalized units. A zero sum gives the full normalized width
          // and height as the box.
          a.abmAutoSeg.autoSegment(normalizationX, normalizationY, normalizationW, normalizationH, sum);


      }

      private bool train_4_train()
      {

          if (a.canPrint)
          {
             appendText("4. train \n");
          }

        int BYPASS = 0;
        int USE_SEGMENT = 1;
        int AUTOSEGMENT = 3;

        int[] normalization = a.imagePacket.normalization;
        int normalizationW = a.imagePacket.normalizationW;
        int normalizationH = a.imagePacket.normalizationH;

          int segmentationOption;

          if (normalization == null)
          {
              appendText("Neural Net train: neural input vector fails! \n");
              return false;
          }

          if (a.abmnlabmdata.iB_autoSegment == 0)
          {
              if (a.abmnlabmdata.x00 == 0 && a.abmnlabmdata.x11 == 0 && a.abmnlabmdata.y00 == 0 && a.abmnlabmdata.y11 == 0)
              {
                  segmentationOption = BYPASS;
              }
              else if (a.abmnlabmdata.x00 == 0 && a.abmnlabmdata.x11 == a.abmnlabmdata.xw && a.abmnlabmdata.y00 == 0 && a.abmnlabmdata.y11 == a.abmnlabmdata.yh)
              {
                  segmentationOption = BYPASS;
              }
              else
              {
                  segmentationOption = USE_SEGMENT;
              }
          }
          else
          {
              segmentationOption = AUTOSEGMENT;
          }

          //*-------------
          //* call NN
          //*-------------

          if (segmentationOption == BYPASS)
          {
              // Both the manual segment and autosegment use 3; only the whole-image case uses 1.
              a.abmInterface.datagenSeg(1, 1, normalization, normalizationH, normalizationW);
          }
          else
          {
              a.abmInterface.datagenSeg(3, 1, normalization, normalizationH, normalizationW);
          }

          appendText("Training End!\n");
          return true;
      }

	  //*---------------------------------------------------------------------------
	  //* trainNeuralNetSeg
	  //*---------------------------------------------------------------------------

	  //*-------------------------------------
	  //* use to connect NN only with BF
	  //*-------------------------------------
	  //* train_3_getTrainingSegment
	  //*-------------------------------------
	  private bool trainNeuralNetSeg()
      {
        // Runs the segment step and then the same whole-image or segment choice as train_4_train,
        // without the filter checks or any flag changes.
        int[] normalization = a.imagePacket.normalization;
          int normalizationW = a.imagePacket.normalizationW;
          int normalizationH = a.imagePacket.normalizationH;

          bool segmentValid = train_3_getTrainingSegment();
          if (segmentValid == false)
          {
              appendText("Training segment specification invalid!\n");
              return segmentValid;
          }

          int segmentationOption;

        int BYPASS = 0;
        int USE_SEGMENT = 1;
        int AUTOSEGMENT = 3;

          if (a.abmnlabmdata.iB_autoSegment == 0)
		  {
              if (a.abmnlabmdata.x00 == 0 && a.abmnlabmdata.x11 == 0 && a.abmnlabmdata.y00 == 0 && a.abmnlabmdata.y11 == 0) 
			  {
				  segmentationOption = BYPASS;
			  }
              else if (a.abmnlabmdata.x00 == 0 && a.abmnlabmdata.x11 == a.abmnlabmdata.xw && a.abmnlabmdata.y00 == 0 && a.abmnlabmdata.y11 == a.abmnlabmdata.yh)
			  {
				  segmentationOption = BYPASS;
			  }
			  else 
			  {
				  segmentationOption = USE_SEGMENT;
			  }
		  }
		  else 
		  {
			  segmentationOption = AUTOSEGMENT;
		  }

		  //*-------------
		  //* call NN
		  //*-------------

		  if (segmentationOption == BYPASS) 
		  {
			  a.abmInterface.datagenSeg(1, 1, normalization, normalizationH, normalizationW);
		  }
		  else 
		  {
			  a.abmInterface.datagenSeg(3, 1, normalization, normalizationH, normalizationW);
		  }

		  appendText("Training End!\n");
		  return true;
	  }


	  //*---------------------------------------------------------------------------
	  //* retrainNeuralNetSeg
	  //*---------------------------------------------------------------------------

	  //*-------------------------------------
	  //* use to connect NN only with BF
	  //*-------------------------------------
	  //* train_3_getTrainingSegment
	  //*-------------------------------------
      private bool retrainNeuralNet()
      {
        // Retraining counterpart of trainNeuralNetSeg using 2 and 4; an invalid segment returns
        // false without a message.
        int[] normalization = a.imagePacket.normalization;
          int normalizationW = a.imagePacket.normalizationW;
          int normalizationH = a.imagePacket.normalizationH;

          bool segmentValid = train_3_getTrainingSegment();
          if (segmentValid == false) return segmentValid;

          int segmentationOption;

        int BYPASS = 0;
        int USE_SEGMENT = 1;
        int AUTOSEGMENT = 3;

        if (a.abmnlabmdata.iB_autoSegment == 0)
		  {
              if (a.abmnlabmdata.x00 == 0 && a.abmnlabmdata.x11 == 0 && a.abmnlabmdata.y00 == 0 && a.abmnlabmdata.y11 == 0) 
			  {
				  segmentationOption = BYPASS;
			  }
              else if (a.abmnlabmdata.x00 == 0 && a.abmnlabmdata.x11 == a.abmnlabmdata.xw && a.abmnlabmdata.y00 == 0 && a.abmnlabmdata.y11 == a.abmnlabmdata.yh)
			  {
				  segmentationOption = BYPASS;
			  }
			  else 
			  {
				  segmentationOption = USE_SEGMENT;
			  }
		  }
		  else 
		  {
			  segmentationOption = AUTOSEGMENT;
		  }

		  //*-------------
		  //* call NN
		  //*-------------

		  if (segmentationOption == BYPASS) 
		  {
			  a.abmInterface.datagenSeg(2, 1, normalization, normalizationH, normalizationW);
		  }
		  else 
		  {
			  a.abmInterface.datagenSeg(4, 1, normalization, normalizationH, normalizationW);
		  }

		  appendText("Retraining End!\n");
		  return true;
	  }

	  private void setText(String s)
	  {
		  // Both logging helpers write through the layer's a.f helper, so every message lands on
		  // the shared display.
		  a.f.setText(s);
	  }

	  private void appendText(String s)
	  {
		  a.f.appendText(s);
	  }
  }
}
