/*
 * Runs the per-image search for a list of files or for one bitmap. Each image gets a signature
 * first, and the BioFilter and NeuralFilter may reject it while in trained mode. The net is then
 * run on the normalized image. The score and box strings held on the layer are scaled back to
 * original pixels and stored as one output record. The methods share the inherited out63 results,
 * imgSig signature and layer reference a, so the calls must go in the order init, getImage,
 * step3_singleImage, step5_report. In a 1:N run, a failing file is skipped and the loop goes on.
 */
using System;
using System.Drawing;
using Peldador.TransApplet70.ImagePacket70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.ImageSignature70;

namespace Peldador.TransApplet70.NeuralNet70
{
      //*--------------------------------------------------------------
	  //
	  //*--------------------------------------------------------------
	  class abmNeuralLayerSearchLow : abmNeuralLayerSearchData
	  {
		  public abmNeuralLayerSearchLow(NeuralNetLayer a1) : base(a1)
		  {
		  }

		  private void init()
		  {
              // The text area is reset only when verbose printing is off. out63 is cleared on
              // every call, so each search starts with an empty result list.
              if (!a.canPrint)
              {
                 a.setText("");
                 a.setText("Search ...\n");
              }
			  out63.clear();

		  }

		  public void searchPaging(int tempi, String [] TempDir)
		  {
			  // With paging on, entries at indexes 9, 19, 29 and so on rewrite the header with
			  // setText, so a long run does not keep growing the text.
			  if (paging == true && tempi % 10 == 9) 
			  {
				  a.setText("Search ...\n");
			  }

			  a.appendText ("" + tempi + ". " + TempDir[tempi] + "\n");
			  
			  // The display is refreshed for each file so progress shows during the loop rather
			  // than only when it ends.
			  a.a.display.Refresh();
		  }

        public bool getImage(string sTrain)
        {
            // Status above zero counts as success, so zero fails as well. This path version only
            // stores the path and builds the signature; it prints no error code and sets no
            // labels.
            a.imagePacket.absolutePath = sTrain;
            imgSig = a.signatureFilter.getSignature(sTrain);
            return (imgSig.getStatus() > 0);
        }

        public bool getImage(Bitmap b)
        {
            // The bitmap is stored as imageOriginal because step5_report scales the net's
            // coordinates by its width and height.
            a.imagePacket.imageOriginal = b;

            imgSig = a.signatureFilter.getSignature(b);
            if (imgSig.getStatus() < 0)
            {
                a.appendText("Error code: " + imgSig.getStatus() + "\n");
            }
            // Fixed labels for the 1:1 case; they are set even when the status is an error.
            imgSig.setID("Right");
            imgSig.setImagePath("Right PictureBox");
            imgSig.setImageName("Right Image");

            return (imgSig.getStatus() > 0);
        }

		//*--------------------------------------------------------------------
		//* Step test
		//*--------------------------------------------------------------------
		public bool step2_search(String [] localList)
		{
			  String localPath = "";

			  int total = localList.Length;
			  int i = 0;
			  bool noFail = true;

              init();
			  // A failed signature, a filter rejection or a report error only skips that file. The
			  // method returns true whatever happened to the files.
			  for (i = 0; i < total; i++)
			  {
				  searchPaging(i, localList);
				  localPath = localList[i];
					  
				  noFail = getImage(localPath);

				  if (noFail == true) 
				  {
    				  noFail = step3_singleImage();
     
					  if (noFail == true) 
					  {
						  noFail = step5_report (localPath);
					  }
				  }
			  }

			  a.appendText("Search End!\n");

			  return true;
		}

        public bool step2_search11(Bitmap img)
        {
            bool noFail = true;

            init();

            noFail = getImage(img);

            if (noFail == true)
            {
                noFail = step3_singleImage();
                if (noFail == false) return false;

                // 1:1 reporting uses the fixed "Right" labels and records any score above zero,
                // not the external cut used for 1:N.
                noFail = step5_report("Right", "Right", "Right");
                if (noFail == false) return false;
            }
            else
            {
                a.appendText("1:1 search image problem!\n");
                return false;
            }

            a.appendText("1:1 matching End!\n");

            return true;
        }

      public bool step3_singleImage()
      {
          Results_1N.Results_1N a0 = new Results_1N.Results_1N();

          // A BioFilter in trained mode compares the training signature with this image. No hits
          // prints 0 and stops before the net runs.
          if (a.bf70.getBioFilterMode() == a.a.TRAINED)
          {
              a0 = a.bf70.findMatch11(a.abmnlt.getTrainSignature(), imgSig);
              if (a0.getN() <= 0)
              {
                  a.appendText("0\n");
                  return false;
              }
          }
      
          // The BioFilter result is dropped here. The NeuralFilter then applies the same gate, so
          // when both are in trained mode the image must pass both.
          a0.clear();
          if (a.nf70.getNeuralFilterMode() == a.a.TRAINED)
          {
              a0 = a.nf70.findMatch11(a.abmnlt.getTrainSignature(), imgSig);
              if (a0.getN() <= 0)
              {
                  a.appendText("0\n");
                  return false;
              }
          }
      
            // The net runs for every image that passes the gates; step4_NNsearch returns true in
            // every case.
            step4_NNsearch(true);

         return true;
      }

