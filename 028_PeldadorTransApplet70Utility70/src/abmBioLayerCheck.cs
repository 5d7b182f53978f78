/*
 * Steps through a match list of image pairs and shows each existing pair in the two picture boxes
 * of the CheckMatch owner, pausing between pairs. run loads the list through
 * abmBioLayerBioMatchList. startChecking then reads fields 1 and 2 of each record as file names
 * under a.path, and either shows them or reports which one is missing. After that, cleanRAM drops
 * the loaded data. stop clears the shared go flag, which ends the loop before the next record.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
namespace Peldador.TransApplet70.Utility70
{
	internal class abmBioLayerCheck
	{
		public abmBioLayerBioMatchList abmml;
		abmBioLayerBioMatchRecord x1;
		abmBioLayerBioMatchRecordArray y1;

		CheckMatch a;

		bool canPrint;

		string inputFile;

		string sbFile;

		private int NLines;
		private string[] lines;

		private int N;
		private int N1;
		private int[] blockCount;
		private string[][] blocks;
		/// <summary>
		/// Shared with stop. startChecking sets it back to true on entry, so only a stop made while
		/// the loop runs takes effect.
		/// </summary>
		private bool go=true;

		public abmBioLayerCheck(CheckMatch a1)
		{
			a=a1;
			abmml=new abmBioLayerBioMatchList(a.msg.display3);
		}

		public void setInputFile(string s)
		{
			inputFile=s;
		}

		/// <summary>
		/// Reads the whole file into sbFile; a missing file or a failed read is reported and
		/// returns false.
		/// </summary>
		public bool Com_recLoadFile(string sFileName)
		{
			if (!File.Exists(sFileName))
			{
				appendText("Cannot find file: "+sFileName+"\n");
				return false;
			}

			FileInfo f=new FileInfo(sFileName);
			StreamReader fi=f.OpenText();
			string sTmp;
			try
			{
				sTmp=fi.ReadToEnd();
				fi.Close();
				f=null;
			}
			catch
			{
				appendText("Cannot read from file: "+sFileName+"\n");
				return false;
			}

			sbFile=sTmp;
			return true;
		}

		/// <summary>
		/// Null, empty and whitespace-only strings all count as blank.
		/// </summary>
		private bool isBlank(string s)
		{
			if (s==null)
				return true;
			s=s.Trim();
			if (s.CompareTo("")==0)
				return true;
			if (s.Length==0)
				return true;
			return false;
		}

		private string[] getBlock(int i)
		{
			return blocks[i];
		}

		private void printBlock(string[] sList,int position)
		{
			this.appendText("Block "+position+":\n");
			for (int ii=0;ii<sList.Length;ii++)
			{
				appendText(sList[ii]+"\n");
			}
		}

		private bool getMatchList(string sFileGood)
		{
			bool go=abmml.getSWStart(sFileGood);
			if (!go)
				return go;

			y1=abmml.getArray();
			N1=y1.getN();
			if (canPrint)
				printMatchArray();

			return true;
		}

		private void printMatchRecord(int M)
		{
			for (int ii=0;ii<M;ii++)
				appendText("\t"+x1.get(ii));
			appendText("\n");
		}

		private void printMatchArray()
		{
			int M;
			for (int ii=0;ii<N1;ii++)
			{
				x1=y1.get(ii);
				M=x1.getM();
				appendText(""+ii+">");
				printMatchRecord(M);
			}
		}

		/// <summary>
		/// Compares case-insensitively by upper-casing both names, so "a.jpg" matches "A.JPG".
		/// </summary>
		private bool match(string currentName,string nextName)
		{
			string x=currentName.ToUpper();
			string y=nextName.ToUpper();
			if (canPrint)
				appendText( "****"+x+"\t"+y+"\t"+x.Equals(y)+"\n");
			return x.Equals(y);
		}

		private bool startChecking()
		{
			bool exists;
			int d=a.delay;
			string s1,s2;
			int ii;
			// Any exception in the loop is written to the output as text and ends the check with
			// false.
			try
			{
				s1="";
				s2="";
				setText("");
				go=true;
				for (ii=0;ii<N1 && go;ii++)
				{
					x1=y1.get(ii);
					s1=x1.get(1);
					s2=x1.get(2);
					exists=File.Exists(a.path+s1) && File.Exists(a.path+s2);
					if (exists)	
					{
						displayImage(ii,s1,s2);
						d=a.delay;
					}
					else
					{
						if (!File.Exists(a.path+s1))
							appendText(""+ii+"\t1st Image Not Exist:\t"+a.path+s1+"\n");
						if (!File.Exists(a.path+s2))
							appendText(""+ii+"\t2nd Image Not Exist:\t"+a.path+s2+"\n");
						// A missing pair waits only 10 ms, while a shown pair waits a.delay
						// milliseconds before the next record.
						d=10;

					}
					Thread.Sleep(d);
				}
			}
			catch (Exception ew)
			{
				appendText(ew.ToString()+"\n");
				return false;
			}
			return true;
		}

		private bool displayImage(int i,string s1,string s2)
		{
			try
			{
				appendTextReverse(""+i+"\t"+s1+"\t"+s2+"\n");
				a.p1.Image = Image.FromFile(a.path+s1);
				a.p1.Refresh();
				a.p2.Image = Image.FromFile(a.path+s2);
				a.p2.Refresh();
			}
			catch (Exception ew)
			{
				appendText(ew.ToString()+"\n");
				return false;
			}
			return true;
		}

		private void PrintMatchList(string[] sList,string sKey)
		{
			appendText("Match List "+sKey+":\n");
			for (int ii=0;ii<sList.Length;ii++)
				appendText(sList[ii]+"\n");
		}

		public bool stop()
		{
			go=false;
			return true;
		}
		public bool run(string sFileGood)
		{
			appendText("Get "+sFileGood+"... \n");
			bool go=getMatchList(sFileGood);
			if (!go)
				return false;
			appendText("Check... \n");
			startChecking();
			cleanRAM();
			return true;
		}
	

		public void cleanRAM()
		{
			inputFile=null;
			sbFile=null;

			x1=null;
			y1=null;
			abmml=null;
		}

		/// <summary>
		/// Returns the text after the last backslash. When there is no backslash, LastIndexOf gives
		/// -1 and the whole string is returned.
		/// </summary>
		private string getFileName(string currentFullName)
		{
			int m=currentFullName.LastIndexOf("\\");
			return currentFullName.Substring(m+1);
		}

		private void appendText(string s) 
		{ 
			a.appendText(s); 
		}

		/// <summary>
		/// Passes s followed by the current display3 text to setText, so the newest line comes
		/// first.
		/// </summary>
		private void appendTextReverse(string s) 
		{ 			
			a.setText(s+a.msg.display3.Text); 
		}

		private void setText(string s) 
		{ 
			a.setText(s); 
		}
	}
}
