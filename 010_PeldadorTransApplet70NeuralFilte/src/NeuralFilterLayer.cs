/*
 * Wraps the matching engine `me`, the image library `imgLib` and two training objects from the
 * base layer behind entry points that take file paths, bitmaps or signatures. Path calls load
 * bitmaps and take the directory, file name and ID from the key path. Bitmaps become signatures
 * through `filter.signatureFilter`, the signature is tagged with those values, and it goes to `me`
 * for one-to-one or one-to-many matching. Failures are written to the filter's text output and
 * answered with an empty `Results_1N`, or false for the boolean calls. Trace lines appear only
 * when `filter.canPrint` is set, but error messages are written regardless.
 */
using System;

using Peldador.TransApplet70.Results_1N;

using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.MatchingEngineTrainingBF70;
using Peldador.TransApplet70.MatchingEngineTraining70;

namespace Peldador.TransApplet70.NeuralFilter70
{
	internal class NeuralFilterLayer : NeuralFilterLayerLow
	{
		public NeuralFilterLayer(NeuralFilter a1):base (a1) {}
	
		/// <summary>
		/// Does no checking: `match_txt` is not read, and the result is true after optional
		/// tracing.
		/// </summary>
		public bool checkMatch (
			string match_txt
			)
		{
		  if(filter.canPrint)
			appendLine("checkMatch (string match_txt)");

			return true;

		}


		public bool training (
			string a1_txt, 
			string match_txt
			)
		{
		  if(filter.canPrint)
			appendLine ("training ( string a1_txt, string match_txt)");

			// The neural training runs even when this one fails, so each failure gets its own
			// message; the result is true only when both succeed.
			bool b=bfTraining.train(a1_txt, match_txt);
			if(!b)
			 appendLine ("NeuralFilter: biotraining fails!");

			bool b1=nfTraining.train(a1_txt,match_txt);
			if(!b1)
			 appendLine ("NeuralFilter: neuraltraining fails!");

			return b && b1;
		}

		public Results_1N.Results_1N findMatch11 (
			ImageSignature70.ImageSignature sig1,
			ImageSignature70.ImageSignature sig2
			)
		{
		  if(filter.canPrint)
			appendLine("findMatch11 ( I_SignatureGenerator sig1, I_SignatureGenerator sig2)");

			// Any engine exception becomes a logged stack trace and an empty result instead of
			// reaching the caller.
			try
			{ return me.findMatch11 (sig1, sig2);} 
			catch (Exception  e)
			{
				appendLine("NeuralFilter Matching Engine (NeuralFilter70.NeuralFilterlayer):\n"+
					e.ToString()+"\n");
				return new Results_1N.Results_1N();
			}
		}

		public Results_1N.Results_1N findMatch11 (
			System.Drawing.Bitmap left,
			System.Drawing.Bitmap right
			)
		{
		  if(filter.canPrint)
			appendLine("findMatch11 (Bitmap left, Bitmap right)");

			// Passes "NA" for directory, file name and ID, since bare bitmaps carry no path to
			// derive them from.
			return findMatch11(left, right, "NA", "NA", "NA");
		}

		private Results_1N.Results_1N findMatch11 (
			System.Drawing.Bitmap left,
			System.Drawing.Bitmap right,
			string localDir,
			string localFileName,
			string ID
			)
		{
			// A null bitmap ends the call with the same message and empty result as a bad path.
			if(left==null || right==null)
			{
				appendLine("Invalid input image paths!\n");
				return new Results_1N.Results_1N();
			}

			ImageSignature left_Sig, right_Sig;

			try
			{
				left_Sig = filter.signatureFilter.getSignature(left);
				right_Sig = filter.signatureFilter.getSignature(right);
			}
			catch
			{
				appendLine("Invalid input image paths!\n");
				return new Results_1N.Results_1N();
			}

			// Only the right signature is tagged with ID, directory and name; the left one is
			// matched as generated.
			right_Sig.setID(ID);
			right_Sig.setImagePath(localDir);
			right_Sig.setImageName(localFileName);

			return findMatch11(left_Sig, right_Sig);
		}

