/*
 * BioFilter is a public wrapper whose matching, training and most parameter calls pass to an
 * internal BioFilterLayer, which owns an image library, a MatchingEngine and a BioFilter trainer.
 * The layer's constructor links the library and the trainer into the engine, so the engine's match
 * methods read the trained bounds and the loaded library through those links. Calls that take file
 * paths first turn each image into a signature with the shared ImageSignatureFilter. The layer's
 * match methods catch exceptions, write them to the display and return an empty Results_1N or
 * false.
 */
using System;
using System.Windows.Forms;

using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.MatchingEngineTrainingBF70;
using Peldador.TransApplet70.MatchingEngine70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet70.BioFilter70
{
	internal class BioFilterLayer
	{
		internal ImageLibrary imgLib;	
		
		internal MatchingEngine me;//matching engine

		internal MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 bfTraining; 

		public int iShowFile=1; // whether to open outputfile or not
		
		internal BioFilter filter;
		/// <summary>
		/// The library, engine and trainer are built from filter.display, so BioFilter must set
		/// display before it creates this layer, as its constructor does.
		/// </summary>
		public BioFilterLayer(BioFilter a1)
		{
			filter=a1;

			imgLib = new ImageLibrary(filter.display);
			
			me = new MatchingEngine(filter.display);

			bfTraining = new MatchingEngineTrainingBF70.MatchingEngineTrainingBF70(filter.display);

			// findMatch1N depends on this link: it loads a1File into imgLib, not into the engine,
			// and then asks the engine to match.
			me.setLibrary(imgLib);

			// The engine's check() reads this trainer, so until training() succeeds every match
			// call reports "BioFilter is not Trained!" and returns an empty result.
			me.setBFTraining(bfTraining);
		}

		public bool training (
			string a1_txt, 
			string match_txt
			)
		{
		  if(filter.canPrint)
			appendLine ("training ( string a1_txt, string match_txt)");

			bool b=bfTraining.train(a1_txt, match_txt);
			if(!b)
			 appendLine ("BioFilter: biotraining fails!");

			return b;
		}

		public Results_1N.Results_1N findMatch11 (
			ImageSignature70.ImageSignature sig1,
			ImageSignature70.ImageSignature sig2
			)
		{
		  if(filter.canPrint)
			appendLine("findMatch11 ( I_SignatureGenerator sig1, I_SignatureGenerator sig2)");

			// Results built here after an exception have no display, unlike the empty results the
			// engine builds itself.
			try
			{ return me.findMatch11 (sig1, sig2);} 
			catch (Exception  e)
			{
				appendLine("BioFilter Matching Engine (BioFilter70.BioFilterLayer):\n"+
					e.ToString()+"\n");
				return new Results_1N.Results_1N();
			}
		}

		public Results_1N.Results_1N findMatch11 (
			string path1,
			string path2
			)
		{
		  if(filter.canPrint)
			appendLine("findMatch11 (string path1, string path2)");

			//the signature of a file carries its directory, name and ID
			return findMatch11(filter.signatureFilter.getSignature(path1),
				filter.signatureFilter.getSignature(path2));
		}

		public Results_1N.Results_1N findMatch1N (
			ImageSignature sig,
			string a1File,
			string b1File
			)
		{
			try
			{
			  if(filter.canPrint)
				appendLine("findMatch1N (I_SignatureGenerator sig, string a1File, string b1File)");

				// The library is reloaded on every call, so each 1:N search uses only the entries
				// of a1File.
				if(!imgLib.load (a1File))
				{
					appendText("Input file, " + a1File + " fails!\n");
					return new Results_1N.Results_1N();
				}
				return me.findMatch (sig);
			}
			catch (Exception e)
			{
				appendText (e.ToString() + "\n");
				return new Results_1N.Results_1N();
			}
		}

		public bool findMatchNM (
			string a1File,
			string a2File,
			string b1File
			)
		{
			try
			{
			   if(filter.canPrint)
				 appendLine("findMatchNM (string a1File, string a2File, string b1File)");

				// a1File and a2File are both read as library files; the engine writes the result
				// to b1File and opens it.
				return me.findMatchNM (a1File, a2File, b1File);			
			} 
			catch (Exception e) 
			{
				appendText (e.ToString() + "\n");
				return false;
			}
		}

		public void setBioFilterShowFile(int x)
		{
			// Any value other than 0 or 1 falls back to 0; for example, 5 stores 0 and prints "do
			// not show output file".
			if(x==1 || x==0)
				iShowFile = x;
			else
				iShowFile = 0;

			if(iShowFile==1)
				filter.appendText("BioFilter:  show output file!\n");
			else
				filter.appendText("BioFilter: do not show output file!\n");
		}

		internal void appendText(string s){filter.appendText (s);}
		internal void appendLine(string s){filter.appendText (s+"\n");}
	}

	/// <summary>
	/// BioFilter: matching with the trained BioFilter bounds (MatchingEngineTrainingBF70),
	/// the supervised counterpart of UnsupervisedFilter, shaped like NeuralFilter
	/// </summary>
	public class BioFilter
	{
		internal RichTextBox display;
		internal MessageWindow msg;

		public ImageSignatureFilter70.ImageSignatureFilter signatureFilter;
		
		internal BioFilterLayer bfLayer;

		/// <summary>
		/// When true, the wrappers echo the name of the call before doing the work.
		/// </summary>
		internal bool canPrint;/**< determine if the messages in method call of the wrapper should be printed */

		public BioFilter(
		  ImageSignatureFilter70.ImageSignatureFilter signatureFilter1,
		  RichTextBox display1
		  )
		{
			signatureFilter=signatureFilter1;
			
			display=display1;

			msg = new MessageWindow(display);

			bfLayer=new BioFilterLayer(this);
		}

		#region parameter
		public MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 getBT()
		{
			return bfLayer.bfTraining;
		}

		public void setBioFilterMode(int x)
		{
			bfLayer.bfTraining.setBioFilterMode(x);
		}

		public int getBioFilterMode()
		{
			return bfLayer.bfTraining.getBioFilterMode();
		}
	
		public void setBioFilterFaultScale(int x)
		{
			bfLayer.bfTraining.setBioFilterFaultScale(x);
		}

		public int getBioFilterFaultScale()
		{
			return bfLayer.bfTraining.getBioFilterFaultScale();
		}

		/// <summary>
		/// The bio output type is stored on the engine as its neural output type; both names refer
		/// to one setting.
		/// </summary>
		public void setBioOutputType(int x)
		{
			bfLayer.me.setNeuralOutputType(x);
		}

		public int getBioOutputType()
		{
			return bfLayer.me.getNeuralOutputType();
		}

		public void setThreshold(int x)
		{
			bfLayer.me.setThreshold(x);
		}

		public int getThreshold()
		{
			return bfLayer.me.getThreshold();
		}

		public void setSensitivity(int x)
		{
			bfLayer.me.setSensitivity(x);
		}

		public int getSensitivity()
		{
			return bfLayer.me.getSensitivity();
		}

		public void setBlurring(int x)
		{
			bfLayer.me.setBlurring(x);
		}

		public int getBlurring()
		{
			return bfLayer.me.getBlurring();
		}

		public void setUseRelativeScore(int x)
		{
			bfLayer.me.setUseRelativeScore(x);
		}

		public int getUseRelativeScore()
		{
			return bfLayer.me.getUseRelativeScore();
		}
		#endregion parameter

		#region io
		public void setBioFilterShowFile(int x)
		{
			bfLayer.setBioFilterShowFile(x);
		}
		public int getBioFilterShowFile()
		{
			return bfLayer.iShowFile;
		}
		#endregion io

		#region training
		public bool training (
			string a1_txt,
			string match_txt
			)
		{
		   if(canPrint)
			 setText("training ( string a1_txt, string match_txt)");

			return bfLayer.training (a1_txt, match_txt);
		}

		/// <summary>
		/// check() returns 0 only when the BioFilter bounds are trained; this layer never sets a
		/// Neural Filter training, so the neural check does not apply.
		/// </summary>
		public bool isTrained()
		{ return bfLayer.me.check()==0;}
		#endregion training

		public Results_1N.Results_1N findMatch11 (
			ImageSignature70.ImageSignature sig1,
			ImageSignature70.ImageSignature sig2
			)
		{
			return bfLayer.findMatch11 (sig1, sig2);
		}

		public Results_1N.Results_1N findMatch11 (
			string path1,
			string path2
			)
		{
			return bfLayer.findMatch11 (path1, path2);
		}

		public Results_1N.Results_1N findMatch1N (
			ImageSignature sig,
			string a1File,
			string b1File
			)
		{
			return bfLayer.findMatch1N (sig, a1File, b1File);
		}

		public Results_1N.Results_1N findMatch1N (
			string keyPath,
			string a1File,
			string b1File
			)
		{
			// The key image becomes a signature that carries its directory, file name and ID
			// before the 1:N search.
			return bfLayer.findMatch1N (signatureFilter.getSignature(keyPath), a1File, b1File);
		}

		public bool findMatchNN (
			string a1File,
			string b1File
			)
		{
			// N:N matching is N:M matching with the same library file on both sides, so each entry
			// is compared against its own set.
			return findMatchNM (a1File, a1File, b1File);
		}

		public bool findMatchNM (
			string a1File,
			string a2File,
			string b1File
			)
		{
			return bfLayer.findMatchNM (a1File, a2File, b1File);
		}

		internal void appendText(string s){msg.appendText (s);}
		internal void setText (string s){msg.setText (s);}
	}
}
