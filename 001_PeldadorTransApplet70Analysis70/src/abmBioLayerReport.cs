/*
 * Compares a text file of blank-line-separated blocks against a reference list of name pairs, then
 * reports the pairs it found and the pairs it did not. Control runs from run(0) into run0. getData
 * loads the file, then counts lines, splits them, counts blocks, sizes the blocks and fills them.
 * getMatchList loads the reference array, match() looks up candidates for each block and collects
 * the hits, and printResults writes both lists before cleanRAM releases the working data. The
 * steps share state through fields (sbFile, lines, N, blockCount, blocks, y1, N1, matchedList,
 * matchListIndex), and each step nulls what the next no longer needs, so the order cannot change.
 * The same file also holds fixed-size record and template arrays, and a reader for a tab-separated
 * template file with integer tolerance tests.
 */
using System;
using Peldador.TransApplet70.Helper70;
using System.Text;
using System.IO;

namespace Peldador.TransApplet70.Analysis70
{
	/// <summary>
	/// BioReport.
	/// </summary>
	/// 
	internal class abmBioLayerReport
	{
		private bool paging = true;
		private bool canPrintDistribution = true;
		private Analysis analysis;
		/// <summary>
		/// Gates the debug dumps of file text, lines, block sizes, candidate lists and the match
		/// array; it starts false and nothing in this class assigns it.
		/// </summary>
		private bool canPrint = false;
		/// <summary>
		/// Counts every line-to-candidate hit made by blockmatch, including hits past the
		/// matchedList cap, so it can exceed matchListIndex.
		/// </summary>
		private int totalFileSum; // matches
		private bool canSearch;
		private string inputFile; // inputFile =scan.txt;
		private string trainFile; // trainFile = dblib.txt
		private string [] searchList;
		private string [,] matchedList;
		private string [,] missedList;
		private int matchListIndex;
		/// <summary>
		/// Row count of matchedList; hits beyond it still raise totalFileSum but are not stored or
		/// reported.
		/// </summary>
		private int matchListMaxLength = 10000;
		private int matchedListMaxLength = 10000;
		private string sbFile; 			/* contents from file sFile */
		private int NLines; 			/* number of lines in sFile */
		private string [] lines; 		/* contents of each line */
		private int N; 				/* number of blocks in txt file */
		private int N1; 				/* number of blocks in good match file */
		private int [] blockCount; 		/* length of each block */
		private string [][] blocks; 		/* array of blocks */
		/// <summary>
		/// Built once per instance from analysis.msg; cleanRAM sets it to null at the end of a run.
		/// </summary>
		public abmBioLayerBioMatchList abmml;
		private abmBioLayerBioMatchRecord x1;
		private abmBioLayerBioMatchRecordArray y1;
		public abmBioLayerReport(Analysis a1)
		{
			analysis = a1;
			abmml = new abmBioLayerBioMatchList(analysis.msg);
		}
		/// <summary>
		/// Only stores and echoes the name; run0 works from its own sFile argument, not from
		/// inputFile.
		/// </summary>
		public void setInputFile(string s)
		{
			inputFile = s;
			canSearch = true; // ready for searching
			appendText(s+"\n");
		} 
		/// <summary>
		/// fileType is not used; the call goes straight to Com_recLoadFile.
		/// </summary>
		public bool Com_recLoad(string sFileName, int fileType)
		{
			return Com_recLoadFile(sFileName);
		}
		/// <summary>
		/// Reads the whole file into sbFile in one string; returns false when the file is missing
		/// or the read throws, and leaves sbFile unchanged in both cases.
		/// </summary>
		public bool Com_recLoadFile(string sFileName)
		{
			if (! File.Exists(sFileName))
			{
				appendText("Cannot find file: "+sFileName+"\n");
				return false;
			}
			FileInfo file = new FileInfo(sFileName);
			StreamReader sr = file.OpenText();
			String sb1;
			try
			{
				sb1 = sr.ReadToEnd();
				sr.Close();
				file=null;
			}
			catch
			{
				appendText("Cannot read from file: "+sFileName+"\n");
				return false;
			}
			sbFile = sb1;
			return true;
		}
		private void printFile()
		{
			appendText(sbFile+"\n");
		}
		/// <summary>
		/// Counts '\n' characters and adds one for a final line with no newline, e.g. "a\nb" gives
		/// 1+1 = 2 and "a\nb\n" gives 2; empty text gives 0.
		/// </summary>
		private int countLine()
		{
			int i = 0;;
			int Length = sbFile.Length;
			for (int j = 0; j < Length; j++)
			{
				if (sbFile[j] == '\n') { i++; }
			}
			if (Length > 0 && sbFile[Length-1] != '\n') { i++; }
			if (canPrint)
			{
				appendText("Character = "+Length+"\n");
				appendText("Lines = "+i+"\n");
			}
			return i;
		}
		/// <summary>
		/// Splits sbFile into NumOfLine strings through a reusable char buffer, ending each line at
		/// '\n' and dropping one trailing '\r', so both "\r\n" and "\n" endings give the same text.
		/// </summary>
		private bool assignLine(int NumOfLine)
		{
			int i, j,k;
			char [] tempChar;
			String tempString;
			// A line longer than this overruns tempChar; the exception is caught and the method
			// returns false.
			int MaxLength = 10000; // maximum length of each line

			i = 0; j = 0; k = 0;
			try
			{
				lines = null;
				lines = new string [NumOfLine];
				tempChar = new char[MaxLength];
				i = 0; j = 0; k = 0;
				for( ; j < sbFile.Length && k < NumOfLine ; j++)
				{
					if ( sbFile[j] != '\n')
					{
						tempChar[i++] = sbFile[j];
					}
					else
					{
						lines[k] = new String(tempChar,0,(i > 0 && tempChar[i-1] == '\r') ? i-1 : i);
						k++;
						i = 0;
					}
				} // end of for statement
				// Stores the last line when the text does not end in '\n'; countLine counted that
				// line, so k is still below NumOfLine.
				if (k < NumOfLine && i > 0)
				{
					lines[k] = new String(tempChar,0,(tempChar[i-1] == '\r') ? i-1 : i);
				}
				// RAM cleaning
				tempChar = null;
				// The raw text is released here, so countLine and assignLine cannot run again
				// until Com_recLoadFile reloads sbFile.
				sbFile = null;
			}
			catch
			{
				appendText("abmFileExe.assignLine: Array Index Out Of Bounds\n j = "+k+" i = "+i+"\n");
				return false; // with error
			}
			return true; // ok
		}
		private void printLine()
		{
			for (int j=0;j< lines.Length;j++)
			{
				appendText(lines[j]+"  "+isBlank(lines[j])+"\n");
			}
		}
		/// <summary>
		/// Null or whitespace-only counts as blank; Trim removes spaces, tabs and any leftover
		/// '\r'.
		/// </summary>
		private bool isBlank(string s)
		{
			if (s == null) { return true;}
			s = s.Trim();
			if (s.CompareTo("") == 0) return true;
			if (s.Length == 0) return true;
			return false;
		}
		/// <summary>
		/// Counts blocks as runs of non-blank lines, adding one at each blank-to-text step; the
		/// state starts at 0 (as if after a blank), so lines "a","b","","","c" give 2 blocks.
		/// </summary>
		private int readN()
		{
			int state = 0, nblock = 0;

			try
			{
				for (int i=0;i< lines.Length;i++)
				{
					switch(state)
					{
						case 0:
						if (isBlank(lines[i]))
						{
							state = 0;
						}
						else
						{
							nblock++;
							state = 1;
						}
							break;

						case 1:
						if (isBlank(lines[i]))
						{
							state = 0;
						}
						else
						{
							state = 1;
						}
							break;
					} // switch
				} //for statement

				appendText("Blocks = "+nblock+"\n");
			}
				// for statement
			catch
			{
				appendText("abmFileExe, Read N: Array Index Out Of Bounds\n");
				return 0; // with error
			}
			return nblock;
		}

