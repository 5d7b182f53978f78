/*
 * Loads a tab-separated template file into an abmBioLayerBioTemplateArray and checks records
 * against per-field tolerances. The header gives the record count N and a column figure from which
 * M is derived; each record line then holds M integers, a directory and a file name. setup,
 * readHeader, readArray and cleanup run in that order, driven by read, read1 or getSWRead. The
 * compare helpers accept a pair of values only when both the absolute difference and the percent
 * difference stay within bound and bound_percent for that field, and compareRecord requires every
 * field to pass. Text is collected in the sb buffer and flushed to the message window by start and
 * getSWStart, while Compare1 writes through abmf to an output file.
 */
using System;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImageLibrary70;
using System.IO;
using System.Text;
namespace Peldador.TransApplet70.MatchingEngineTraining70
{
	// this class is testing:  abmBioLayerBioTemplates;	
	//                         abmBioLayerBioTemplateArray;
	/// <summary>
	/// Summary description for abmTemplateTest.
	/// </summary>
	class abmBioLayerBioTemplateTest
	{
		private MessageWindow msg;
        internal abmBioLayerBioFile abmbilFile;
        /// <summary>
        /// Open reader between setup and cleanup.
        /// </summary>
        private StreamReader input;
		private abmFile abmf;
		private bool canPrint = false;
		/// <summary>
		/// Default input path; start, start1 and getSWStart replace it before reading.
		/// </summary>
		private string sFileName;
		/// <summary>
		/// Output buffer for appendText; it is null after cleanRAM until start or getSWStart
		/// creates a new one.
		/// </summary>
		private StringBuilder sb;
		/// <summary>
		/// Carriage return, appended to lines by the older listing variants.
		/// </summary>
		private char c = (char)13;
		private int N, M ;
		/// <summary>
		/// Allocated in readHeader with length M; the compare helpers read their limits from these
		/// arrays.
		/// </summary>
		private int[] bound, bound_percent, bound_type;
		/// <summary>
		/// Single record object that readRecord fills again for each line.
		/// </summary>
		private abmBioLayerBioTemplate x;
		private abmBioLayerBioTemplateArray y;
		public abmBioLayerBioTemplateTest(MessageWindow msg1)
		{
			msg = msg1;
			sFileName = "aout.txt";
			abmf = new abmFile(msg);
            abmbilFile = new abmBioLayerBioFile(msg1);
		}
		/// <summary>
		/// Opens sFileName as text; on failure it reports the name and returns false.
		/// </summary>
		public bool setup()
		{
			try
			{
				FileInfo fl = new FileInfo(sFileName);
				input = fl.OpenText();
			}
			catch
			{
				appendText("Cannot Open File: " + sFileName + "\n");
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
			catch
			{
				appendText("File not closed properly\n");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Returns false on a missing or empty first line, or on any parse or allocation error, all
		/// of which are caught.
		/// </summary>
		public bool readHeader()
		{ 
			try
			{ 
				string sLine = input.ReadLine();
				if (sLine == null)
				{
					appendText("Empty file!\n");
					return false;
				}
				if (sLine == "")
				{
					appendText("Empty file!\n");
					return false;
				}
				string s = sLine.Trim();
				N = int.Parse(s);
				sLine = input.ReadLine();
				s = sLine.Trim();
				// The field count is 7 less than the number on the second line, so 57 gives M =
				// 50; a figure below 7 makes the array sizes negative, which throws and is caught.
				M = int.Parse(s) -7;
				bound = new int[M];
				bound_percent = new int[M];
				bound_type = new int[M];
				x = new abmBioLayerBioTemplate(M);
				y = new abmBioLayerBioTemplateArray(N,M);
			}
			catch
			{
				appendText("Error during read from file\n"); 
				return false;
			}
			return true;
		}
		private void printHeader()
		{
			appendText("h>");
			for (int i=0;i<M;i++)
			{
				appendText(" " + bound[i]);
			}
			appendText("\nh>");
			for (int i=0;i<M;i++)
			{
				appendText(" " + bound_percent[i]);
			}
			appendText("\nh>");
			for (int i=0;i<M;i++)
			{
				appendText(" " + bound_type[i]);
			}
			appendText("\n");
		}
		/// <summary>
		/// Reaching end of file gives a null line, which throws inside the try and returns false.
		/// </summary>
		public bool readRecord()
		{
			string sLine="";
			try
			{
				sLine = input.ReadLine();
			} 
			catch 
			{
				appendText("Error during read from file\n"); 
				return false;
			}
			string temp;
			int j, iLast, num;
			// With M or N at zero or below, nothing is parsed and the method still returns true.
			if (M >0 && N > 0)
			try 
			{
				j = 0;
				for (num=0;num < M;num++)
				{
					// j stays 0 because the line is cut after every tab. With M = 2,
					// "12\t34\tdir\tname.jpg\t" yields 12 and 34, then "dir" and "name.jpg".
					iLast = sLine.IndexOf("\t");
					temp = sLine.Substring(j,iLast-j);
					sLine = sLine.Substring(iLast+1);
					int n = int.Parse(temp);
					x.set(n,num);
				}
				// Directory and file name each need a following tab; a missing tab makes Substring
				// throw, which is caught.
				iLast = sLine.IndexOf("\t");
				x.setDir(sLine.Substring(j,iLast-j));
				sLine = sLine.Substring(iLast+1);
				iLast = sLine.IndexOf("\t");
				x.setFileName(sLine.Substring(j,iLast-j));
			}
			catch
			{ 
				appendText("abmTemplateTest: array index out of bound!\n"); 
				return false;
			}
			return true;
		}
		private void printRecord()
		{
			for (int i=0;i<M;i++)
			{
				appendText(" " + x.get(i));
			}
			appendText(" " + x.getDir());
			appendText(" " + x.getFileName());
			appendText("\n");
		}
		private void printFileRecord()
		{
			appendText(" " +  x.getDir());
			appendText(" " + x.getFileName());
			appendText("\n");
		}
		/// <summary>
		/// Stops at the first record that readRecord rejects.
		/// </summary>
		private bool readArray()
		{
			bool ok = true;
			for (int i=0;i<N && ok != false;i++)
			{
				ok = readRecord();
				y.set(x,i);
			}
			return ok;
		}
		private void printArray()
		{
			for (int i=0;i<N;i++)
			{
				x = y.get(i);
				appendText("" + i + ">");
				printRecord();
			}
		}
		private void printFileArray()
		{
			for (int i=0;i<N;i++)
			{
				x = y.get(i);
				appendText("" + i + ">");
				printFileRecord();
			}
		}
		/// <summary>
		/// Ignores every step's result and always prints N, M and the header arrays.
		/// </summary>
		public void read()
		{
			setup();
			readHeader();
			appendText("N= " + N + "\nM= " + M + "\n");
			printHeader();
			readArray();
			cleanup();
		}
		public void read1()
		{
			setup();
			readHeader();
			readArray();
			cleanup();
		}
		private bool compareInt(int i1, int i2, int k)
		{
			int bound_i = bound_type[k];
			if (bound_i == 0)
			{
				return compareInt0(i1,i2,k);
			}
			else if (bound_i == 1)
			{
				return compareInt_x(i1,i2,k);
			}
			else if (bound_i == 2)
			{
				return compareInt_y(i1,i2,k);
			}
			return compareInt0(i1,i2,k);
		}
		/// <summary>
		/// Example with bound 3 and bound_percent 30: 10 and 13 give n = 3, which is within 3, and
		/// 600 / 23 = 26, which is within 30, so it passes. A zero sum skips the percent test.
		/// </summary>
		private bool compareInt0(int i1, int i2, int k)
		{
			int n = Math.Abs(i1 - i2);
			int n1,m;
			bool ok1 = true;
			bool ok2 = true;
			if (n <= bound[k]) 
			{	
				ok1 = true;
			}
			else 
				ok1 = false;
			m = i1 + i2;
			if (m == 0)
				ok2 = true;
			else 
			{
				n1 = n*200/m;
				if (n1 <= bound_percent[k])
				{
					ok2 = true;
				}
				else 
					ok2 = false;
			}
			if (ok1)
				return ok2;
			else
				return false;
		}
		/// <summary>
		/// Uses the smaller of |i1 - i2| and |i1 + i2 - 72| for both tests; the rule below uses 93
		/// instead.
		/// </summary>
		private bool compareInt_x(int i1, int i2, int k)
		{
			int n = Math.Abs(i1 - i2);
			int n2 = Math.Abs(i1 - 72 + i2);
			int n3 = Math.Min(n,n2);
			int n1,m;
			bool ok1 = true;
			bool ok2 = true;
			if (n3 <= bound[k]) 
			{
				ok1 = true;
			}
			else
				ok1 = false;
			m = i1 + i2;
			if (m == 0)
				ok2 = true;
			else
			{
				n1 = n3*200/m;
				if (n1 <= bound_percent[k])
				{
					ok2 = true;
				}
				else 
					ok2 = false;
			}
			if (ok1)
				return ok2;
			else
				return false;
		}
		private bool compareInt_y(int i1, int i2, int k)
		{
			int n = Math.Abs(i1 - i2);
			int n2 = Math.Abs(i1 - 93 + i2);
			int n3 = Math.Min(n,n2);
			int n1,m;
			bool ok1 = true;
			bool ok2 = true;
			if (n3 <= bound[k]) 
			{
				ok1 = true;
			}
			else
				ok1 = false;
			m = i1 + i2;
			if (m == 0)
				ok2 = true;
			else
			{
				n1 = n3*200/m;
				if (n1 <= bound_percent[k])
				{
					ok2 = true;
				}
				else 
					ok2 = false;
			}
			if (ok1)
				return ok2;
			else
				return false;
		}
		/// <summary>
		/// Returns false at the first failed check. The absolute tests accept either partner, as in
		/// the training class, but the percent tests use the direct differences only.
		/// </summary>
		private bool compareInt(int i1, int i2, int j1, int j2, int k)
		{
			int n,n2,n3,n1,m;
			bool ok1 = true;
			bool ok2 = true;

			n = Math.Abs(i1 - i2);
			n2 = Math.Abs(i1 - j2);
			n3 = Math.Min(n,n2);
			if (n3 <= bound[k]) ok1 = true;
				else
			return false;
			n = Math.Abs(j1 - j2);
			n2 = Math.Abs(j1 - i2);
			n3 = Math.Min(n,n2);
			if (n3 <= bound[k+1]) ok1 = true;
			else
			return false;
			m = i1 + i2;
			n = Math.Abs(i1 - i2);
			if (m == 0)
			ok2 = true;
			else
			{
				n1 = n * 200 / m;
				if (n1 <= bound_percent[k])
				{
					ok2 = true;
				}
				else 
				return false;
			}
			m = j1 + j2;
			n = Math.Abs(j1 - j2);
			if (m == 0)
			ok2 = true;
			else
			{
				n1 = n*200/m;
				if (n1 <= bound_percent[k+1])
				{
					ok2 = true;
				}
				else 
				return false;
			}
			if (ok1)
					return ok2;
				else
					return false;
		}
		/// <summary>
		/// Both passes stop at the first failing field: the first covers ordinary fields and the
		/// second covers mode-3 pairs.
		/// </summary>
		private bool compareRecord(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2)
		{
			int i1,i2,type;
			bool ok = true;
			for (int i=0;i<M && ok != false;i++)
			{
				type = bound_type[i];
				if (type != 3)
				{
					i1 = c1.get(i);
					i2 = c2.get(i);
					ok = ok && compareInt(i1,i2,i);
				}
			}
			if (!ok)
				return false;
			int j1, j2;
			for (int i=0;i<M && ok != false;i++)
			{
				type = bound_type[i];
				if (type == 3) // 3 is special type for rotation map
				{
					i1 = c1.get(i); //i position
					i2 = c2.get(i);
					j1 = c1.get(i+1); // i+1 position;
					j2 = c2.get(i+1);
					ok = ok && compareInt(i1,i2,j1,j2,i);
					i++;
				}
			}
			return ok;
		}
		private void printCompareRecord(abmBioLayerBioTemplate c1, abmBioLayerBioTemplate c2)
		{
			bool ok = compareRecord(c1,c2);
			appendText("Compare records:" + ok + "\n");
		}
		/// <summary>
		/// Compares every ordered pair, including a record with itself, which always passes because
		/// every difference is zero; so a count of 1 means only the record itself matched.
		/// </summary>
		public void Compare_old()
		{
			read();
			int i,j,cnt;
			int sum=0;
			abmBioLayerBioTemplate c2;
			bool error = false;
			for (i=0;i<N;i++)
			{
				x = y.get(i);
				cnt = 0;
				appendText("" + i + ": " + x.getFileName() + "\n\t");
				for (j=0;j<N;j++)
				{
					c2 = y.get(j);
					if (compareRecord(x,c2))
					{
						cnt ++;
						appendText(""  + c2.getFileName() + " ");
					}
				}
				sum += cnt;
				appendText("==>" + cnt +"\n");
				if (cnt == 1)
				{
					appendText("Error:\n");
					x = y.get(i);
					error = true;
				}
			}
			appendText("sum= " + sum + "\n");
			if (error)
				appendText("Error!\n");
		}
		/// <summary>
		/// Compares each record only with later ones, so each unordered pair is tested once and
		/// self-matches are excluded. The "Error:" line marks records with exactly one later match.
		/// </summary>
		public void Compare()
		{
			read();
			int i,j,cnt;
			int sum=0;
			abmBioLayerBioTemplate c2;
			bool error = false;
			for (i=0;i<N;i++)
			{
				x = y.get(i);
				cnt = 0;
				appendText("" + i + ": " + x.getFileName() + "\n\t");
				for (j=i+1;j<N;j++)
				{
					c2 = y.get(j);
					if (compareRecord(x,c2))
					{
						cnt ++;
						appendText(""  + c2.getFileName() + " ");
					}
				}
				sum += cnt;
				appendText("==>" + cnt +"\n");
				if (cnt == 1)
				{
					appendText("Error:\n");
					x = y.get(i);
					error = true;
				}
			}
			appendText("sum= " + sum + "\n");
			if (error)
				appendText("Error!\n");
		}
		/// <summary>
		/// Like Compare, but against earlier records only.
		/// </summary>
		public void Compare_old1()
		{
			read();
			int i,j,cnt;
			int sum=0;
			abmBioLayerBioTemplate c2;
			bool error = false;
			for (i=0;i<N;i++)
			{
				x = y.get(i);
				cnt = 0;
				appendText("" + i + ": " + x.getFileName() + "\n\t");
				for (j=0;j<i;j++)
				{
					c2 = y.get(j);
					if (compareRecord(x,c2))
					{
						cnt ++;
						appendText(""  + c2.getFileName() + " ");
					}
				}
				sum += cnt;
				appendText("==>" + cnt +"\n");
				if (cnt == 1)
				{
					appendText("Error:\n");
					x = y.get(i);
					error = true;
				}
			}
			appendText("sum= " + sum + "\n");
			if (error)
				appendText("Error!\n");
		}
		public void Compare_test()
		{
			read();
			printFileArray();
		}
		/// <summary>
		/// Compare fills sb, setText replaces the window contents with it, and cleanRAM then drops
		/// the loaded data.
		/// </summary>
		public void start(string fn)
		{
			sb = new StringBuilder();
			sFileName = fn;
			Compare();
			setText(sb.ToString());
			cleanRAM();
		}
		public void Compare1_old()
		{
			read1();
			int i,j,cnt;
			int sum=0;
			abmBioLayerBioTemplate c2;
			for (i=0;i<N;i++)
			{
				x = y.get(i);
				cnt = 0;
				appendText(x.getDir() + x.getFileName() + c + "\n");
				for (j=0;j<N;j++)
				{
					c2 = y.get(j);
					if (compareRecord(x,c2))
					{
						cnt ++;
                        appendText(c2.getDir()+ c2.getFileName() + c + "\n");
					}
				}
				sum += cnt;
				appendText("" + c + "\n");
			}
            appendText("Total Number of Matches = " + sum + c + "\n");
		}
		/// <summary>
		/// Writes each record's directory and file name to the output file, followed by every later
		/// record it matches, a blank line, and finally the total.
		/// </summary>
		public void Compare1()
		{
			read1();
			int i,j,cnt;
			int sum=0;
			for (i=0;i<N;i++)
			{
				x = y.get(i);
				cnt = 0;
                         appendText1(x.getDir() + x.getFileName());
				for (j=i+1;j<N;j++)
                         {
                              abmBioLayerBioTemplate c2 = y.get(j);
                              if (compareRecord(x,c2))
                              {
                                   cnt ++;
                                   appendText1(c2.getDir()+ c2.getFileName());
                              }
                         }
				sum += cnt;
				appendText1("");
			}
            appendText1("Total Number of Matches = " + sum);
		}
		public void Compare1_old1()
		{
			read1();
			int i,j,cnt;
			int sum=0;
			abmBioLayerBioTemplate c2;
			for (i=0;i<N;i++)
			{
				x = y.get(i);
				cnt = 0;
				appendText(x.getDir() + x.getFileName() + c + "\n");
				for (j=0;j<i;j++)
				{
					c2 = y.get(j);
					if (compareRecord(x,c2))
					{
						cnt ++;
						appendText(c2.getDir()+ c2.getFileName() + c + "\n");
					}
				}
				sum += cnt;
				appendText("" + c + "\n");
			}
			appendText("Total Number of Matches = " + sum + c + "\n");
		}
		public void Compare1_test()
		{
			read1();
			int i,j,cnt;
			int sum=0;
			abmBioLayerBioTemplate c2;
			for (i=0;i<N;i++)
			{
				x = y.get(i);
				cnt = 0;
				appendText(x.getDir() + x.getFileName() + "\n");
				for (j=0;j<N;j++)
				{
					c2 = y.get(j);
					if (compareRecord(x,c2))
					{
						cnt ++;
						appendText(c2.getDir()+ c2.getFileName() + "\n");
					}
				}
				sum += cnt;
				appendText("\n");
			}
		}
		/// <summary>
		/// abmf must be opened before Compare1, because appendText1 writes through it.
		/// </summary>
		public void start1(string fna,string fnb)
		{
			sb = new StringBuilder();
			sFileName = fna;
			abmf.open(fnb);
			Compare1();
			appendText(fnb + " generated!\n");
			abmf.outputClose();
			cleanRAM();
		}
		/// <summary>
		/// Needs y to be loaded, since it calls y.clearRAM. abmf is created only in the
		/// constructor, so once this has run, start1 cannot be used again on the same instance.
		/// </summary>
		private void cleanRAM()
		{
			bound = null;
			bound_percent = null;
			bound_type = null;
			x = null;
			input = null;
			abmf = null;
			sFileName = null;
			y.clearRAM();
			y = null;
			sb = null;
			sb = new StringBuilder();
			sb = null;
		}

		/// <summary>
		/// Prints only the first M - 2 integer fields, then directory and file name.
		/// </summary>
		private void getSWPrintRecord()
		{
			for (int i=0;i<M - 2;i++)
				{
					appendText(" " + x.get(i));
				}
			appendText(" " + x.getDir());
			appendText(" " + x.getFileName());
			appendText("\n");
		}
		private void getSWPrintArray()
		{
			for (int i=0;i<N;i++)
			{
				x = y.get(i);
				appendText("" + i + ">");
				getSWPrintRecord();
			}
		}
		/// <summary>
		/// Returns false at the first failing step. It does not call cleanRAM, so getArray and
		/// getBoundType still return the loaded data afterwards.
		/// </summary>
		public bool getSWRead()
		{
			bool ok;
			ok = setup();
			if (!ok) return ok;
			ok = readHeader();
			if (!ok) return ok;
			appendText("N= " + N + "\nM= " + M + "\n");
			if (canPrint)
				printHeader();
			ok = readArray();
			if (!ok) return ok;
			if (canPrint)
				getSWPrintArray();
			ok = cleanup();
			if (!ok) return ok;
			return true;
		}
		public bool getSWCompare()
		{
			return getSWRead();
		}
		/// <summary>
		/// Clears the window and buffers the load messages, then appends them to the window once
		/// reading ends, whether it succeeded or failed.
		/// </summary>
		public bool getSWStart(string fn)
		{
			setText("");
			sb = new StringBuilder();
			sFileName = fn;
			bool ok = getSWCompare();
			msg.appendText(sb.ToString());
			return ok;
		}
		public abmBioLayerBioTemplateArray getArray()
		{
			return y;
		}
		internal int[] getBoundType()
		{
			return bound_type;
		}
		private void setText(string s)
		{
			msg.setText(s);
		}
		private void appendText(string s)
		{
			sb.Append(s);
		}
		/// <summary>
		/// Requires abmf to be open, as start1 arranges.
		/// </summary>
		private void appendText1(string s)
		{
			abmf.print(s);
		}
	}
}
