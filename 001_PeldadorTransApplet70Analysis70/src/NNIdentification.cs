/*
 * Loads a text file, splits it into lines, groups runs of non-blank lines into blocks, and reports
 * for each examined block the best-scoring candidate name. run drives the sequence: getData loads
 * the file into sbFile, countLine and assignLine turn it into lines, readN sets N, getBlockCount
 * sizes blockCount and getBlock fills blocks. match then walks the blocks through blockmatch, and
 * cleanRAM drops the data. Each stage reads the field the previous stage built, and several clear
 * that field afterwards, so the order cannot be changed. All output goes to the owning Analysis
 * through appendText.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Peldador.TransApplet70.Analysis70
{
    class NNIdentification
    {
        /// <summary>
        /// Receives all text output, since appendText and setText forward to it without a null
        /// check, so it must be set to a live object.
        /// </summary>
        private Analysis analysis;
        public NNIdentification(Analysis a1) { analysis = a1; }
        // file
        bool paging = true;
        /// <summary>
        /// Defaults to false and nothing in this class sets it, so the diagnostic output it guards
        /// stays off.
        /// </summary>
        private bool canPrint;
        bool canPrintDistribution = true;

        // line
        int totalFileSum;
        bool canSearch;

        string inputFile;
        string trainFile;

        string[] searchList;
        string[,] matchedList;
        string[,] missedList;
        int matchedListMaxLength = 10000;
        int matchListMaxLength = 10000;
        int matchListIndex;

        string sbFile;
        int NLines;
        string[] lines;

        int N;
        int N1;
        int[] blockCount;
        string[][] blocks;

        public void setInputFile(string s) { inputFile = s; canSearch = true; appendText(s + "\n"); }

        // File I/O
        public bool Com_recLoad(string sFileName, int fileType)
        {
            // fileType is not used, so every load reads the file as plain text.
            return Com_recLoadFile(sFileName);
        }
        public bool Com_recLoadFile(string sFileName)
        {
            // Checking for the file first turns a missing file into a message and a false result
            // instead of an exception.
            if (!File.Exists(sFileName))
            {
                appendText("Cannot find file: " + sFileName + "\n");
                return false;
            }

            FileInfo FI = new FileInfo(sFileName);
            StreamReader Rd = FI.OpenText();
            try
            {
                // The whole file is read into one string, and sbFile is replaced only after the
                // read succeeds.
                string sbTmpFile = Rd.ReadToEnd();
                Rd.Close();
                FI = null;
                sbFile = sbTmpFile;
                return true;
            }
            catch
            {
                appendText("Cannot read from file: " + sFileName + "\n");
                return false;
            }
        }
        void printFile() { appendText(sbFile + "\n"); }

        // line reader
        int countLine()
        {
            // Counts only '\n' characters, so text after the last newline is not a line, and
            // assignLine keeps the same rule so the two agree. Example: "a\nb" gives 1.
            int cR = 0;
            int N = sbFile.Length;
            for (int i = 0; i < N; i++)
                if (sbFile[i] == '\n')
                    cR++;

            if (canPrint)
            {
                appendText("Character = " + N + "\n");
                appendText("Lines = " + cR + "\n");
            }

            return cR;
        }

        bool assignLine(int NumOfLine)
        {
            // within a line
            int i = 0;

            // lines in a file
            int k = 0;
            try
            {
                lines = null;
                lines = new string[NumOfLine];

                // Scratch buffer for one line. A line longer than 10000 characters overflows it,
                // the exception is caught below, and assignLine returns false.
                char[] s = new char[10000];

                // characters in a file
                int j = 0;

                for (; j < sbFile.Length && k < NumOfLine; j++)
                {
                    if (sbFile[j] != '\n')
                        s[i++] = sbFile[j];
                    else
                    {
                        // Drops a trailing '\r' so Windows line endings give the same text as '\n'
                        // alone: "ab\r\n" yields "ab".
                        int length = (i > 0 && s[i - 1] == '\r') ? i - 1 : i;
                        lines[k] = new string(s, 0, length);
                        k++;
                        i = 0;
                    }
                }
                s = null;
                // Releases the raw text, which is why getData calls printFile before assignLine
                // and never after.
                sbFile = null;
            }
            catch
            {
                appendText("abmFileExe.assignLine: Array Index Out Of Bounds\n j = " + k + " i = " + i + "\n");
                return false;
            }
            return true;
        }
        void printLine()
        {
            for (int i = 0; i < lines.Length; i++)
                appendText(lines[i] + "  " + isBlank(lines[i]) + "\n");
        }

        // counting blocks
        bool isBlank(string s)
        {
            // Null or whitespace-only lines count as blank, and the two later checks test the same
            // condition after Trim.
            if (s == null) return true;
            s = s.Trim();
            if (s.CompareTo("") == 0)
                return true;
            if (s.Length == 0)
                return true;
            return false;
        }
        int readN()
        {

            // state 0: blocks + 1; blank
            // state 1: blank
            int state = 0;
            int blocks = 0;
            try
            {
                // A block is counted on each move from blank, or from the start, to non-blank, so
                // a run of blank lines separates blocks only once. Example: "a","b","","","c"
                // gives 2.
                for (int i = 0; i < lines.Length; i++)
                {
                    switch (state)
                    {
                        case 0:
                            if (!isBlank(lines[i]))
                            {
                                blocks++;
                                state = 1;
                            }
                            else
                            {
                                state = 0;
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
                    }
                }
                appendText("Blocks = " + blocks + "\n");
            }
            catch
            {
                appendText("abmFileExe, Read N: Array Index Out Of Bounds\n");
                return 0;
            }
            return blocks;
        }
        bool getBlockCount()
        {
            // array numberOfLines
            int i, j, state;

            try
            {
                // Sized from readN's N. Both use the same blank rule, so the number of closed
                // blocks never exceeds N and j stays in range.
                blockCount = new int[N];
                // count
                i = 0;

                // state: 0 = read; 1 = blank
                state = 1;

                j = 0;
                for (int k = 0; k < lines.Length; k++)
                {
                    if (!isBlank(lines[k]))
                    {
                        i++;
                        state = 0;
                    }
                    else
                    {
                        // Only the first blank line after text closes a block, and further blank
                        // lines leave state at 1 and do nothing.
                        if (state == 0)
                        {
                            state = 1;
                            blockCount[j] = i;
                            if (canPrint) appendText("" + j + ". " + blockCount[j] + "\n");
                            j++;
                            i = 0;
                        }
                    }
                }
                // A file whose last line is non-blank never reaches a closing blank line, so the
                // count of its last block is stored here.
                if (lines.Length > 0)
                    if (state == 0)
                    {
                        blockCount[j] = i;
                        if (canPrint) appendText("" + j + ". " + blockCount[j] + "\n");
                    }
            }
            catch
            {
                appendText("abmFileExe, count blocks: Array Index Out Of Bounds");
                return false;
            }
            return true;
        }
        bool getBlock()
        {
            // No blocks, or a single block of zero lines, leaves nothing to match and makes
            // getData fail.
            if (N == 0)
                return false;
            if (N == 1 && blockCount[0] == 0)
                return false;

            try
            {
                blocks = new string[N][];

                int i;
                for (i = 0; i < N; i++)
                {
                    // Each block gets the length counted by getBlockCount, and the fill loop below
                    // writes at most that many lines into it.
                    blocks[i] = new string[blockCount[i]];
                }

                i = 0;
                int state = 1;
                int offset = 0;
                int j = 0;
                int k = 0;

                for (; i < lines.Length; i++)
                {
                    if (!isBlank(lines[i]))
                    {
                        blocks[j][offset] = lines[i];
                        offset++;
                        k++;
                        state = 0;
                    }
                    else
                    {
                        if (state == 0)
                        {
                            state = 1;
                            // Rewrites the count with the number just copied, which is the same
                            // value getBlockCount stored.
                            blockCount[j] = k;
                            offset = 0;
                            if (canPrint) appendText("" + j + ". " + blockCount[j] + "\n");
                            j++;
                            k = 0;
                        }
                    }
                    // Each line is released once copied, so afterwards lines holds only nulls and
                    // cannot be parsed again.
                    lines[i] = null;
                }
                if (canPrint) appendText("N = " + N + "\n");
            }
            catch
            {
                appendText("abmFileExe, read blocks: Array Index Out Of Bounds");
                return false;
            }
            return true;
        }

        // match

        public bool run(string sFile, string sFileGood, int fileType)
        {
            appendText("Get " + sFile + " ... \n");
            bool b = getData(sFile, fileType);

            if (!b) return false;
            appendText("Identify... \n");
            b = match();
            if (!b) return false;
            appendText("Total matches = " + totalFileSum + "\n");
            cleanRAM();
            return true;
        }

        void print()
        {
            int totalLines = 0;

            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Number of blocks = " + N + "\n");
                for (int i = 0; i < N; i++)
                {
                    sb.Append("Block " + i + ". Length = " + blockCount[i] + "\n");
                    for (int j = 0; j < blockCount[i]; j++)
                        if (canPrint) sb.Append(blocks[i][j] + "\n");
                    if (canPrint) sb.Append("\n");
                    totalLines += blockCount[i];
                }
                sb.Append("Number of lines = " + totalLines + "\n");
                appendText(sb.ToString());
            }
            catch
            {
                appendText("abmFileExe, print: Array Index Out Of Bounds\n");
            }

        }

        /// <summary>
        /// Runs the parse stages in the order they depend on one another, and any stage that
        /// reports failure ends the load with false.
        /// </summary>
        bool getData(string sFile, int fileType)
        {
            bool b = true;

            b = Com_recLoad(sFile, fileType);
            if (!b)
            {
                appendText("Cannot open file: " + sFile + "\n");
                return false;
            }
            if (canPrint)
                printFile();

            int NumberOfLine = countLine();
            // An empty file, or one with no '\n' at all, gives zero lines and stops here.
            if (NumberOfLine == 0)
            {
                appendText("Number of lines is 0!\n");
                return false;
            }

            b = assignLine(NumberOfLine);
            if (!b)
                return false;
            if (canPrint)
                printLine();

            N = readN();
            if (N == 0)
                return false;
            b = getBlockCount();
            if (!b)
                return false;

            b = getBlock();
            if (!b)
                return false;

            if (canPrint)
                print();
            return b;
        }

        private string[] getBlock(int i) { return blocks[i]; }

        // printer
        void printBlock(string[] sList, int position)
        {
            appendText("\nBlock " + position + ":\n");
            for (int i = 0; i < sList.Length; i++)
                appendText(sList[i] + "\n");
        }
        bool match(string currentName, string nextName)
        {
            // Compares case-insensitively by upper-casing both names, so "A.TXT" and "a.txt"
            // match.
            string s1 = currentName.ToUpper();
            string s2 = nextName.ToUpper();
            if (canPrint) appendText("****" + s1 + "\t" + s2 + "\t" + s1.Equals(s2) + "\n");
            return s1.Equals(s2);
        }
        void PrintMatchList(string[] sList, string sKey)
        {
            appendText("Match List " + sKey + ":\n");
            for (int i = 0; i < sList.Length; i++)
                appendText(sList[i] + "\n");
        }
        /// <summary>
        /// Reads a block as a name line followed by pairs of candidate name and integer score, and
        /// reports the candidate with the highest positive score whose file name differs from the
        /// block's own. Example: ["x.txt","y.txt","5","z.txt","9"] has N=5, so there are two pairs
        /// and it reports z.txt with 9.
        /// </summary>
        bool blockmatch(int index, string[] currentList)
        {
            string currentName = currentList[0];

            string sName = getFileName(currentName);

            int N = currentList.Length;

            // An even length cannot be a name plus whole pairs, so it is reported as no match
            // without the index and still returns true.
            if (N % 2 == 0)
            {
                appendText(sName + "\tNo Match\n");
                return true;
            }
            if (N == 1)
            {
                appendText("" + index + "\t" + sName + "\tNo Match\t0\n");
                return true;
            }
            long similarity = 0;
            String nextName = "";

            for (int i = 0; i < N / 2; i++)
            {
                string s2 = currentList[2 * i + 1];
                string nextName1 = getFileName(s2);
                string score = currentList[2 * i + 2].Trim();
                long value = 0;
                try
                {
                    // A score that is not an integer, or lies outside the int range, throws. The
                    // catch then returns false, which halts match.
                    value = int.Parse(score);
                }
                catch
                {
                    appendText("expecting a score, not " + score + "!\n");
                    return false;
                }
                // The strict comparison keeps the first of equal scores. Scores of 0 or below
                // never replace the starting value, and a candidate with the block's own file name
                // is skipped.
                if (similarity < value && (nextName1.Equals(sName) == false))
                {
                    similarity = value;
                    nextName = nextName1;
                }
            }
            if (similarity > 0)
                appendText("" + index + "\t" + sName + "\t" 
                    + nextName + "\t" + similarity + "\n");
            else
            {
                appendText("" + index + "\t" + sName + "\tNo Match\t0\n");
            }
            return true;
        }

        // add to matched array
        bool inMatchList(string s1, string s2)
        {
            // Scans the first matchListIndex rows in order for an exact, case-sensitive pair.
            for (int i = 0; i < matchListIndex; i++)
                if (matchedList[i, 0].Equals(s1) && matchedList[i, 1].Equals(s2))
                    return true;
            return false;
        }

        // match

        bool match()
        {
            string[] currentList;
            var b = true;
            // With the loop bound at N - 1, block N - 1 is not passed to blockmatch.
            for (int i = 0; i < N - 1; i++)
            {
                currentList = getBlock(i);
                if (canPrint)
                {
                    printBlock(currentList, i);
                    appendText("\n");
                }
                b = blockmatch(i, currentList);
                if (!b) return false;
            }

            return true;
        }

        // ram
        public void cleanRAM()
        {
            inputFile = null;
            trainFile = null;
            searchList = null;
            sbFile = null;
            if (lines != null)
                for (int i = 0; i < lines.Length; i++)
                    lines[i] = null;
            lines = null;

            // Within this class only run calls cleanRAM, and only after getBlock has succeeded.
            // blocks is then replaced by a one-element array holding an empty string rather than
            // set to null.
            for (int i = 0; i < blocks.Length; i++)
                for (int j = 0; j < blocks[i].Length; j++)
                    blocks[i][j] = null;
            blocks = new string[1][];
            blocks[0] = new string[1];
            blocks[0][0] = "";
            blockCount = null;
        }

        // tool
        string getFileName(string currentFullName)
        {
            // LastIndexOf returns -1 when there is no separator, so Substring(0) returns the whole
            // name unchanged.
            int n = currentFullName.LastIndexOf(Path.DirectorySeparatorChar);
            return currentFullName.Substring(n + 1);
        }
        private void appendText(string s) { analysis.appendText(s); }
        private void setText(string s) { analysis.setText(s); }
    }
}