		public Results_1N.Results_1N findMatch11 (
			string path1,
			string path2
			)
		{
		  if(filter.canPrint)
			appendLine("findMatch11 (string path1, string path2)");

			System.Drawing.Bitmap img1=null, img2=null;

			try
			{
				// If the second load throws, the first bitmap is disposed in the catch; once both
				// load, the finally below disposes them.
				img1 = new System.Drawing.Bitmap(path1);
				img2 = new System.Drawing.Bitmap(path2);
			}
			catch 
			{
				if(img1!=null) img1.Dispose();
				appendLine("Invalid input image paths!\n");
				return new Results_1N.Results_1N();
			}

			//for matching with ID

			string localDir=basic.getDirectory(path2);
			string localFileName=basic.getFileName(path2);
			// The ID comes from the second path's file name, so only the right image carries
			// identity into the match.
			string localID=basic.getIDFromFileName(localFileName);		

			// The finally disposes both bitmaps after matching, even if matching throws.
			try
			{ return findMatch11(img1, img2, localDir, localFileName, localID); }
			finally
			{ img1.Dispose(); img2.Dispose(); }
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

				// The library is reloaded from `a1File` on every call before matching.
				imgLib.load (a1File);
				return me.findMatch (sig);
			}
			catch (Exception e)
			{
				appendText (e.ToString() + "\n");
				return new Results_1N.Results_1N();
			}
		}

		/// <summary>
		/// Unlike the overload above, loads no library file before calling `me.findMatch`.
		/// </summary>
		public Results_1N.Results_1N findMatch1N(ImageSignature sig)
		{
			try
			{
				if(filter.canPrint)
					appendLine("findMatch1N (I_SignatureGenerator sig, string a1File, string b1File)");
              
				return me.findMatch(sig);
			}
			catch (Exception e)
			{
				appendText (e.ToString() + "\n");
				return new Results_1N.Results_1N();
			}
		}


		private Results_1N.Results_1N findMatch1N (
			System.Drawing.Bitmap keyImage,
			string localDir,
			string localFileName,
			string ID,
			string a1File,
			string b1File 
			)
		{
		  if(filter.canPrint)
			appendLine("findMatch1N (Bitmap keyImage, string localDir ,string localFileName ,string ID , string a1File, string b1File)");

			ImageSignature70.ImageSignature sig;

			try
			{
				// A signature failure is reported with `appendText`, with the newline in the
				// message itself.
				sig = filter.signatureFilter.getSignature(keyImage);
			}
			catch
			{
				appendText("Invalid input image!\n");
				return new Results_1N.Results_1N();
			}

			sig.setID(ID);
			sig.setImagePath(localDir);
			sig.setImageName(localFileName);

			return findMatch1N (sig, a1File, b1File);
		}

		public Results_1N.Results_1N findMatch1N (
			string keyPath,
			string a1File,
			string b1File
			)
		{
		  if(filter.canPrint)
			appendLine("findMatch1N (string keyPath, string a1File, string b1File)");

			System.Drawing.Bitmap keyImage=null;
			try
			{
				// On failure no bitmap exists, so nothing needs disposing before returning.
				keyImage = new System.Drawing.Bitmap(keyPath);
			}
			catch 
			{
				appendText("Invalid input image paths!\n");
				return new Results_1N.Results_1N();
			}

			//for matching with ID

			string localDir=basic.getDirectory(keyPath);
			string localFileName=basic.getFileName(keyPath);
			string localID=basic.getIDFromFileName(localFileName);		

			try
			{ return findMatch1N (keyImage, localDir, localFileName, localID, a1File, b1File); }
			finally
			{ keyImage.Dispose(); }

		}


		public Results_1N.Results_1N findMatch1N (
			System.Drawing.Bitmap keyImage,
			string a1File,
			string b1File
			)
		{
		  if(filter.canPrint)
			appendLine("findMatch1N (Bitmap keyImage, string a1File, string b1File)");

			return findMatch1N (keyImage, "NA", "NA", "NA", a1File, b1File);
		}

		public Results_1N.Results_1N findMatch1NSort (
			string b1File
			)
		{
		  if(filter.canPrint)
			appendLine("findMatch1NSort ( string b1File)");

			// Returns null, where the other finders return an empty `Results_1N`, so callers must
			// handle null.
			return null;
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

				// The engine's result is not kept; the return value only tells whether the call
				// threw.
				me.findMatchNM (a1File, a2File, b1File);			
			} 
			catch (Exception e) 
			{
				appendText (e.ToString() + "\n");
				return false;
			}

			return true;
		}

		public bool findMatchNM (
			string a1File,
			string b1File
			)
		{
			try
			{
				if(filter.canPrint)
				  appendLine("findMatchNM (string a1File,  string b1File)");

				// Passes the loaded `imgLib` object in place of a second file name.
				me.findMatchNM (a1File, imgLib, b1File); //note library path
              			
			} 
			catch (Exception e)
			{ 
				appendText (e.ToString() + "\n");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Every message goes through `filter`; `appendLine` only adds a trailing newline.
		/// </summary>
		internal void appendText(string s){filter.appendText (s);}
		internal void appendLine(string s){filter.appendText (s+"\n");}
		internal void setText (string s){filter.setText (s);}
	}


}
