/*
 * Defines the contract for a neural filter, plus a facade class that fulfils it by forwarding most
 * calls to an internal layer object. The facade is built from a signature filter, a bio filter and
 * a rich text box. It wraps the text box in a MessageWindow for status text, then creates the
 * layer and passes itself in, so the layer can reach those objects. Most parameter getters and
 * setters go to the layer's training component or to its matching engine, while match and training
 * calls go to the layer. Some entry points first write a trace line when canPrint is true.
 */
using System.Windows.Forms;

using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.MatchingEngineTrainingBF70;
using Peldador.TransApplet70.MatchingEngineTraining70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.BioFilter70;
using Peldador.TransApplet70.Helper70;

using System.Drawing;

namespace Peldador.TransApplet70.NeuralFilter70
{
	/// <summary>
	/// The operations are: training from two strings, one-to-one matching of signatures, paths or
	/// bitmaps, one-to-many matching of a key against two file arguments, a sorted one-to-many
	/// variant and many-to-many matching; results are Results_1N objects or success flags.
	/// </summary>
	public interface I_NeuralFilter
	{
		bool training (
			string a1_txt,
			string match_txt
			);

		Results_1N.Results_1N findMatch11 (
			ImageSignature70.ImageSignature sig1,
			ImageSignature70.ImageSignature sig2
			);

		Results_1N.Results_1N findMatch11 (
			string path1,
			string path2
			);


		Results_1N.Results_1N findMatch11 (
			Bitmap left,
			Bitmap right
			);

		Results_1N.Results_1N findMatch1N (
			ImageSignature sig,
			string a1File,
			string b1File
			);

		Results_1N.Results_1N findMatch1N (
			string keyuPath,
			string a1File,
			string b1File
			);

		Results_1N.Results_1N findMatch1N (
			Bitmap keyImage,
			string a1File,
			string b1File
			);

		Results_1N.Results_1N findMatch1NSort (
			string b1File
			);



		bool findMatchNN (
			string a1File,
			string b1File
			);


		bool findMatchNM (
			string a1File,
			string a2File,
			string b1File
			);
	}

	public class NeuralFilter : I_NeuralFilter
	{
		internal RichTextBox display;
		/// <summary>
		/// All status and trace text from the facade goes through this wrapper around display,
		/// which is created in the constructor.
		/// </summary>
		internal MessageWindow msg;

		public ImageSignatureFilter70.ImageSignatureFilter signatureFilter;
		public BioFilter70.BioFilter bioFilter;
		
		/// <summary>
		/// Holds the matching engine, image library and training objects that the parameter methods
		/// reach into.
		/// </summary>
		internal NeuralFilterLayer nfLayer;

		internal bool canPrint;/**< determine if the messages in method call of the wrapper should be printed */

		/// <summary>
		/// The setter pushes the flag into the message window and four layer components so they
		/// agree. The getter reads only the message window, so it does not see a change made
		/// directly on a component. A library installed later through setLibrary keeps its own
		/// value until the flag is set again.
		/// </summary>
		public bool isWindowsVersion
		{
			set
			{
				msg.IsWindowsVersion = value;

				nfLayer.imgLib.IsWindowsVersion = value;

				nfLayer.me.IsWindowsVersion = value; 

				nfLayer.bfTraining.IsWindowsVersion = value;

				nfLayer.nfTraining.IsWindowsVersion = value;
			}
			get{ return msg.IsWindowsVersion;}
		} 

		/// <summary>
		/// Fields are assigned before the layer is constructed because the layer receives this
		/// instance and may read display and bioFilter from it.
		/// </summary>
		public NeuralFilter(
		  ImageSignatureFilter70.ImageSignatureFilter signatureFilter1,
		  BioFilter70.BioFilter bioFilter1,
		  RichTextBox display1
		  )
		{
			signatureFilter=signatureFilter1;
			
			bioFilter=bioFilter1;
			
			display=display1;

			msg = new MessageWindow(display);

			nfLayer=new NeuralFilterLayer(this);
		}


		/// <summary>
		/// Controls console printing in the message window; it is separate from canPrint, which
		/// only gates the trace lines written by this class.
		/// </summary>
		public void setPrintConsoleMessage(bool b)
		{
			msg.PrintConsoleMessage = b;
		}

