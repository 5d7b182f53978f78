/*
 * Checks a scored result file against a reference match list and reports which expected pairs were
 * found and which were missed. run with code 0 drives run0, which calls these steps in order:
 * getData reads the input into lines and then into blocks separated by blank lines; getMatchList
 * loads the reference records through abmml; match walks every block and fills matchedList through
 * blockmatch; printResults writes the matched and missing tables and two thresholds; cleanRAM then
 * drops the loaded data. Each step passes its data on through fields. assignLine and getBlock null
 * out their source text and lines as they consume them, so the steps only work in this order.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.IO;
namespace Peldador.TransApplet70.Utility70
{
	internal class abmBioLayerCheckMissed
	{
		/// <summary>
		/// Reference match list, built in the constructor; getMatchList loads it and cleanRAM sets
		/// it to null.
		/// </summary>
		public abmBioLayerBioMatchList abmml;
		/// <summary>
		/// Reused as a scratch record by printMatchArray, getCandidateList and printResults, and
		/// each loop overwrites it.
		/// </summary>
		abmBioLayerBioMatchRecord x1;
		abmBioLayerBioMatchRecordArray y1;

		private CheckMatch a;

		private bool paging=true;
		private bool canPrint;
		private bool canPrintDistribution=true;
		/// <summary>
		/// Row capacity of matchedList; matches beyond it still count in totalFileSum but are not
		/// stored.
		/// </summary>
		private int matchListMaxLength=10000;
		private int matchedListMaxLength=10000;

		/// <summary>
		/// Count of every match blockmatch finds across all blocks; no method of this class resets
		/// it, so it keeps adding up across calls to run.
		/// </summary>
		private int totalFileSum;

		private bool canSearch;
		private string inputFile;
		private string trainFile;
		private string[] searchList;

		/// <summary>
		/// Each row has five columns: input file name, matched reference name, score text, then the
		/// block's two unmatched-score bounds, written at the end of blockmatch.
		/// </summary>
		private string[,] matchedList;
		private string[,] missedList;
		private int matchListIndex;

		/// <summary>
		/// Whole text of the loaded file; assignLine sets it to null after splitting it.
		/// </summary>
		private string sbFile;

		private int NLines;
		private string[] lines;

		/// <summary>
		/// N is the block count from readN and N1 is the record count of the reference array.
		/// </summary>
		private int N;
		private int N1;
		/// <summary>
		/// blockCount[i] is the number of non-blank lines in block i, and blocks[i] holds those
		/// lines in file order.
		/// </summary>
		private int[] blockCount;
		private string[][] blocks;

		public abmBioLayerCheckMissed(CheckMatch a1)
		{
			a=a1;
			abmml=new abmBioLayerBioMatchList(a.msg.display3);
		}

		public void setInputFile(string s)
		{
			inputFile=s;
			canSearch=true;
			appendText(s+"\n");
		}

		/// <summary>
		/// fileType is accepted, but every type is loaded the same way.
		/// </summary>
		public bool Com_recLoad(string sFileName,int fileType)
		{
			return Com_recLoadFile(sFileName);
		}

		public bool Com_recLoadFile(string sFileName)
		{
			// A missing file is reported and gives false before any stream is opened; a read
			// failure also gives false and leaves sbFile unchanged.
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

		private void printFile()
		{
			appendText(sbFile+"\n");
		}

		/// <summary>
		/// Counts newline characters and adds one for a last line with no trailing newline, so
		/// "a\nb" and "a\nb\n" both give 2, and empty text gives 0.
		/// </summary>
		private int countLine()
		{
			int NumOfLine=0;
			int charCount=sbFile.Length;
			for (int ii=0;ii<charCount;ii++)
			{
				if (sbFile[ii]=='\n')
					NumOfLine++;
			}
			if (charCount>0 && sbFile[charCount-1]!='\n')
				NumOfLine++;
			if (canPrint)
			{
				appendText("Character = "+charCount+"\n");
				appendText("Lines = "+NumOfLine+"\n");
			}
			return NumOfLine;
		}

		/// <summary>
		/// Splits sbFile into exactly NumOfLine strings by collecting characters in a 10000-char
		/// buffer and cutting at each '\n'. A '\r' just before the cut is dropped, so CRLF text
		/// gives the same lines as LF text. A line longer than the buffer throws, which is caught
		/// and turned into false.
		/// </summary>
		private bool assignLine(int NumOfLine)
		{
			int i=0,j=0,k=0;
			char[] sChar;
			try
			{
				lines=null;
				lines=new string[NumOfLine];
				sChar=new char[10000];
				i=0;
				j=0;
				k=0;
				while (j<sbFile.Length && k<NumOfLine)
				{
					if (sbFile[j]=='\n')
					{
						lines[k]=new string(sChar,0,(i>0 && sChar[i-1]=='\r') ? i-1 : i);
						k++;
						i=0;
					}
					else
					{
						sChar[i]=sbFile[j];
						i++;
					}
					j++;
				}
				// Flushes a last line that had no trailing newline; when the text ends in '\n', k
				// already equals NumOfLine.
				if (k<NumOfLine)
					lines[k]=new string(sChar,0,(i>0 && sChar[i-1]=='\r') ? i-1 : i);
				sChar=null;
				// The raw text is no longer needed once it is split.
				sbFile=null;
			}
			catch
			{
				appendText("abmFileExe.assignLine: "+"Array Index Out Of Bounds\n"
					+" j = "+k+" i = "+i+"\n");
				return false;
			}

			return true;
		}

		private void printLine()
		{
			for (int ii=0;ii<lines.Length;ii++)
				appendText(lines[ii]+"  "+isBlank(lines[ii]).ToString()+"\n");
		}

		/// <summary>
		/// Null, empty and whitespace-only strings all count as blank, and blank lines separate
		/// blocks.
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

		/// <summary>
		/// Counts blocks with a two-state scan where state 0 means between blocks, and a non-blank
		/// line seen in state 0 starts a new block. For example, the lines "a","b","","","c" give
		/// 2, because consecutive blank lines never add a block.
		/// </summary>
		private int readN()
		{
			int noState=0;
			int numOfBlock=0;
			try
			{
				for (int i=0;i<lines.Length;i++)
				{
					switch (noState)
					{
						case 0:
							if (isBlank(lines[i]))
								noState=0;
							else
							{
								numOfBlock++;
								noState=1;
							}
							break;
						case 1:
							if (isBlank(lines[i]))
								noState=0;
							else
								noState=1;
							break;
					}
				}

				appendText("Blocks = "+numOfBlock+"\n");
			}
			catch
			{
				appendText("abmFileExe, Read N: Array Index Out Of Bounds\n");
				return 0;
			}
			return numOfBlock;
		}

		/// <summary>
		/// Records each block's line count when a blank line ends it, and the last block's count
		/// when the file ends without a blank line. It must run after readN, because blockCount is
		/// sized from N; the lines "a","b","","c" yield {2,1}.
		/// </summary>
		private bool getBlockCount()
		{
			try
			{
				blockCount=new int[N];
				int ii=0;
				int state=1;
				int countBlock=0;
				for (int i=0;i<lines.Length;i++)
				{
					if (!isBlank(lines[i]))
					{
						ii++;
						state=0;
					}
					else
					{
						if (state==0)
						{
							state=1;
							blockCount[countBlock]=ii;
							if (canPrint)
								appendText(""+countBlock+". "+blockCount[countBlock]+"\n");
							countBlock++;
							ii=0;
						}
					}
				}
				if (lines.Length>0)
				{
					if (state==0)
					{
						blockCount[countBlock]=ii;
						if (canPrint)
							appendText(""+countBlock+". "+blockCount[countBlock]+"\n");
					}
				}

			}
			catch
			{
				appendText("abmFileExe, count blocks: "+"Array Index Out Of Bounds");
				return false;
			}
			return true;
		}


		/// <summary>
		/// Copies non-blank lines into blocks[kk] using the sizes from getBlockCount, and nulls
		/// each entry of lines as it passes, so lines is spent afterwards. A single empty block
		/// gives false.
		/// </summary>
		private bool getBlock()
		{
			if (N==0)
				return false;
			if (N==1)
				if (blockCount[0]==0)
					return false;
			try
			{
				blocks=new string[N][];
				int ii;
				for (ii=0;ii<N;ii++)
					blocks[ii]=new string[blockCount[ii]];
				int countedLine=0;
				int state=1;
				int jj=0;
				ii=0;
				int kk=0;
				for (ii=0;ii<lines.Length;ii++)
				{
					if (!isBlank(lines[ii]))
					{
						blocks[kk][jj]=lines[ii];
						jj++;
						countedLine++;
						state=0;
					}
					else
					{
						if (state==0)
						{
							state=1;
							// Rewrites the same count that getBlockCount found; the last block's
							// count is kept as getBlockCount left it.
							blockCount[kk]=countedLine;
							jj=0;
							if (canPrint)
								appendText(""+kk+". "+blockCount[kk]+"\n");
							kk++;
							countedLine=0;
						}
					}
					lines[ii]=null;
				}
				if (canPrint)
					appendText("N = "+N+"\n");
			}
			catch
			{
				appendText("abmFileExe, read blocks: "+"Array Index Out Of Bounds");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only runCode 0 does anything; other codes return without output.
		/// </summary>
		public void run(int runCode,string sFile,string sFileGood,int fileType)
		{
			if (runCode==0)
				run0(runCode,sFile,sFileGood,fileType);
		}

		private void print()
		{
			int sum=0;
			StringBuilder sb=new StringBuilder();
			try
			{
				sb.Append("Number of blocks = "+N+"\n");
				for (int jj=0;jj<N;jj++)
				{
					sb.Append("Block "+jj+". Length = "+blockCount[jj]+"\n");
					for (int ii=0;ii<blockCount[jj];ii++)
					{
						if (canPrint)
							sb.Append(blocks[jj][ii]+"\n");
					}
					if (canPrint)
						sb.Append("\n");
					sum+=blockCount[jj];
				}

				sb.Append("Number of lines = "+sum+"\n");
				appendText(sb.ToString());
			}
			catch
			{
				appendText("abmFileExe, print: "+"Array Index Out Of Bounds\n");
			}
		}

		/// <summary>
		/// Each step feeds the next through fields, and any step that fails stops the load with
		/// false; an empty file stops at the line count.
		/// </summary>
		private bool getData(string sFile,int fileType)
		{
			bool go=true;
			go=Com_recLoad(sFile,fileType);
			if (!go)
			{
				appendText("Cannot open file: "+sFile+"\n");
				return false;
			}
			if (canPrint)
				printFile();
			int NumOfLine=countLine();
			if (NumOfLine==0)
			{
				appendText("Number of lines is 0!\n");
				return false;
			}
			go=assignLine(NumOfLine);
			if (!go)
				return false;
			if (canPrint)
				printLine();
			N=readN();
			if (N==0)
				return false;
			go=getBlockCount();
			if (!go)
				return false;
			go=getBlock();
			if (!go)
				return false;
			if (canPrint)
				print();
			return go;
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

		/// <summary>
		/// getSWStart loads the file at sFileGood; on success the records are taken as an array
		/// whose length is kept in N1.
		/// </summary>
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
		/// Compares the two names without regard to case by upper-casing both; with canPrint set it
		/// also echoes the comparison.
		/// </summary>
		private bool match(string currentName,string nextName)
		{
			string x=currentName.ToUpper();
			string y=nextName.ToUpper();
			if (canPrint)
				appendText( "****"+x+"\t"+y+"\t"+x.Equals(y)+"\n");
			return x.Equals(y);
		}

		/// <summary>
		/// Gathers field 2 of every reference record whose field 1 equals currentName, ignoring
		/// case and keeping record order. The N1-long scratch array is then cut down to the number
		/// of hits, which may be 0.
		/// </summary>
		private string[] getCandidateList(string currentName)
		{
			string[] tempList=new string[N1];
			int count;
			int ii;
			string str1;
			count=0;
			for (ii=0;ii<N1;ii++)
			{
				x1=y1.get(ii);
				str1=x1.get(1);
				if (match(currentName,str1))
				{
					tempList[count++]=x1.get(2);
				}
			}

			string[] r=new string[count];
			for (ii=0;ii<count;ii++)
				r[ii]=tempList[ii];

			return r;
		}

		private void PrintMatchList(string[] sList,string sKey)
		{
			appendText("Match List "+sKey+":\n");
			for (int ii=0;ii<sList.Length;ii++)
				appendText(sList[ii]+"\n");
		}

		/// <summary>
		/// Block layout: x[0] is the path of the input item, followed by alternating item-path and
		/// score lines. Each item whose file name is in currentList and differs from the block's
		/// own name becomes a matchedList row. Unmatched items other than the block's own name feed
		/// the bounds. minThreshold ends as the largest such score, not below 0, and maxThreshold
		/// as the smallest, not above 10000000. For unmatched scores 30 and 70, the rows get 70 and
		/// 30.
		/// </summary>
		private bool blockmatch(string[] x,string[] currentList)
		{
			string currentItem="";
			string sTmpCurrent="";
			string str1="";
			string thisFileName=getFileName(x[0]);
			int ii,j;
			string sTemp;

			long minThreshold=0;
			long maxThreshold=0;
			long currentThreshold=0;

			int[] recIndex=new int[100];
			int countRecord=0;

			minThreshold=0;
			maxThreshold=10000000;

			bool recordFound=false;

			for (ii=1;ii<x.Length;ii+=2)
			{
				recordFound=false;
				currentItem=x[ii];
				// A score line that does not parse as a whole number aborts the whole check with
				// false.
				sTemp=(x[ii+1]).Trim();
				try
				{
					currentThreshold=long.Parse(sTemp);
				}
				catch
				{
					appendText("expecting a score, not "+sTemp+"!\n");
					return false;
				}
				sTmpCurrent=getFileName(currentItem);
				for (j=0;j<currentList.Length;j++)
				{
					str1=currentList[j];
					if (match(sTmpCurrent,str1))
					{
						// Skips the block's own item matching itself.
						if (!thisFileName.Equals(sTmpCurrent))
						{
							totalFileSum++;
							if (matchListIndex<matchListMaxLength)
							{
								matchedList[matchListIndex,0]=getFileName(x[0]);
								matchedList[matchListIndex,1]=str1;
								matchedList[matchListIndex,2]=sTemp;
								recIndex[countRecord++]=matchListIndex;
								matchListIndex++;
							}
							recordFound=true;
						}
					}
				}
				if (!recordFound)
				{
					if (!thisFileName.Equals(sTmpCurrent))
					{
						if (minThreshold<currentThreshold)
							minThreshold=currentThreshold;
						if (maxThreshold>currentThreshold)
							maxThreshold=currentThreshold;
					}
				}
			}
			// The bounds are known only after all pairs are seen, so they are written back to this
			// block's rows at the end.
			for (ii=0;ii<countRecord;ii++)
			{
				matchedList[recIndex[ii],3]=""+minThreshold;
				matchedList[recIndex[ii],4]=""+maxThreshold;
			}

			return true;
		}

		private bool run0(int runCode,string sFile,string sFileGood,int fileType)
		{
			appendText("Get "+sFile+" ... \n" );
			bool go=getData(sFile,fileType);
			if (!go)
				return false;
			appendText("Get "+sFileGood+"... \n");
			go=getMatchList(sFileGood);
			if (!go)
				return false;
			appendText("Check... \n");
			go=match();
			if (!go)
				return false;
			appendText("Total matches = "+totalFileSum+"\n");
			printResults();
			cleanRAM();
			return true;
		}

		/// <summary>
		/// Possible Threshold is the smallest score among the stored matches, and Absolute
		/// Threshold is the largest value in column 3. With no stored rows, parsing row 0 throws,
		/// the message is shown and both thresholds print as 0.
		/// </summary>
		private void printResults()
		{
			int ii=0;
			int jj=0;
			long min=0;
			long max=0;
			long x=0;

			try
			{
				min=long.Parse(matchedList[0,2]);
				for (ii=1;ii<matchListIndex;ii++)
				{
					x=long.Parse(matchedList[ii,2]);
					if (min>x)
						min=x;
				}
				max=0;
				for (ii=0;ii<matchListIndex;ii++)
				{
					x=long.Parse(matchedList[ii,3]);
					if (max<x)
						max=x;
				}
			}
			catch
			{
				appendText("b1.txt error!\n");
			}

			
			StringBuilder sb=new StringBuilder();
			sb.Append(" ***** Matching List ***** \n");
			sb.Append("ID\tInput\t\tMatch\t\tScore\tMax\tMin\n");
			for (ii=0;ii<matchListIndex;ii++)
			{
				sb.Append(""+ii+"\t"+matchedList[ii,0]+"\t"+matchedList[ii,1]+"\t"+matchedList[ii,2]
				          +"\t"+matchedList[ii,3]+"\t"+matchedList[ii,4]+"\n");
			}

			sb.Append(" ***** Missing List ***** \n");
			jj=0;
			string str1;
			string str2;
			// A reference pair counts as missing when no stored row has its field 1 as input and
			// its field 2 as match, ignoring case.
			for (ii=0;ii<N1;ii++)
			{
				x1=y1.get(ii);
				str1=x1.get(1);
				str2=x1.get(2);
				if (!inMatchList(str1,str2))
				{
					sb.Append(""+jj+"\t"+str1+"\t"+str2+"\n");
					jj++;
				}
			}
			appendText(sb.ToString());
			appendText("Possible Threshold = "+min+"\n");
			appendText("Absolute Threshold = "+max+"\n");
		}

		private bool inMatchList(string s1,string s2)
		{
			for (int ii=0;ii<matchListIndex;ii++)
			{
				if (match(matchedList[ii,0],s1) && match(matchedList[ii,1],s2))
					return true;
			}
			return false;
		}

		private bool match()
		{
			string[] currentBlock;
			int ii;
			string[] currentList;
			string str1,fileNameString;
			int noOfCols=5;
			// Allocates the row table and resets the row index; totalFileSum is not reset here.
			matchedList=new string[matchListMaxLength,noOfCols];
			matchListIndex=0;
			bool go=true;

			for (ii=0;ii<N;ii++)
			{
				currentBlock=getBlock(ii);
				if (canPrint)
				{
					printBlock(currentBlock,ii);
					appendText("\n");
				}
				// The block's first line names the input item, and its file name selects the
				// candidates.
				str1=currentBlock[0];
				fileNameString=getFileName(str1);
				currentList=getCandidateList(fileNameString);
				if (canPrint)
				{
					PrintMatchList(currentList,fileNameString);
					appendText("\n");
				}
				go=blockmatch(currentBlock,currentList);
				if (!go)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Releases the loaded data; blocks is left as one block holding one empty line, and abmml
		/// becomes null.
		/// </summary>
		public void cleanRAM()
		{
			inputFile=null;
			trainFile=null;
			searchList=null;
			sbFile=null;
			int ii;
			if (lines!=null)
			{
				for (ii=0;ii<lines.Length;ii++)
					lines[ii]=null;
			}
			lines=null;
			for (ii=0;ii<blocks.Length;ii++)
			{
				for (int jj=0;jj<blocks[ii].Length;jj++)
					blocks[ii][jj]=null;
			}
			blocks=new string[1][];
			blocks[0]=new string[1];
			blocks[0][0]="";
			blockCount=null;
			x1=null;
			y1=null;
			abmml=null;
		}

		/// <summary>
		/// Returns the text after the last directory separator; with no separator, LastIndexOf
		/// gives -1 and the whole string is returned.
		/// </summary>
		private string getFileName(string currentFullName)
		{
			int m=currentFullName.LastIndexOf(Path.DirectorySeparatorChar);
			return currentFullName.Substring(m+1);
		}

		private void appendText(string s) 
		{ 
			a.appendText(s); 
		}

		private void setText(string s) 
		{ 
			a.setText(s); 
		}
	}
}
