/*
 * Loads a tab-separated list of image pairs from a text file into an array of three-field records,
 * and reports progress and errors through a MessageWindow. getSWStart sets the file name, then
 * runs setup, readHeader, readArray, optional printing and cleanup, and returns false at the first
 * step that fails. Each line is parsed into the scratch record x, whose fields are then copied
 * into slot i of y; getArray returns y.
 */
using System;
using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;
namespace Peldador.TransApplet70.Utility70
{
	internal class abmBioLayerBioMatchList
	{
		private System.IO.StreamReader input;
		private abmFile abmf;

		private bool canPrint;

		private string sFileName;
		int N;
		/// <summary>
		/// Each line is expected to hold M fields separated by tabs.
		/// </summary>
		int M=3;
		char c='\r';

		abmBioLayerBioMatchRecord x;
		abmBioLayerBioMatchRecordArray y;
		MessageWindow msg;

		public abmBioLayerBioMatchList(RichTextBox dis)
		{
			msg=new MessageWindow(dis);
			sFileName="aout.txt";
			abmf=new abmFile(msg);
		}

		public bool setup()
		{

			try
			{
				System.IO.FileInfo file = new System.IO.FileInfo(sFileName);
				input= file.OpenText();
			}
			catch
			{
				appendText("Cannot open file: "+sFileName+"\n");
				return false;
			}

			return true;
		}

		public bool cleanup()
		{
			try
			{
				input.Close();
			}
			catch (System.IO.IOException)
			{
				appendText("File not closed properly\n");
				return false;
			}
			return true;
		}


		/// <summary>
		/// The first line must hold the record count as an integer, with surrounding spaces
		/// trimmed; a null, empty or non-numeric line makes this return false. The records are
		/// sized here, so this has to run before readRecord.
		/// </summary>
		public bool readHeader()
		{
			string s1="";
			string tmp="";

			try
			{
				s1=input.ReadLine();
				if (s1==null)
				{
					appendText("Empty file!\n");
					return false;
				}
				if (s1=="")
				{
					appendText("Empty file!\n");
					return false;
				}
				tmp=s1.Trim();
				N=Int32.Parse(tmp);
				x=new abmBioLayerBioMatchRecord(M);
				y=new abmBioLayerBioMatchRecordArray(N,M);
			}
			catch
			{
				appendText("Error during read from file\n");
				return false;
			}
			return true;
		}

		public bool readRecord()
		{
			string s1="";
			try
			{
				s1=input.ReadLine();
			}
			catch
			{
				appendText("Error during read from file\n");
				return false;
			}

			string s2;
			int i1,i2,j;
			string ss;

			if (M>0 && N>0)
			{
				try
				{
					i1=0;
					// Splits off the first M-1 fields at each tab. s1 is cut after every split, so
					// each substring starts at 0. For "7\tabc\tdef " this gives "7", "abc.jpg"
					// and, after the rest is trimmed, "def.jpg".
					for (j=0;j<M-1;j++)
					{
						// A line with no tab gives -1 here, and a missing line leaves s1 null;
						// both throw inside this try and end in the false return.
						i2=s1.IndexOf("\t");
						s2=s1.Substring(i1,i2-i1);
						s1=s1.Substring(i2+1);
						if (j>0)
							ss=s2+".jpg";
						else
							ss=s2;
						x.set(ss,j);
					}

					s2=s1;
					if (canPrint)
						appendText("s1 = "+s2+"\n");
					s2=checkString(s2);
					ss=s2+".jpg";
					x.set(ss,j);
				}
				catch
				{
					appendText("abmTemplateTest:  array index out of bound!\n");
					return false;
				}
			}
			return true;
		}

		private string checkString(string sTmp)
		{
			return sTmp.Trim();
		}

		private bool readArray()
		{
			bool go=true;
			for (int i=0;i<N && go!=false;i++)
			{
				go=readRecord();
				y.set(x,i);
			}
			return go;
		}

		private void printRecord()
		{
			for (int ii=0;ii<M;ii++)
				appendText("\t"+x.get(ii));
			appendText("\n");
		}

		private void printArray()
		{
			for (int i=0;i<N;i++)
			{
				x=y.get(i);
				appendText(""+i+">");
				printRecord();
			}
		}

		public bool getSWRead()
		{
			bool go=setup();
			if (canPrint)
				appendText("File opend.\n");
			if (!go)
				return go;

			go=readHeader();
			if (canPrint)
				appendText("\nN= "+N+"\n");
			if (!go)
				return go;

			go=readArray();
			if (!go)
				return go;
			if (canPrint)
				printArray();

			go=cleanup();
			if (!go)
				return go;
			if (canPrint)
				appendText("File closed.\n");

			return true;
		}

		public bool getSWCompare()
		{
			return getSWRead();
		}

		public bool getSWStart(string fn)
		{
			bool go=false;
			if (canPrint)
				appendText("abmMatchList \n");
			sFileName=fn;
			go=getSWCompare();
			appendText("\n");
			return go;
		}

		public abmBioLayerBioMatchRecordArray getArray()
		{
			return y;
		}

		internal void appendText(string s)
		{
			msg.appendText(s);
		}
	}
}