		#region parameter
		/// <summary>
		/// Filter settings are held by the training component, while output type, threshold,
		/// sensitivity, blurring and related settings live in the matching engine.
		/// </summary>
		public int getNeuralFilter()
		{
			return nfLayer.nfTraining.getNeuralFilter();
		}
		public void setNeuralFilter(int x)
		{
			nfLayer.nfTraining.setNeuralFilter(x);
		}

		public void setNeuralFilterMode(int x)
		{
			nfLayer.nfTraining.setNeuralFilterMode(x);
		}

		public int getNeuralFilterMode()
		{
			return nfLayer.nfTraining.getNeuralFilterMode();
		}
	
		public void setNeuralFilterSize(int x)
		{
			nfLayer.nfTraining.setNeuralFilterSize(x);
		}

		public int getNeuralFilterSize()
		{
			return nfLayer.nfTraining.getNeuralFilterSize();
		}
	
		/// <summary>
		/// Maps the fault-scale name onto the training component's scale setting.
		/// </summary>
		public void setNeuralFilterFaultScale(int x)
		{
			nfLayer.nfTraining.setNeuralFilterScale(x);
		}

		public int getNeuralFilterFaultScale()
		{
			return nfLayer.nfTraining.getNeuralFilterScale();
		}

		/// <summary>
		/// The names come from the matching engine, not from the training component that stores the
		/// filter selection.
		/// </summary>
		public string[] getNeuralFilterNames()
		{
            return nfLayer.me.getNeuralFilterNames();
		}
		
		public void setNeuralOutputType(int x)
		{
			nfLayer.me.setNeuralOutputType(x);
		}

		public int getNeuralOutputType()
		{
			return nfLayer.me.getNeuralOutputType();
		}



		public void setThreshold(int x)
		{
			nfLayer.me.setThreshold(x);
		}

		public int getThreshold()
		{
			return nfLayer.me.getThreshold();
		}

		public void setSensitivity(int x)
		{
			nfLayer.me.setSensitivity(x);
		}

		public int getSensitivity()
		{
			return nfLayer.me.getSensitivity();
		}

		public void setBlurring(int x)
		{
			nfLayer.me.setBlurring(x);
		}

		public int getBlurring()
		{
			return nfLayer.me.getBlurring();
		}

		public void setUseRelativeScore(int x)
		{
			nfLayer.me.setUseRelativeScore(x);
		}

		public int getUseRelativeScore()
		{
			return nfLayer.me.getUseRelativeScore();
		}
	
		/// <summary>
		/// Returns the matching engine's result of binding the new library.
		/// </summary>
		public bool setLibrary(ImageLibrary imgLib1)
		{
			return nfLayer.setLibrary(imgLib1);
		}

		#endregion parameer


		#region io
		public void setNeuralFilterShowFile(int x)
		{
			nfLayer.setNeuralFilterShowFile(x);
		}
		public int getNeuralFilterShowFile()
		{
			return  nfLayer.getNeuralFilterShowFile();
		}
	
		public void setNeuralFilterShowScore(int x)
		{
			nfLayer.setNeuralFilterShowScore(x);
		}
		public int getNeuralFilterShowScore()
		{
			return 	nfLayer.getNeuralFilterShowScore();
		}
		#endregion io

		public int getLowCut()
		{ return nfLayer.me.getLowCut(); }
		public void setLowCut(int x)
		{ nfLayer.me.setLowCut(x);}

		public int getHighCut()
		{ return nfLayer.me.getHighCut();}
		public void setHighCut(int x)
		{nfLayer.me.setHighCut(x);}
	

		#region training
		/// <summary>
		/// The training result is also stored as the trained flag, so a failed run clears a
		/// previously set flag and isTrained reports false afterwards.
		/// </summary>
		public bool training (
			string a1_txt,
			string match_txt
			)
		{
		   // Trace output is written only when canPrint is true; otherwise training runs silently.
		   if(canPrint)
			 setText("training ( string a1_txt, string match_txt)");

			bool ret=nfLayer.training (
				a1_txt,
				match_txt
				);

			nfLayer.nfTraining.setIsTrained (ret);
			
			return ret;
		}
		public bool isTrained()
		{ return nfLayer.nfTraining.isTrained();}