		/// <summary>
		/// Records how many non-blank lines each block has, in the same order readN counted them;
		/// it relies on N already being set, because blockCount is sized from it.
		/// </summary>
		private bool getBlockCount()
		{
			int i, j, state, k;

			
			try
			{
				blockCount = new int[N];
				i = 0;
				// Starting in the blank state means leading blank lines never close an empty
				// block.
				state = 1; // 1->is blank by before
				j = 0;
				k = 0;
				for (int m=0;m< lines.Length;m++)
				{
					if (isBlank(lines[m]))
					{
						if (state == 0)
						{
							state = 1; // change from 0 -> 1
							blockCount[i] = j;
							
							if (canPrint)
							appendText(""+i+". " + blockCount[i]+"\n");
							
							i++;
							j = 0;
						}
					}
					else
					{
						j++;
						state = 0;
					}
				} // for statement

				// A block that runs to the end of the file has no blank line after it, so its
				// count is stored here.
				if (lines.Length > 0)
				{
					if (state == 0)
					{
						blockCount[i] = j;
						if (canPrint)
						appendText(""+i+". " + blockCount[i]+"\n");
					}
				}
			}
				// try statement
			catch
			{
				appendText("abmFileExe, count blocks: Array Index Out Of Bounds");
				return false; // with error
			}
			return true;

		}
		/// <summary>
		/// Allocates each block's array at its exact blockCount size, then copies the non-blank
		/// lines in. N is 0 when nothing was found, and an only block of length 0 means there is no
		/// data, so both return false.
		/// </summary>
		private bool getBlock()
		{
			int i, j, k, state, l;

			if (N == 0) { return false; }
			if (N == 1 && blockCount[0] == 0) { return false; }

			try
			{
				blocks = new string [N][];
				for (i = 0; i < N; i++)
				{
					blocks[i] = new string[blockCount[i]];
				}

				j = 0; state = 1; l = 0;
				for (i = 0, k = 0;i < lines.Length;i++)
				{
					if (!isBlank(lines[i]))
					{
						blocks[k][l] = lines[i];
						l++;
						j++;
						state = 0;
					}
					else
					{
						if (state == 0)
						{
							state = 1;
							blockCount[k] = j; // to reset
							l = 0;
							
							if (canPrint)
							appendText(""+k+". " + blockCount[k]+"\n");
							
							k++;
							j = 0;
						}
					}
					// Each line is nulled once copied, so blocks becomes the only copy of the
					// text.
					lines[i] = null;
				} // for statement
				if (canPrint)
					appendText("N = "+N+"\n");
			}
				// try statement
			catch
			{
				appendText("abmFileExe, read blocks: Array Index Out Of Bounds");
				return false; // with error
			}
			return true;

		}
		/// <summary>
		/// Only runCode 0 does anything; any other value returns without output.
		/// </summary>
		public void run(int runCode, string sFile, string sFileGood, int fileType)
		{
			if (runCode == 0)
			{
				run0(runCode, sFile, sFileGood,fileType);
			}
		}
		private void print()
		{
			int j = 0;
			StringBuilder sb;
			sb = new StringBuilder();

			try
			{
				sb.Append("Number of blocks = "+N+"\n");
				for (int i = 0; i < N; i++)
				{
					sb.Append("Block "+i+". Length = "+blockCount[i]+"\n");
					for (int k = 0; k < blockCount[i]; k++)
					{
						if (canPrint)
						sb.Append( blocks[i][k]+"\n");
					}
					if (canPrint)
					sb.Append("\n");
					j= j + blockCount[i];
				}
				sb.Append("Number of lines = "+j+"\n");
				appendText(sb.ToString());			}
				// try statement
			catch
			{
				appendText("abmFileExe, print: Array Index Out Of Bounds\n");
			}

		}
		/// <summary>
		/// Fixed pipeline: load, count lines, split, count blocks into N, count block sizes, then
		/// fill blocks. Each step reads fields set by the one before, and any failure returns false
		/// before later steps touch unset arrays.
		/// </summary>
		private bool getData(string sFile, int fileType)
		{
			bool b1 = true;

			b1 = Com_recLoad(sFile,fileType);
			
			if (b1 == false)
			{
				appendText("Cannot open file: "+sFile+"\n");
				return false;
			}
			if (canPrint)
			{
				printFile();
			}

			int NLines = countLine();
			if (NLines == 0) 
			{
				appendText("Number of lines is 0!\n");
				return false;
			} // 0 lines in this text file

			b1 = assignLine(NLines);
			if (b1 == false) { return false; };// had error in searching on lines..

			if (canPrint)
			{
				printLine();
			}

			// N must be assigned before getBlockCount and getBlock, which size their arrays from
			// it.
			N = readN(); // = blocks -- complete
			if (N == 0) { return false; } // don't have anything to do
			
			b1 = getBlockCount();
			if (b1 == false) { return false; }

			b1 = getBlock();
			if (b1 == false) { return false; }

			if (canPrint) { print(); }
			return b1;
		}
		private string [] getBlock(int i)
		{
			return(blocks[i]);
		}
		private void printBlock(string [] sList, int position)
		{
			appendText("Block "+position+":\n");
			for (int i = 0; i < sList.Length; i++)
			{
				appendText(sList[i]+"\n");
			}
		}
		/// <summary>
		/// Asks abmml to load sFileGood, then caches its record array in y1 and the record count in
		/// N1, which match() and printResults loop over.
		/// </summary>
		private bool getMatchList(string sFileGood)
		{
			bool x = abmml.getSWStart(sFileGood);
			if (! x ) { return x; }
			y1 = abmml.getArray();
			N1 = y1.getN();
			if (canPrint)
			printMatchArray();
			return true;
		}
		private void printMatchRecord (int M)
		{
			for (int i = 0; i < M; i++)
			{
				appendText("\t"+x1.get(i));
			}
			appendText("\n");
		
		}
		private void printMatchArray ()
		{
			int M;
			for (int i = 0; i < N1; i++)
			{
				x1 = y1.get(i);
				M = x1.getM();
				appendText(""+i+">");
				printMatchRecord(M);
			}
		}
 		/// <summary>
 		/// Case-insensitive equality by upper-casing both strings; neither argument may be null.
 		/// </summary>
 		private bool match(string currentName, string nextName)
		{
			String s1 = currentName.ToUpper();
			String s2 = nextName.ToUpper();
			if (canPrint)
			appendText("****"+s1+"\t"+s2+"\t"+s1.Equals(s2)+"\n");
			return (s1.Equals(s2));
		}
		/// <summary>
		/// Gathers field 2 of every reference record whose field 1 equals currentName. It fills an
		/// N1-sized scratch array, then copies the first k hits into an exact-size array, so no
		/// match gives an empty array, not null.
		/// </summary>
		private string [] getCandidateList(string currentName)
		{
			int j, k;
			string sx;
			string [] candidateList = new string[N1];
			for (j=0, k=0; j<N1;j++)
			{
				x1 = y1.get(j);
				sx = x1.get(1);
				if (match(currentName,sx))
				{
					candidateList[k++] = x1.get(2);
				}
			}
			string [] candidateList1 = new string[k];
			for (j = 0; j<k;j++)
			{
				candidateList1[j] = candidateList[j];
			}
			return candidateList1;
		}
		private void PrintMatchList(string [] sList, string sKey)
		{
			appendText("Match List "+sKey+":\n");
			for (int i = 0; i < sList.Length;i++)
			{
				appendText(sList[i]+"\n");
			}
		}
		private void blockmatch (string [] x, string [] currentList)
		{
			int j;
			string sFirstName, sCurrentName, sSubName;
			for (j = 1; j < x.Length; j++)
			{
				for ( int k = 0; k < currentList.Length; k++)
				{
					sFirstName = x[j];
					sCurrentName = getFileName(sFirstName);
					sSubName = currentList[k];
					if (match(sCurrentName, sSubName))
					{
						totalFileSum++;
						if (matchListIndex < matchListMaxLength)
						{
							// The stored row pairs the key's file name with the candidate string,
							// the same pair inMatchList later checks against the reference
							// records.
							matchedList[matchListIndex,0] = getFileName(x[0]);
							matchedList[matchListIndex,1] = sSubName;
							matchListIndex++;
						}
					}
				}
			}
		
		}
		/// <summary>
		/// After the data and the reference list load, it matches, prints the total, prints the
		/// lists and frees memory; a load failure returns false before matchedList is built.
		/// </summary>
		private bool run0(int runCode, string sFile, string sFileGood, int fileType)
		{
			appendText("Get "+ sFile +" ... \n");
			bool b1 = getData(sFile,fileType);
			if (! b1) { return false; }

			appendText("Get "+sFileGood +"... \n");
			b1 = getMatchList(sFileGood);
			if (!b1) { return false; }

			appendText("Check... \n");
			match();

 	
			appendText("Total matches = "+totalFileSum+"\n");
			
			
			printResults();
	


			cleanRAM();
			return true;
		}
		/// <summary>
		/// Writes stored hits numbered from 0, then every reference record whose (field 1, field 2)
		/// pair was never stored, numbered separately from 0.
		/// </summary>
		private void printResults()
		{
			int j = 0;
			int k = 0;
			System.Text.StringBuilder sb;
			sb = new StringBuilder();
			sb.Append(" ***** Matching List ***** \n");
			
			for (j=0;j< matchListIndex;j++)
			{
				sb.Append(""+j+"\t"+matchedList[j,0]+"\t"+matchedList[j,1]+"\n");
			}
			sb.Append(" ***** Missing List ***** \n");
			k = 0;
			for (j=0; j<N1; j++)
			{
				x1 = y1.get(j);

				string sList = x1.get(1);
				string sContent = x1.get(2);
				if (inMatchList(sList,sContent))
				{
				}
				else
				{
					sb.Append(""+k+"\t"+sList+"\t"+sContent+"\n");
					k++;
				}
			}
			appendText(sb.ToString());
		}
		/// <summary>
		/// Linear scan over the stored rows, so with R rows and N1 records the missing list costs
		/// about R×N1 case-insensitive compares.
		/// </summary>
		private bool inMatchList(string s1, string s2)
		{
			for (int i = 0; i < matchListIndex; i++)
			{
				if (match(matchedList[i,0], s1) && match(matchedList[i,1], s2))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Starts a fresh matchedList and index on every call, then for each block finds candidates
		/// by the key's file name and passes the block and candidates to blockmatch.
		/// </summary>
		private void match()
		{
			matchedList = new string[matchListMaxLength,2];
			matchListIndex = 0;
			string [] x;
			for (int i=0;i< N; i++)
			{
				x = getBlock(i);
				if (canPrint)
				{
					printBlock(x,i);
					appendText("\n");
				}
				string [] subList;
				string b1 = x[0];
				string b2 = getFileName(b1);
				subList = getCandidateList(b2);
				if (canPrint)
				{
					PrintMatchList(subList,b2);
					appendText("\n");
				}
				blockmatch(x,subList);
			}
		}
		/// <summary>
		/// Nulls the line and block data and the reference array. blocks is left as a 1×1 array
		/// holding "" rather than null, and abmml is dropped too, so the match list must be rebuilt
		/// before another run.
		/// </summary>
		public void cleanRAM()
		{
			inputFile = null;
			trainFile = null;
			searchList = null;
			sbFile = null;
			if (lines != null)
			{
				for (int i=0; i < lines.Length;i++)
				{
					lines[i] = null;
				}
			}
			lines = null;
			for (int j=0;j< blocks.Length;j++)
			{
				for(int i=0; i< blocks[j].Length;i++)
				{
					blocks[j][i] = null;
				}
			}
			blocks = new string [1][];
			blocks[0] = new string[1];
			blocks[0][0] = "";
			blockCount = null;
			x1 = null;
			y1 = null;
			abmml = null;
		}
		/// <summary>
		/// Keeps the text after the last Path.DirectorySeparatorChar; LastIndexOf gives -1 when
		/// there is none, so Substring(0) returns the whole string, e.g. "C:\img\a.bmp" becomes
		/// "a.bmp" on Windows.
		/// </summary>
		private string getFileName(string currentFullName)
		{
			int j = currentFullName.LastIndexOf(Path.DirectorySeparatorChar);
			return currentFullName.Substring(j+1);
		}
		private void appendText(string s)
		{
			analysis.appendText(s);
		}
		private void setText(string s)
		{
			analysis.setText(s);
		}
	} // abmBioLayerReport


	/// <summary>
	/// array.
	/// </summary>
	internal class abmBioLayerBioMatchRecordArray
	{
		/// <summary>
		/// Fixed-size array of N records, each built with m slots in the constructor.
		/// </summary>
		public abmBioLayerBioMatchRecord [] ta;
		private int N;
		public abmBioLayerBioMatchRecordArray (int n, int m)
		{
			N = n;
			ta = new abmBioLayerBioMatchRecord[N];
			for (int j=0; j<N;j++)
			 ta[j]=new abmBioLayerBioMatchRecord(m);
		}
		/// <summary>
		/// Out-of-range indexes give null instead of throwing.
		/// </summary>
		internal abmBioLayerBioMatchRecord get(int i)
		{
			if (i < 0 || i > N-1) { return null; }
			return ta[i];
		}
		internal int getN()
		{
			return N;
		}
		/// <summary>
		/// Hands x to the existing slot's own set method without replacing the slot reference, so
		/// the objects made in the constructor stay in place; an out-of-range i is ignored.
		/// </summary>
		internal void set (abmBioLayerBioMatchRecord x, int i)
		{
			if (i < 0 || i > N-1) { return; }
			ta[i].set(x);
		}
	
	}// abmBioLayerBioMatchRecArray
	/// <summary>
	/// abmBioLayerBioTemplateArray.
	/// </summary>
	internal class abmBioLayerBioTemplateArray
	{
		/// <summary>
		/// Same fixed-size, range-checked layout as the record array, holding templates of m
		/// values.
		/// </summary>
		public abmBioLayerBioTemplate [] ta;
		private int N;

		public abmBioLayerBioTemplateArray (int n, int m)
		{
			N = n;
			ta = new abmBioLayerBioTemplate[N];
			for (int j=0; j<N;j++)
			 ta[j]=new abmBioLayerBioTemplate(m);
		}
		public abmBioLayerBioTemplate get(int i)
		{
			if (i < 0 || i > N-1) { return null; }
			return ta[i];
		}
		internal int getN()
		{
			return N;
		}
		internal void set (abmBioLayerBioTemplate x, int i)
		{
			if (i < 0 || i > N-1) { return; }
			ta[i].set(x);
		}
		internal void clearRAM()
		{
			ta = null;
		}
	
	}// abmBioLayerBioTemplateArray

	/// <summary>
	/// abmBioLayerBioMatchLow.
	/// </summary>
	internal class abmBioLayerBioMatchLow
	{
		/// <summary>
		/// Shared state for the template reader: N is the record count and M the fields per record,
		/// both from the file header; bound, bound_percent and bound_type hold one tolerance entry
		/// per field index k.
		/// </summary>
		internal Analysis abmbilb;
		internal int numOfMatchesBio1;
		internal StreamReader input;
		internal abmFile abmf;
		protected bool canPrint;
		internal string sFileName;
		internal StringBuilder sb;
		internal int N;
		internal int M;
		internal int [] bound, bound_percent, bound_type;
		internal abmBioLayerBioTemplate x;
		internal abmBioLayerBioTemplateArray y;
		internal char c = '\r';
		protected bool useImageID;
		public abmBioLayerBioMatchLow(Analysis abmbilb1)
		{
			abmbilb = abmbilb1;
			// Default input name, used until getSWStart sets sFileName.
			sFileName = "aout.txt";
			abmf = new abmFile(abmbilb1.msg);
		}
		/// <summary>
		/// Zero inside the tolerance; beyond it, 1 plus the excess in tenths of the bound, using
		/// integer maths. With bound 5, i1=20 and i2=8, c=12 and (12-5)*10/5 = 14, giving 15.
		/// </summary>
		private int getSensitivityContribution(int i1, int i2, int k) 
		{ 
			int c = Math.Abs(i1-i2);
			if (c <= bound[k]) { return 0; }
			return (int)(1+(c - bound[k])*10/bound[k]);
		}
		/// <summary>
		/// bound_type[k] picks the test: 0 plain, 1 the 72 variant, 2 the 93 variant, and any other
		/// value falls back to plain.
		/// </summary>
		private bool compareInt (int i1, int i2, int k)
		{ 
			int type = bound_type[k];
			if (type == 0) { return compareInt0(i1, i2, k); }
			if (type == 1) { return compareInt_x(i1, i2, k); }
			if (type == 2) { return compareInt_y(i1, i2, k); }
			return compareInt0(i1, i2, k);
		}
		/// <summary>
		/// Passes only if the absolute gap is within bound[k] and the relative gap c*200/(i1+i2),
		/// which is the gap as a percent of the mean, is within bound_percent[k]. For 10 and 12
		/// that is 2*200/22 = 18 in integer maths; a zero sum skips the percent test.
		/// </summary>
		private bool compareInt0 (int i1, int i2, int k)
		{ 
			int c = Math.Abs(i1-i2);
			int b;
			int d;
			bool pass1 = true;
			bool pass2 = true;
			if (c <= bound[k])
			{
				pass1 = true;
			}
			else
			{
				pass1 = false;
			} // pass1
			d = i1+i2;
			if (d == 0)
			{
				pass2 = true;
			}
			else
			{
				b = c*200/d;
				if (b <= bound_percent[k])
				{
					pass2 = true;
				}
				else
				{
					pass2 = false;
				}
			} // pass 2
			if (pass1) return pass2;
			return false;
		} 
		/// <summary>
		/// Same two tests, but the gap is the smaller of |i1-i2| and |i1+i2-72|; for 70 and 3 that
		/// is min(67, 1) = 1.
		/// </summary>
		private bool compareInt_x(int i1, int i2, int k)
		{ 
			int c = Math.Abs(i1-i2);
			int c1 = Math.Abs(i1-72+i2);
			int c2 = Math.Min(c,c1);
			int b;
			int d;
			bool pass1 = true;
			bool pass2 = true;
			if (c2 <= bound[k])
			{
				pass1 = true;
			}
			else
			{
				pass1 = false;
			} // pass1
			d = i1+i2;
			if (d == 0)
			{
				pass2 = true;
			}
			else
			{
				b = c2*200/d;
				if (b <= bound_percent[k])
				{
					pass2 = true;
				}
				else
				{
					pass2 = false;
				}
			} // pass 2
			if (pass1) return pass2;
			return false;
		} 
		/// <summary>
		/// As compareInt_x with 93 in place of 72; for 90 and 2 the gap is min(88, 1) = 1.
		/// </summary>
		private bool compareInt_y(int i1, int i2, int k)
		{ 
			int c = Math.Abs(i1-i2);
			int c1 = Math.Abs(i1-93+i2);
			int c2 = Math.Min(c,c1);
			int b;
			int d;
			bool pass1 = true;
			bool pass2 = true;
			if (c2 <= bound[k])
			{
				pass1 = true;
			}
			else
			{
				pass1 = false;
			} // pass1
			d = i1+i2;
			if (d == 0)
			{
				pass2 = true;
			}
			else
			{
				b = c2*200/d;
				if (b <= bound_percent[k])
				{
					pass2 = true;
				}
				else
				{
					pass2 = false;
				}
			} // pass 2
			if (pass1) return pass2;
			return false;
		} 

		/// <summary>
		/// Compares the pair (i1,j1) with (i2,j2) using slots k and k+1. Each first-stage gap may
		/// match either element of the other pair, so a swapped pair still passes, but the percent
		/// checks use only the direct differences. The first failed test returns false, and bound
		/// needs at least k+2 entries.
		/// </summary>
		private bool compareInt(int i1, int i2, int j1, int j2, int k)
		{
			int c; 
			int c1;
			int c2;
			int b;
			int d;
			bool pass1 = true;
			bool pass2 = true;
			c = Math.Abs(i1-i2);
			c1 = Math.Abs(i1-j2);
			c2 = Math.Min(c,c1);
			if (c2 <= bound[k])
			{
				pass1 = true;
			}
			else
			{
				return false;
			} // pass1
			c = Math.Abs(j1-j2);
			c1 = Math.Abs(j1-i2);
			c2 = Math.Min(c,c1);
			if (c2 <= bound[k+1])
			{
				pass1 = true;
			}
			else
			{
				return false;
			} // pass1
			d = i1+i2;
			c = Math.Abs(i1-i2);
			if (d == 0)
			{
				pass2 = true;
			}
			else
			{
				b = c*200/d;
				if (b <= bound_percent[k])
				{
					pass2 = true;
				}
				else
				{
					return false;
				}
			} // pass 2
			d = j1+j2;
			c = Math.Abs(j1-j2);
			if (d == 0)
			{
				pass2 = true;
			}
			else
			{
				b = c*200/d;
				if (b <= bound_percent[k+1])
				{
					pass2 = true;
				}
				else
				{
					return false;
				}
			} // pass 2
			if (pass1) return pass2;
			return false;
		}
	}// abmBioLayerBioMatchLow

	/// <summary>
	/// abmBioLayerBioMatch.
	/// </summary>
	internal class abmBioLayerBioMatch : abmBioLayerBioMatchLow
	{

		public abmBioLayerBioMatch(Analysis abmbilb1) : base(abmbilb1)
		{
		}
		public void setUseImageID(bool x)
		{
			useImageID = x;
		}
		public bool getUseImageID()
		{
			return useImageID;
		}
		/// <summary>
		/// Opens sFileName into the shared input reader; every later read in this class pulls lines
		/// from it.
		/// </summary>
		public bool setup()
		{
			try
			{
				FileInfo inFile=new FileInfo(sFileName);
				input = inFile.OpenText();
			} 
			catch
			{
				appendText("Cannot Open File: "+sFileName+"\n");
				return false; // with error
			}
			return true;
		}
		/// <summary>
		/// Closes input; run it last, after the header and records are read.
		/// </summary>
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
		/// The first two lines give N (records) and M (fields per record) after trimming. It sizes
		/// the bound arrays, the working template x and the array y from them, but leaves the bound
		/// entries at zero. An empty first line or a parse error returns false.
		/// </summary>
		public bool readHeader()
		{
			try
			{
				String s = input.ReadLine();
				if (s == null) //extream case
				{
					appendText("Empty file!\n");
					return false;
				}
				if (s == "") // extream case
				{
					appendText("Empty file!\n");
					return false;
				}
				string s1 = s.Trim();
				N = int.Parse(s1);
				s = input.ReadLine();
				s1 = s.Trim();
				M = int.Parse(s1);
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
		/// <summary>
		/// Also reads three tab-separated lines into bound, bound_percent and bound_type, taking
		/// M-2 values from each.
		/// </summary>
		public bool readHeader_old()
		{
			string line = "";
			string sx;
			string bStr = "";
			string cStr = "";
			try
			{
				N = int.Parse(input.ReadLine());
				M = int.Parse(input.ReadLine());
				bound = new int[M];
				bound_percent = new int[M];
				bound_type = new int[M];
				line = input.ReadLine();
				bStr = input.ReadLine();
				cStr = input.ReadLine();
				x = new abmBioLayerBioTemplate (M);
				y = new abmBioLayerBioTemplateArray(N,M);
			} 
			catch
			{
				appendText("Error during read from file\n");
				return true;
			}

			if (M > 0 && N > 0)
			{
				int i1;
				int j1;
				try
				{
					i1 = 0;
					// Each value is cut at the next tab, so every one of the M-2 values must be
					// followed by a tab; a missing tab makes Substring throw, and the method
					// returns false.
					for (int j = 0; j < M-2; j++)
					{
						j1 = line.IndexOf("\t");
						sx = line.Substring(i1,j1-i1);
						line = line.Substring(j1+1);
						bound[j] = int.Parse(sx);
					}
					line = bStr;
					for (int j = 0; j < M-2; j++)
					{
						j1 = line.IndexOf("\t");
						sx = line.Substring(i1,j1-i1);
						line = line.Substring(j1+1);
						bound_percent[j] = int.Parse(sx);
					}
					line = cStr;
					for (int j = 0; j < M-2; j++)
					{
						j1 = line.IndexOf("\t");
						sx = line.Substring(i1,j1-i1);
						line = line.Substring(j1+1);
						bound_type[j] = int.Parse(sx);
					}
				
				}
				catch
				{
					appendText("abmTemplateTest: Array Index Out Of Bounds\n");					
					return false;
				} 
				
				
			} // end of if statement
			return true;
		}
		private void printHeader()
		{
			int j;
			appendText("h>");
			for (j = 0; j < M - 2; j++)
			{
				appendText(" "+bound[j]);
			}
			appendText("\nh>");
			for (j = 0; j < M - 2; j++)
			{
				appendText(" "+bound_percent[j]);
			}
			appendText("\nh>");
			for (j = 0; j < M - 2; j++)
			{
				appendText(" "+bound_type[j]);
			}
			appendText("\n");
		}
		/// <summary>
		/// Parses one line as M-2 tab-terminated integers, then a directory and a file name, plus
		/// an ID when useImageID is set. With M=4 and no ID, "12\t34\tC:\d\tf.bmp" gives 12, 34,
		/// "C:\d" and "f.bmp". At end of stream the line is null and the parse throws, so it
		/// returns false.
		/// </summary>
		public bool readRecord()
		{
			String line = "";
			try
			{
				line = input.ReadLine();
			} 
			catch
			{
				appendText("Error during read from file\n");
				return false;
			}
			string sx;
			int i1, j1, i, z1;
			if (M > 0 && N > 0)
			{
				try
				{
					i1 = 0;
					for (i = 0; i < M-2; i++)
					{
						j1 = line.IndexOf("\t");
						sx = line.Substring(i1,j1-i1);
						line = line.Substring(j1+1);
						z1 = int.Parse(sx);
						x.set(z1,i);
					} // for
					// Without an ID, everything after the directory's tab is the file name; with
					// one, the name must also end in a tab before the ID.
					if (! getUseImageID())
					{
						j1 = line.IndexOf("\t");
						x.setDir(line.Substring(i1,j1-i1));
						x.setFileName(line.Substring(j1+1));
					}
					else
					{
						j1 = line.IndexOf("\t");
						x.setDir(line.Substring(i1,j1-i1));
						line = line.Substring(j1+1);
						j1 = line.IndexOf("\t");
						x.setFileName(line.Substring(i1,j1-i1));
						x.setID(line.Substring(j1+1));
					}
				}
				catch
				{
					appendText("abmTemplateTest: Array Index Out Of Bounds!\n");
					return false;
				}
			} // end
			
			return true;
		}
		private void printRecord()
		{
			for (int j = 0; j < M-2; j++)
			{
				appendText(" "+x.get(j));
			}
			appendText(" "+x.getDir());
			appendText(" "+x.getFileName());
			appendText("\n");
		}
		private void printFileRecord()
		{
			appendText(" "+x.getDir());
			appendText(" "+x.getFileName());
			appendText("\n");
		}
		/// <summary>
		/// Reads records in order into y through the single working template x, stopping after the
		/// first failed read, and returns the last result.
		/// </summary>
		private bool readArray()
		{ 
			bool b = true;
			for (int j = 0; j < N && b != false; j++)
			{
				b=readRecord();
				y.set(x,j);
			}
			return b;
		}
		private void printArray()
		{ 
			for (int j = 0; j < N; j++)
			{
				x = y.get(j);
				appendText(""+j+">");
				printRecord();
			}
		}
		private void printFileArray()
		{ 
			for (int j = 0; j < N; j++)
			{
				x = y.get(j);
				appendText(""+j+">");
				printFileRecord();
			}
		}
		/// <summary>
		/// Same sequence as read1, but each step's result is ignored, so it carries on after a
		/// failed open or header.
		/// </summary>
		public void read()
		{
			setup();
			readHeader();
			appendText("N= "+N+"\nM= "+M+"\n");
			printHeader();
			readArray();
			cleanup();
		}
		/// <summary>
		/// Open, header, records, close in that order, returning false at the first failing step;
		/// the contents are printed only when canPrint is set.
		/// </summary>
		public bool read1()
		{
			bool b;
			b = setup();
			if (! b) { return false; }
			if (canPrint)
			{
				appendText("File opend.\n");
			}
			b = readHeader();
			if (! b) { return false; }
			if (canPrint)
			{
				appendText("Read header.\n");
			}
			b = readArray();
			if (! b) { return false; }
			if (canPrint)
			{
				appendText("Contents:\n");
				printArray();
			}
			b = cleanup();
			if (! b) { return false; }
			if (canPrint)
			{
				appendText("File closed.\n");
			}
			return true;
		}
		/// <summary>
		/// True only when both templates and bound_type all have the same length.
		/// </summary>
		private bool testTemplateVsLib(abmBioLayerBioTemplate trainTemplate, abmBioLayerBioTemplate libTemplate)
		{
			int b1 = trainTemplate.getM();
			int b2 = libTemplate.getM();
			int b3 = bound_type.Length;
			if (b1 != b2) { return false; } // no way to match
			if (b1 != b3) { return false; } 
			return true; // m (header of bound type) =  = template size
			
		}
		/// <summary>
		/// y must still be non-null here, because clearRAM is called on it before it is released.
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
			sb = new StringBuilder(); // to initialize
			sb = null;
		}
		private void getSWPrintRecord()
		{
			for (int j = 0; j < M-2; j++)
			{
				appendText(" "+x.get(j));
			}
			appendText(" "+x.getDir());
			appendText(" "+x.getFileName());
			appendText("\n");
		}
		private void getSWPrintArray()
		{ 
			for (int j = 0; j < N; j++)
			{
				x = y.get(j);
				appendText(""+j+">");
				getSWPrintRecord();
			}
		}
		/// <summary>
		/// Like read1, but N, M and the header bounds are always printed, and only the record dump
		/// depends on canPrint.
		/// </summary>
		public bool getSWRead()
		{
			bool b;
			b = setup();
			if (! b) { return b; }
			b = readHeader();
			if (! b) { return b; }
			appendText("N= "+N+"\nM= "+M+"\n");
			printHeader();
			b = readArray();
			if (! b) { return b; }
			if (canPrint)
			{
				getSWPrintArray();
			}
			b = cleanup();
			if (! b) { return b; }
			return true;
		}
		public bool getSWCompare()
		{
			return getSWRead();
		}
		/// <summary>
		/// Points the reader at fn and runs the full read. Afterwards it hands sb's text to
		/// setText; appendText output during the read goes straight to Analysis and is not
		/// collected in sb.
		/// </summary>
		public bool getSWStart(string fn)
		{
			sb = new StringBuilder();
			sFileName = fn;
			bool b = getSWCompare();
			setText(sb.ToString());

			return b;
			
		}
		public abmBioLayerBioTemplateArray getArray()
		{
			return y;
		}
		private int [] getBoundType()
		{
			return bound_type;
		}
		public int getNumOfMatchesBio1()
		{
			return numOfMatchesBio1;
		}
		public void setNumOfMatchesBio1(int i)
		{
			numOfMatchesBio1 = i;
		}
		private void appendText(string s)
		{
			abmbilb.appendText(s);
		}
		private void setText(string s)
		{
			abmbilb.setText(s);
		}
		/// <summary>
		/// Sends text to abmf instead of to the Analysis display.
		/// </summary>
		private void appendText1(string s)
		{
			abmf.print(s);
		}

	} // abmBioLayerBioMatch
}
