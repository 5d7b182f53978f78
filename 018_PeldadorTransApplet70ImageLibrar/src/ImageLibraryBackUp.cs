/*
 * Writes the primary and secondary signature arrays to a tab-separated text file. backup opens the
 * file through abmFile, then backupLibrary12 walks both arrays and appends one line per signature
 * whose first value is positive to the bk1 buffer, counting them in bk_N1. Only after both passes
 * does it print that count and M, then the whole buffer, and then close the file, so the count can
 * come before the records. Progress and errors go to the shared MessageWindow.
 */
using System;
using Peldador.TransApplet70.Helper70;
namespace Peldador.TransApplet70.ImageLibrary70
{
	internal class ImageLibraryBackUp
	{
		protected MessageWindow msg;
		private abmBioLayerBioTemplate x;
		internal abmFile output;
		private bool useImageID = false;
		private System.Text.StringBuilder bk1;

		private int bk_N1;
		public bool isWindowsVersion = true;
		public ImageLibraryBackUp( MessageWindow msg1 )
		{
			msg = msg1;
			output = new abmFile(msg1);
			isWindowsVersion = true;
		}

		public void setUseImageID(bool x)
		{
			useImageID = x;
		}
		public bool getUseImageID()
		{
			return useImageID;
		}
		protected bool step1_openOutput(string fnb, int N)
		{  // prepare the output
			output = new abmFile(msg);
			bool x = output.open(fnb);
			if (x == false) return false;
			// With N equal to zero, two zeros are written, the file is closed and false is
			// returned, so backup stops there.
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
		protected bool step2_output(String s)
		{
			return output.print(s);
		}
		internal bool step2_outputRecord(abmBioLayerBioTemplate x1, int N, int M)
		{
			string s = "";
			// A line holds the M signature values, then dir, file name, ID, X, Y, W and H; with
			// useImageID the ID is added again. For M = 2 that gives 9 tab-separated fields, or
			// 10.
			if (M > 0 && N > 0)
			{
				try
				{
					for( int j = 0; j < M; j++ )
					{
						s = s + x1.get(j)  + "\t";
					}
					s = s + x1.getDir()  + "\t";
					s = s + x1.getFileName()  + "\t";
					s = s + x1.getID()  + "\t";
					s = s + x1.getImageX()  + "\t";
					s = s + x1.getImageY()  + "\t";
					s = s + x1.getImageW()  + "\t";
					s = s + x1.getImageH() ;
					if (getUseImageID()) 
					{
						s = s + "\t" + x1.getID();
					}
					// Records go to the bk1 buffer, not the file, so bk1 must already be created
					// by backupArray.
					bk1.Append(s + '\r' + '\n');
				}
				catch
				{
					appendText("Reading signature error!\n");
					return false;
				}
			}
			return true;
		}
		internal bool step2_outputArray()
		{
			try
			{
				output.printAll(bk1.ToString());
			}
			catch
			{
				appendText("Library Backup Fail!\n");
				return false;
			}
			return true;
		}

		protected bool step3_closeOutput()
		{
			return output.outputClose();
		}

		public bool backupLibrary12( int N, int M, abmBioLayerBioTemplateArray y, abmBioLayerBioTemplateArray2 y2 )
		{
			
			setText("----- Backup primary lib -----\n");
			bool x1 = backupArray( N, M, y);
			if (x1 == false) return false;
			appendText("Number of Records: "+ bk_N1 + "\n");

			appendText("----- backup secondary lib -----\n");
			x1 = backupArray2(N, M, y2);
			if (x1 == false) return false;
			appendText("Number of Records: " + bk_N1 + "\n");
			return true;
		}
		private bool backupArray( int N, int M, abmBioLayerBioTemplateArray y)
		{
			bool x1 = true;
			int j = 0;
			bk1 = new System.Text.StringBuilder();
			try
			{
				bk_N1 = 0;
				// The loop stops at the first failed record; entries whose first value is zero or
				// less count as empty and are skipped.
				for(j = 0; j < N && x1 != false; j++ )
				{
					x = y.get(j);
					if (x.get(0) > 0) 
					{
						bk_N1++;
						x1 = step2_outputRecord(x, N, M); 
					}
				}
			}
			catch
			{
				appendText("Library Backup Fail at line " + j + "!\n");
				return false;
			}
			return x1;
		}
		private bool backupArray2( int N, int M, abmBioLayerBioTemplateArray2 y2)
		{
			try
			{
				int L = y2.getNumberOfElement();
				if (L == 0) return true;  // nothing to do!
				int i = 0;
				for(i = 0; i < L; i++ )
				{
					x = y2.getSignature(i);
					if (x.get(0) > 0) 
					{
						// bk_N1 is not reset here, so the count shown and written afterwards is
						// the total of both arrays.
						bk_N1++;
						if (step2_outputRecord(x, N, M) == false) return false;
					}
				}
			}
			catch (Exception ke)
			{
				appendText(ke.ToString() + "\n");
				return false;
			}
			return true;
		}

		public bool backup( string fileName, int N, int M, abmBioLayerBioTemplateArray y, abmBioLayerBioTemplateArray2 y2)
		{
			bool x1 = step1_openOutput(fileName, N);
			if (x1 == false) return false;
			x1 = backupLibrary12( N, M, y, y2);
			if (x1 == false) return false;
			// The file gets the record count first, then M, then the buffered records.
			x1 = step2_output("" + bk_N1);
			if (x1 == false) return false;
			x1 = step2_output("" + M );
			if (x1 == false) return false;
			x1 = step2_outputArray();  
			if (x1 == false) return false;
			x1 = step3_closeOutput();
			if (x1 == false) return false;
			return true;
		}
		internal void appendText(String s)
		{
			msg.appendText(s);
		}

		internal void setText(string s)
		{
			msg.setText(s);
		}

	}
}