		#endregion training

		public Results_1N.Results_1N findMatch11 (
			ImageSignature70.ImageSignature sig1,
			ImageSignature70.ImageSignature sig2
			)
		{
		   if(canPrint)
			 setText("findMatch11 ( I_SignatureGenerator sig1, I_SignatureGenerator sig2)");

			return nfLayer.findMatch11 (
				sig1,
				sig2
				);
		}


		public Results_1N.Results_1N findMatch11 (
			Bitmap left,
			Bitmap right
			)
		{
		   if(canPrint)
			 setText("findMatch11 (Bitmap left, Bitmap right)");

			return nfLayer.findMatch11 (
				left,
				right
				);
		}


		public Results_1N.Results_1N findMatch11 (
			string path1,
			string path2
			)
		{
		   if(canPrint)
			 setText("findMatch11 (string path1, string path2)");

			return nfLayer.findMatch11 (
				path1,
				path2
				);
		}


		/// <summary>
		/// Unlike the one-to-one overloads, the one-to-many calls write no trace line before
		/// forwarding.
		/// </summary>
		public Results_1N.Results_1N findMatch1N (
			ImageSignature sig,
            string a1File,
			string b1File
			)
		{
			return nfLayer.findMatch1N (sig, a1File, b1File);
		}

		/// <summary>
		/// This single-argument overload is not part of the interface; the layer decides which
		/// files it uses.
		/// </summary>
		public Results_1N.Results_1N findMatch1N(ImageSignature sig)
		{
			return nfLayer.findMatch1N(sig);
		}


		public Results_1N.Results_1N findMatch1N (
			string keyPath,
			string a1File,
			string b1File
			)
		{			
			return nfLayer.findMatch1N (keyPath, a1File, b1File);			
		}


		public Results_1N.Results_1N findMatch1N (
			Bitmap keyImage,
			string a1File,
			string b1File
			)
		{
			return nfLayer.findMatch1N (keyImage, a1File, b1File);
		}

		public Results_1N.Results_1N findMatch1NSort (
			string b1File
			)
		{
			return nfLayer.findMatch1NSort (b1File);
		}

		public bool findMatchNN (
			string a1File,
			string b1File
			)
		{
			return nfLayer.findMatchNM (a1File, b1File);
		}


		public bool findMatchNM (
			string a1File,
			string a2File,
			string b1File
			)
		{
		   if(canPrint)
			 setText("findMatchNM (string a1File, string a2File, string b1File)");

			return nfLayer.findMatchNM (a1File, a2File, b1File);
		}


		/// <summary>
		/// Arrays are handed to the training component as given, and its success flag is returned
		/// unchanged.
		/// </summary>
		public bool setParameterData1(int[][] data1)
		{ return nfLayer.nfTraining.setParameterData1(data1);}
	
		public bool setParameterData2(int[][] data2)
		{ return nfLayer.nfTraining.setParameterData2(data2);}
	
		public int[][] getParameterData1()
		{ return nfLayer.nfTraining.getParameterData1();}
	
		public int[][] getParameterData2()
		{ return nfLayer.nfTraining.getParameterData2();}
	
		public bool setParameterM(int M)
		{ return nfLayer.nfTraining.setParameterM(M);}
	
		public bool setParameterN(int N)
		{ return nfLayer.nfTraining.setParameterN(N);}
	
		public bool setIsTrained(bool trained1)
		{ return nfLayer.nfTraining.setIsTrained(trained1);}
	
		/// <summary>
		/// Trains with the given neuron count and neural size directly on the training component,
		/// bypassing the layer's training method and the trained-flag update done in training.
		/// </summary>
		public bool parameterTrain(int iNeurons, int iNeuralSize)
		{ return nfLayer.nfTraining.parameterTrain(iNeurons, iNeuralSize);}
	
		public int getNeurons(int iInput)
		{ return nfLayer.nfTraining.getNeurons(iInput);}

		/// <summary>
		/// These are internal so the layer classes can write status text through the facade's
		/// message window.
		/// </summary>
		internal void appendText(string s){msg.appendText (s);}
		internal void setText (string s){msg.setText (s);}
	}
}
