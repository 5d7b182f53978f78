/*
 * Writes a SignatureList to a library file through abmFile and reports progress and failures
 * through the shared MessageWindow. backup runs its steps in a fixed order: open the output, write
 * the count of used records, write the number of fields per record, write each page of the list,
 * then close the file. Each step returns false on failure. Once the output is open, a failing step
 * also writes the collected exception text into the file before closing it. backupLibrary12 is a
 * second writer that walks the list one item at a time instead of one page at a time.
 */
using System;
using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;
using System.Text;
namespace Peldador.TransApplet70.ImageLibrary70
{
	public class ImageLibraryBackUp2007
	{
		protected MessageWindow msg;
		private abmBioLayerBioTemplate x;
		private StringBuilder errorMsg;
		private bool checkError = true;
		internal abmFile output;
		private int bk_N1;
		public bool isWindowsVersion = true;
		public ImageLibraryBackUp2007( MessageWindow msg1 )
		{
			msg = msg1;
			isWindowsVersion = true;
		}

		/// <summary>
		/// A null list means no library is loaded, so no file is opened.
		/// </summary>
		internal bool backup( string fileName, SignatureList y )
		{
			// back up SignatureList
			if (y == null)
			{
				appendText("Library is not loaded!\n");
				return false;
			}
			// A new builder is made on each call, so exception text from an earlier backup is not
			// written again.
			errorMsg = new StringBuilder();
			bool bk_Success = step1_openOutput(fileName, (int) y.getNUsed());
			if (bk_Success == false) return false;
			bk_Success = step2_output("" + y.getNUsed());
			if (bk_Success == false)
			{
				output.printAll(errorMsg.ToString());
				output.outputClose();
				return false;
			}
			// The second header value is M plus 7: the M signature integers and the seven text
			// fields (directory, file name, ID, X, Y, W, H) that StringToSignature.createSignature
			// reads back. With M = 100 it writes 107.
			bk_Success = step2_output("" + (y.getM()+7));  // make it to be \t, and no \t in the end!
			if (bk_Success == false)
			{
				output.printAll(errorMsg.ToString());
				output.outputClose();
				return false;
			}
			bk_Success = backupLibrary12_2007(y);
			if (bk_Success == false)
			{
				output.printAll(errorMsg.ToString());
				step3_closeOutput();
				return false;
			}
			bk_Success = step3_closeOutput();
			if (bk_Success == false) return false;
			return true;
		}
		protected bool step1_openOutput(string fnb, int N)
		{  // prepare the output
			output = new abmFile(msg);
			bool x = false;
			try
			{
				x = output.open(fnb);
			}
			catch (Exception)
			{
				appendText("Library Backup Fail!\n");
				return false;
			}
			if (x == false) return false;
			// An empty list still produces a file holding two zero headers, but the call reports
			// failure.
			if (N == 0) 
			{
				output.print("0");
				output.print("0");
				output.outputClose();
				appendText("No data!\n");
				return false;
			}
			return true;
		}

		internal bool backupLibrary12_2007( SignatureList y )
		{
			setText("----- Backup lib -----\n");
			int pn = y.page_num();
			string s = "";
			int j = 0;
			try
			{
				for(j = 0; j < pn; j++ )
				{
					s = y.toPageString(j);
					output.printAll(s);
				}
			}
			catch (Exception e)
			{
				appendText("Library Backup Fail at page " + j + "!\n");
				if (checkError) errorMsg.Append(e.ToString() + '\r' + '\n');
				return false;
			}
			appendText("Number of Records: "+ y.getNUsed() + "\n");
			return true;
		}

		/// <summary>
		/// Writes only the records themselves, so output must already have been opened by
		/// step1_openOutput.
		/// </summary>
		internal bool backupLibrary12( SignatureList y)
		{
			
			setText("----- Backup lib -----\n");
			bool x1 = backupArray(y);
			if (x1 == false) return false;
			appendText("Number of Records: "+ bk_N1 + "\n");
			return true;
		}
		private bool backupArray(SignatureList y)
		{
			bool x1 = true;

			try
			{
				bk_N1 = 0;
				y.Reset();
				while (!y.EndOfList() && (x1 != false) )
				{
					x = y.CurrentItem();
					// Records whose first value is not positive are skipped. createSignature marks
					// unreadable lines with -10000 in that slot.
					if (x.get(0) > 0) 
					{
						bk_N1++;
						x1 = step2_outputRecord(x); 
					}
					y.Advance();
				}
			}
			catch(Exception e)
			{
				appendText("Library Backup Fail at line " + bk_N1 + "!\n");
				if (checkError) errorMsg.Append(e.ToString() + '\r' + '\n');
				return false;
			}
			return x1;
		}

		internal bool step2_outputRecord(abmBioLayerBioTemplate x1)
		{
			try
			{
				bool b1 = step2_output(x1.toString());
				if (b1 == false) return false;
			}
			catch (Exception e)
			{
				appendText("Reading signature error!\n");
				if (checkError) errorMsg.Append(e.ToString() + '\r' + '\n');
				return false;
			}
			return true;
		}

		protected bool step2_output(string s)
		{
			return output.print(s);
		}

		protected bool step3_closeOutput()
		{
			return output.outputClose();
		}

		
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
