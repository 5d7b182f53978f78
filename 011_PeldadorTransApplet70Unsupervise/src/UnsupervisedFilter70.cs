/*
 * Matches images against one another through a public facade, UnsupervisedFilter, which owns a
 * layered helper object and hands every match request and setting to it or to the matching engine
 * it holds. File paths become bitmaps, bitmaps become signatures through the shared signature
 * filter, and signatures go to the engine's findMatch11_US or findMatch_US. Failures are written
 * as text to the display and produce an empty Results_1N rather than an exception. The layer's
 * constructor reads the facade's display, so the facade must assign display before it builds the
 * layer. N-to-N matching is N-to-M with the same file passed twice.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.ImageSignatureFilter70;
using Peldador.TransApplet70.MatchingEngineUS70;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.Helper70;



namespace Peldador.TransApplet70.UnsupervisedFilter70
{

	public interface I_UnsupervisedFilter
	{
		Results_1N.Results_1N findMatch11(ImageSignature70.ImageSignature sig1, ImageSignature70.ImageSignature sig2);
		Results_1N.Results_1N findMatch11(string path1, string path2);
		Results_1N.Results_1N findMatch11(Bitmap left, Bitmap right);
		Results_1N.Results_1N findMatch1N(ImageSignature70.ImageSignature sig, string a1File, string b1File);
		Results_1N.Results_1N findMatch1N(string keyuPath, string a1File, string b1File );
		Results_1N.Results_1N findMatch1N(Bitmap keyImage , string a1File, string b1File );
		bool findMatchNN(string a1File , string b1File);
		bool findMatchNM(string a1File , string a2File, string b1File);		

	}
	
	/// <summary>
	/// Holds the state the layer methods share: the image library, the matching engine, the path
	/// helper and the display switches, all built from the owning facade.
	/// </summary>
	class UnsupervisedFilterLayerData
	{
		internal ImageLibrary70.ImageLibrary imgLib;
		internal MatchingEngineUS70.MatchingEngineUS me;
		internal Helper70.Helper70 basic; 
		/// <summary>
		/// Defaults to 20 and is read and written directly by the facade's getUnsupervisedFilter
		/// and setUnsupervisedFilter, with no range check.
		/// </summary>
		internal int unsupervisedFilter = 20;
		internal int unsupervisedFilterMode = 0;

		internal UnsupervisedFilter a;
		/// <summary>
		/// Both switches start at 1, but invalid input is handled differently:
		/// setUnsupervisedFilterShowFile(5) falls back to 1, while
		/// setUnsupervisedFilterShowScore(5) falls back to 0 and prints "do not show score".
		/// </summary>
		public int iShowFile = 1 , iShowScore = 1;
		
		/// <summary>
		/// The library is created before the engine so it can be handed to the engine through
		/// setLibrary; all three helpers take the facade's display, which must already be set.
		/// </summary>
		public UnsupervisedFilterLayerData (UnsupervisedFilter a1)
		{
			a = a1;
			imgLib =  new ImageLibrary70.ImageLibrary(a.display) ;
			me = new MatchingEngineUS70.MatchingEngineUS(a.display);
			basic = new Helper70.Helper70(a.display);
			me.setLibrary(imgLib);
		}



		/// <summary>
		/// Any value other than 0 or 1 is treated as 1, and the resulting choice is echoed to the
		/// display.
		/// </summary>
		public void setUnsupervisedFilterShowFile(int x)
		{
			if (x == 0 || x == 1)
				 iShowFile = x;
			else
				iShowFile = 1;


			if (iShowFile == 1)
				a.appendText ("UnsupervisedFilter:  show output file!\n");
			else
				a.appendText ("UnsupervisedFilter: do not show output file!\n");
		}
		public int getUnsupervisedFilterShowFile()
		{
			return iShowFile;		
		}
		public void setUnsupervisedFilterShowScore(int x)
		{
			if (x == 0 || x == 1)
				iShowScore = x;
			else
				iShowScore = 0;

			if (iShowScore == 1)
				a.appendText ("UnsupervisedFilter:  show score!\n");
			else
				a.appendText ("UnsupervisedFilter: do not show score!\n");
		}
		public int getUnsupervisedFilterShowScore()
		{
			return iShowScore;
		}


	}
	/// <summary>
	/// Adds nothing and only passes the facade through to the data layer.
	/// </summary>
	class UnsupervisedFilterLayerLow: UnsupervisedFilterLayerData{
		public UnsupervisedFilterLayerLow(UnsupervisedFilter a1):base(a1)
		{

		}
	}

	class UnsupervisedFilterLayer:UnsupervisedFilterLayerLow
	{
		public UnsupervisedFilterLayer (UnsupervisedFilter a1) :base(a1)
		{

		}
		/// <summary>
		/// Always returns true; with canPrint on it replaces the display text instead of appending
		/// to it.
		/// </summary>
		public bool checkMatch(string match_txt)
		{
			if (a.canPrint)
				setText("checkMatch (string match_txt)");

			return true;
		}
			
		/// <summary>
		/// Any engine exception is logged with its full text, and a fresh empty Results_1N is
		/// returned, so callers see failure only as an empty result.
		/// </summary>
		public Results_1N.Results_1N findMatch11 (ImageSignature70.ImageSignature sig1, ImageSignature70.ImageSignature sig2)
		{
			if (a.canPrint)
				appendText("findMatch11 ( I_SignatureGenerator sig1, I_SignatureGenerator sig2)");
			try
			{
				return me.findMatch11_US (sig1, sig2);
			}catch(Exception e)
			{
				appendText("UnsupervisedFilter Matching Engine (UnsupervisedFilter70.UnsupervisedFilterlayer):\n" + e.ToString() + "\n");
				
				return new Results_1N.Results_1N();
			}
		}

		public Results_1N.Results_1N findMatch11 (Bitmap left, Bitmap right)
		{
			if (a.canPrint)
				appendText("findMatch11 (Bitmap left, Bitmap right)");

			// "NA" fills the directory, file name and ID of the second signature because a bitmap
			// has no path to derive them from.
			return findMatch11(left, right, "NA", "NA", "NA");
		}

		/// <summary>
		/// Null bitmaps are rejected before any signature work is done. Signature errors from
		/// either image are reported with the same message as bad paths.
		/// </summary>
		private Results_1N.Results_1N findMatch11 (Bitmap left, Bitmap right,
			string localDir, string localFileName, string ID)
		{
			if (left == null || right == null)
			{
				appendText("Invalid input image paths!\n");
				return new Results_1N.Results_1N();
			}

			ImageSignature70.ImageSignature sig1, sig2;
			try
			{
				sig1 = a.signatureFilter.getSignature(left);
				sig2 = a.signatureFilter.getSignature(right);
			}			
			catch
			{
				appendText("Invalid input image paths!\n");
				return new Results_1N.Results_1N();
			}

			// Only the second signature, the candidate, gets the ID, directory and name; sig1
			// keeps whatever the filter gave it.
			sig2.setID(ID);
			sig2.setImagePath(localDir);
			sig2.setImageName(localFileName);

			return findMatch11(sig1, sig2);
		}


		/// <summary>
		/// Directory, file name and ID are taken from path2 only, matching the metadata that is set
		/// on the second signature.
		/// </summary>
		public Results_1N.Results_1N findMatch11(string path1, string path2)
		{
			if (a.canPrint)
				appendText("findMatch11 (string path1, string path2)");
			
			Bitmap bm1=null;
			Bitmap bm2=null;

			try
			{
				bm1 = new Bitmap(path1);
				bm2 = new Bitmap(path2);
			}
			catch
			{
				// If the second Bitmap constructor throws, the first bitmap is already open and is
				// disposed here; bm2 is still null.
				if (bm1 != null)
					bm1.Dispose();
				appendText("Invalid input image paths!\n");
				return new Results_1N.Results_1N();
			}			

			string dir = basic.getDirectory(path2);
			string fileName = basic.getFileName(path2);
			string ID = basic.getIDFromFileName(fileName);		

			try
			{
				return findMatch11(bm1, bm2, dir, fileName, ID);
			}
			finally
			{
				bm1.Dispose();
				bm2.Dispose();
			}
		}
		
		/// <summary>
		/// Loads the library from a1File into the instance given to the engine at construction,
		/// then searches it with the signature. Any exception, including one from loading, is
		/// logged without a prefix and yields an empty result.
		/// </summary>
		public Results_1N.Results_1N findMatch1N (ImageSignature70.ImageSignature sig, string a1File, string b1File)
		{
			try
			{
				if (a.canPrint)
					appendLine ("findMatch1N (I_SignatureGenerator sig, string a1File, string b1File)");
				
				imgLib.load(a1File);
				
				return me.findMatch_US(sig);

			}catch(Exception e)
			{
				appendText (e.ToString() + "\n");
				return new Results_1N.Results_1N();
			}
		}

		/// <summary>
		/// Unlike the 1:1 path, here the key signature itself receives the ID, directory and name
		/// before the library search.
		/// </summary>
		private Results_1N.Results_1N findMatch1N (Bitmap keyImage , string localDir , 
			string localFileName , string ID , string a1File, string b1File)
		{
			
			if (a.canPrint)
				appendLine("findMatch1N (Bitmap keyImage, string localDir ,string localFileName ,string ID , string a1File, string b1File)");
			ImageSignature70.ImageSignature sig;
			try
			{
				sig = a.signatureFilter.getSignature(keyImage);
			}
			catch
			{
				appendText("Invalid input image!\n");
				return new Results_1N.Results_1N();
			}
			sig.setID(ID);
			sig.setImagePath(localDir);
			sig.setImageName(localFileName);
			return findMatch1N(sig,a1File,b1File);
		}

		/// <summary>
		/// Only one bitmap is opened, so a failed constructor leaves nothing to dispose; after
		/// success the finally disposes it once the search returns or throws.
		/// </summary>
		public Results_1N.Results_1N findMatch1N (string keyPath, string a1File, string b1File)
		{
			if (a.canPrint)
					appendLine("findMatch1N (string keyPath, string a1File, string b1File)");

			Bitmap bm = null;


			try
			{
				bm = new Bitmap(keyPath);
			}
			catch
			{
				appendText("Invalid input image paths!\n");

				return new Results_1N.Results_1N();
			}
			
			string dir = basic.getDirectory(keyPath);
			string fileName = basic.getFileName(keyPath);
			string ID = basic.getIDFromFileName(fileName);

			try
			{
				return findMatch1N(bm, dir,fileName,ID, a1File, b1File) ;
			}
			finally
			{
				bm.Dispose();
			}

		}

		/// <summary>
		/// "NA" placeholders stand in for path metadata that a bitmap key does not carry.
		/// </summary>
		public Results_1N.Results_1N findMatch1N(Bitmap keyImage ,  string a1File, string b1File)
		{
			if (a.canPrint)
					appendLine("findMatch1N (Bitmap keyImage, string a1File, string b1File)");

			return findMatch1N(keyImage, "NA","NA","NA", a1File, b1File);
		}

		/// <summary>
		/// Returns true only when me.findMatchNM completes without throwing; an exception is logged
		/// and turned into false.
		/// </summary>
		public bool findMatchNM(string a1File , string a2File, string b1File)
		{
			try
			{
				if (a.canPrint)
					appendLine ("findMatchNM (string a1File, string a2File, string b1File)");

				me.findMatchNM (a1File , a2File, b1File);
			}catch(Exception e)
			{
				appendText (e.ToString() + "\n");
				return false;
			}
			return true;
		}
		internal void appendText(string s)
		{
			a.appendText(s);
		}
		/// <summary>
		/// Same as appendText but ends the message with a newline.
		/// </summary>
		internal void appendLine(string s)
		{
			a.appendText(s + "\n");
		}
		internal void setText(string s)
		{
			a.setText(s);
		}

	}



	/// <summary>
	/// Public entry point that holds the display, the message window and the signature filter, and
	/// passes each call to nfLayer.
	/// </summary>
	public class UnsupervisedFilter : I_UnsupervisedFilter
	{
		internal RichTextBox display ;
		internal Helper70.MessageWindow msg;
		public ImageSignatureFilter70.ImageSignatureFilter signatureFilter;

		internal UnsupervisedFilterLayer nfLayer;
		/// <summary>
		/// When false, the method-name trace messages in both the facade and the layer are skipped.
		/// </summary>
		internal bool canPrint = false;
		// Constructor
		public UnsupervisedFilter(ImageSignatureFilter70.ImageSignatureFilter signatureFilter1, RichTextBox display1)
		{
			// display must be assigned before nfLayer is created, because the layer's base
			// constructor passes a.display to the library, engine and helper.
			signatureFilter = signatureFilter1;
			display = display1;
			msg = new Helper70.MessageWindow(display);
			nfLayer = new UnsupervisedFilterLayer(this);
		}

		
	
		public int getUnsupervisedFilter()
		{
			return nfLayer.unsupervisedFilter;
		}

		public void setUnsupervisedFilter(int x)
		{
			nfLayer.unsupervisedFilter = x;
		}
		public void setUnsupervisedFilterMode(int x)
		{
			nfLayer.unsupervisedFilterMode = x;
		}
		public int getUnsupervisedFilterMode()
		{
			return nfLayer.unsupervisedFilterMode;
		}
		/// <summary>
		/// Forwards to the engine's setUnserpervisedScale; the value is not stored on the facade.
		/// </summary>
		public void setUnsupervisedFilterFaultScale(int x)
		{
			nfLayer.me.setUnserpervisedScale(x);
		}

		public int getUnsupervisedFilterFaultScale()
		{
			return nfLayer.me.getUnserpervisedScale();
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
		public void setUnsupervisedFilterShowFile(int x)
		{
			nfLayer.setUnsupervisedFilterShowFile(x);
		}
		public int getUnsupervisedFilterShowFile()
		{
			return nfLayer.getUnsupervisedFilterShowFile();
		}
		public void setUnsupervisedFilterShowScore(int x)
		{
			nfLayer.setUnsupervisedFilterShowScore(x);
		}
		public int getUnsupervisedFilterShowScore()
		{
			return nfLayer.getUnsupervisedFilterShowScore();
		}
		public Results_1N.Results_1N findMatch11(ImageSignature70.ImageSignature sig1, ImageSignature70.ImageSignature sig2)
		{
			if (canPrint)
				setText("findMatch11 ( I_SignatureGenerator sig1, I_SignatureGenerator sig2)");

			return nfLayer.findMatch11(sig1, sig2);
		}

		public Results_1N.Results_1N findMatch11(Bitmap left, Bitmap right)
		{
			if (canPrint)
				setText("findMatch11 (Bitmap left, Bitmap right)");

			return nfLayer.findMatch11(left, right);
		}

		public Results_1N.Results_1N findMatch11(string path1, string path2)
		{			
			if (canPrint)
				setText("findMatch11 (string path1, string path2)");

			return nfLayer.findMatch11 (path1, path2);
		}
		
		public Results_1N.Results_1N findMatch1N (ImageSignature70.ImageSignature sig, string a1File, string b1File)
		{
			return nfLayer.findMatch1N (sig, a1File, b1File);
		}

		public Results_1N.Results_1N findMatch1N (string keyPath, string a1File, string b1File)
		{
			return nfLayer.findMatch1N (keyPath, a1File, b1File);
		}

		public Results_1N.Results_1N findMatch1N(Bitmap keyImage ,  string a1File, string b1File)
		{
			return nfLayer.findMatch1N (keyImage, a1File, b1File);
		}

		/// <summary>
		/// Treats N-to-N as N-to-M by passing a1File as both image sets.
		/// </summary>
		public bool findMatchNN(string a1File , string b1File)
		{
			return findMatchNM(a1File, a1File, b1File);
		}

		public bool findMatchNM(string a1File , string a2File, string b1File)
		{
			if (canPrint)
				setText("findMatchNM (string a1File, string a2File, string b1File)");

			return nfLayer.findMatchNM (a1File , a2File, b1File);
		}
		/// <summary>
		/// All layer output ends up here through the message window; setText below replaces the
		/// text instead of appending.
		/// </summary>
		internal void appendText(string s)
		{
			msg.appendText(s);
		}
		internal void setText(string s)
		{
			msg.setText(s);
		}
		

	}

}