	  //*----------------------------------------------------------------
	  //* NN search
	  //*----------------------------------------------------------------
	  private bool step4_NNsearch(bool b)
	  {
          int[] normalization = a.imagePacket.normalization;
          int normalizationW = a.imagePacket.normalizationW;
          int normalizationH = a.imagePacket.normalizationH;

          a.abmInterface.setBioFilterresults(true);

          // Search passes 6 as the first datagenSeg argument, where training passes 1 or 3 and
          // retraining 2 or 4.
          a.abmInterface.datagenSeg(6, 1, normalization, normalizationH, normalizationW);

		  return true;
	  }

	  //*----------------------------------------------------------------
	  //* Outputs
	  //*----------------------------------------------------------------
	  private bool step5_report(String localPath)
	  {
		  //* not available for 1:1 search
		  int x_trans;	
		  int y_trans;	
		  int w_trans;
		  int h_trans;

          int normalizationW = a.imagePacket.normalizationW;
          int normalizationH = a.imagePacket.normalizationH;

          try
		  {
			  long localScore = Int64.Parse(a.currentScore.Trim());
			  String shortFileName = a.f.getFileName(localPath);
			  // Net coordinates are in normalized units. With a 640-pixel-wide image,
			  // normalizationW 100 and currentX "25", x_trans = 640*25/100 = 160. Multiplying
			  // before dividing keeps integer precision. A parse error, or a zero normalization
			  // size, throws into the catch below.
			  x_trans = a.imagePacket.imageOriginal.Width * Int32.Parse(a.currentX.Trim()) / normalizationW;
			  y_trans = a.imagePacket.imageOriginal.Height * Int32.Parse(a.currentY.Trim()) / normalizationH;
			  w_trans = a.imagePacket.imageOriginal.Width * Int32.Parse(a.currentW.Trim()) / normalizationW;
			  h_trans = a.imagePacket.imageOriginal.Height * Int32.Parse(a.currentH.Trim()) / normalizationH;

			  // Only scores strictly above the external weight cut are recorded; with a cut of
			  // 100, a score of 100 is dropped and 101 is kept.
			  if (localScore > a.abmnlabmdata.iT_externalWeightCut)
			  {
				  outputRecord(a.f.getDirectory(localPath),
									a.f.getFileName(localPath),
									a.f.getIDFromFileName(shortFileName),
									localScore,
									"" + x_trans,
									"" + y_trans,
									"" + w_trans,
									"" + h_trans,
									a.currentR);
			  }
		  }
		  catch (Exception e)
		  {
              // The exception text goes to the display and this file's report returns false; the
              // caller's loop moves on to the next file.
              a.appendText(e.ToString() + "\n");
              return false;
		  }

		  return true;
	  }

    private bool step5_report(String ID, String path, String name)
    {
        int x_trans;
        int y_trans;
        int w_trans;
        int h_trans;
        int normalizationW = a.imagePacket.normalizationW;
        int normalizationH = a.imagePacket.normalizationH;
         
        try
        {
            long localScore = Int64.Parse(a.currentScore.Trim());
            x_trans = a.imagePacket.imageOriginal.Width * Int32.Parse(a.currentX.Trim()) / normalizationW;
            y_trans = a.imagePacket.imageOriginal.Height * Int32.Parse(a.currentY.Trim()) / normalizationH;
            w_trans = a.imagePacket.imageOriginal.Width * Int32.Parse(a.currentW.Trim()) / normalizationW;
            h_trans = a.imagePacket.imageOriginal.Height * Int32.Parse(a.currentH.Trim()) / normalizationH;

            if (localScore > 0)
            {
                outputRecord (path, name, ID, localScore, "" + x_trans, "" + y_trans, "" + w_trans, "" + h_trans, a.currentR);
            }
        }
        catch (Exception e)
        {
            a.appendText(e.ToString() + "\n");
            return false;
        }

        return true;
    }

	  //*-----------------------------------
	  //* Outputs
	  //*-----------------------------------

	  private void outputRecord(String matchingDir, String matchingFileName, String matchingID, long matchingScore,   
		                        String x, String y, String w, String h, String r)
	  {
		  // The nine values of one match are added to out63 in the same order on every call.
		  out63.addImagePath(matchingDir);
		  out63.addImageName(matchingFileName);
		  out63.addImageID(matchingID);
          out63.addScore("" + matchingScore);
		  out63.addX("" + x);
		  out63.addY("" + y);
		  out63.addW("" + w);
		  out63.addH("" + h);
          out63.addR("" + r);
	  }

  }
}
