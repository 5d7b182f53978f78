/*
 * Reads a scored results file and a match list, records which scored result files are expected
 * matches for each input, and reports score levels that separate matches from non-matches. Each
 * block, separated by blank lines, holds an input path followed by alternating result path and
 * score lines. The flow is run, then run0, then getData (load, split into lines, cut into blocks),
 * then getMatchList, then match, which calls blockmatch for each block to fill matchedList, then
 * printResults and cleanRAM. matchedList, matchListIndex and totalFileSum are shared by
 * blockmatch, printResults and inMatchList.
 */
using System;
using System.IO;
using RichTextBox = System.Windows.Forms.RichTextBox;
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet70.Analysis70
{
    /// <summary>
    /// abmThreshold: read a user's b1.txt and get threshold.
    /// </summary>
    class abmBioLayerThreshold
    {
        private Analysis a;

        bool canPrint = false;
        /// <summary>
        /// blockmatch adds 1 here for every match it finds, whether or not a row is stored. Nothing
        /// here resets it between runs.
        /// </summary>
        int totalFileSum = 0;

        private bool paging = true;
        bool canSearch;
        string inputFile;

        bool canPrintDistribution = true;
        string trainFile;
        string[] searchList;


        //--- feedback

        private int matchListMaxLength = 10000;
        private int matchedListMaxLength = 10000;
        /* field formats -
                matchedList[matchListMaxLength, 5]
                 0 - input file
                 1 - matched file
                 2 - score
                 3 - highest non-match score of the input file
                 4 - lowest non-match score of the input file
        */
        private string[,] matchedList;
        private string[,] missedList;
        /// <summary>
        /// matchListIndex is both the number of filled rows in matchedList and the next row to
        /// write; match() resets it to 0.
        /// </summary>
        private int matchListIndex;



        // var. & method for project 1
        string sbFile; // string buffer
        int NLines; // = countLine()
        string[] lines; // string lines

        int N; // blocks
        int N1; // matching list
        /// <summary>
        /// blockCount[k] is block k's non-blank line count and the exact length of blocks[k].
        /// </summary>
        int[] blockCount;
        string[][] blocks; // input blocks
        /// <summary>
        /// abmml holds the loaded match list; getMatchList copies its records into y1 and their
        /// count into N1, and x1 is scratch for the current record.
        /// </summary>
        public abmBioLayerBioMatchList abmml; // load from file,  and match inputs
        abmBioLayerBioMatchRecord x1; // matching list record
        abmBioLayerBioMatchRecordArray y1; // matching list



        /// <summary>
        /// Creates the match list loader from a.msg; its data is only read in getMatchList.
        /// </summary>
        public abmBioLayerThreshold(Analysis a1)
        {
            a = a1;
            abmml = new abmBioLayerBioMatchList(a.msg);
        }

        // set for project 1
        public void setInputFile(string s)
        {
            inputFile = s;
            canSearch = true;
            appendText(s + "\n");
        }

        // for project 1
        public bool Com_recLoad(string sFileName, int fileType)
        {
            return (Com_recLoadFile(sFileName));
        }
        /// <summary>
        /// Loads the whole file as one string into sbFile. A missing file, or a read that throws,
        /// prints a message and returns false.
        /// </summary>
        public bool Com_recLoadFile(string sFileName)
        {
            if (!File.Exists(sFileName))
            {
                appendText("Cannot find file: " + sFileName + "\n");
                return false;
            }
            // Load data from file to string buffer
            FileInfo fInfo = new FileInfo(sFileName);
            StreamReader tr = fInfo.OpenText();
            string s1;
            try
            {
                s1 = tr.ReadToEnd();
                tr.Close();
                fInfo = null;
            }
            catch
            {
                appendText("Cannot read from file: " + sFileName + "\n");
                return false;
            }

            sbFile = s1;
            return true;
        }
        //
        private void printFile()
        {
            appendText(sbFile + "\n");
        }
        /// <summary>
        /// The line count is the number of '\n' characters, so a final line with no newline after
        /// it is not included.
        /// </summary>
        private int countLine()
        {
            int count = 0;
            int n = sbFile.Length;
            for (int i = 0; i < n; ++i)
                if (sbFile[i] == '\n') count++;
            if (canPrint)
            {
                appendText("Character = " + n + "\n");
                appendText("Lines = " + count + "\n");
            }
            return count;
        }

        // line must end with "\n". string buffer to string line.
        private bool assignLine(int NumOfLine)
        {
            // Builds each line in a 10000-char buffer and cuts it at '\n', removing one trailing
            // '\r'. It stops after NumOfLine lines, so text after the last newline is dropped. A
            // line over 10000 characters lands in the catch and returns false.
            int i = 0; // position in sline
            int j = 0, k = 0;  // sbuilder & lines
            char[] sline;
            try
            {
                lines = null;
                lines = new string[NumOfLine];
                sline = new char[10000];
                i = 0;
                j = 0;
                k = 0;
                while ((j < sbFile.Length) && (k < NumOfLine))
                {
                    if (sbFile[j] != '\n')
                    {
                        sline[i++] = sbFile[j];
                    }
                    else
                    {
                        lines[k] = new string(sline, 0, (i > 0 && sline[i - 1] == '\r') ? i - 1 : i);
                        k++;
                        i = 0;
                    }
                    j++;
                }
                sline = null;
                // The raw text is released; from here on only lines is used.
                sbFile = null;
            }
            catch
            {
                appendText("abmFileExe.assignLine: Array Index Out Of Bounds\n" +
                    " j = " + k + " i = " + i + "\n");
                return false;
            }
            return true;
        }

        private void printLine()
        {
            for (int i = 0; i < lines.Length; i++)
                appendText(lines[i] + "  " + isBlank(lines[i]) + "\n");
        }

        /// <summary>
        /// Lines that are null, empty or whitespace-only act as block separators.
        /// </summary>
        private bool isBlank(string s)
        {
            if (s == null)
                return true;
            s = s.Trim();
            if (s.CompareTo("") == 0)
                return true;
            if (s.Length == 0)
                return true;

            return false;
        }

        /// <summary>
        /// Counts blocks as transitions from a blank line to a non-blank one: lines "x", "", "y",
        /// "z", "" give 2.
        /// </summary>
        private int readN()  // # of blocks
        {
            int state = 0;
            int numBlock = 0;
            try
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    switch (state)
                    {
                        case 0:
                            if (isBlank(lines[i]))
                            {
                                state = 0;
                            }
                            else
                            {
                                numBlock++;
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
                    }
                }
                appendText("Blocks = " + numBlock + "\n");
            }
            catch
            {
                appendText("abmFileExe, Read N: Array Index Out Of Bounds\n");
                return 0;
            }
            return (numBlock);
        }

        /// <summary>
        /// Records each block's length using the same boundaries as readN. The check after the loop
        /// stores a block that runs to the end of the file. For lines "x", "", "y", "z" it gives 1
        /// and 2.
        /// </summary>
        private bool getBlockCount()
        {
            int sizeCount = 0;
            int numBlank = 0;
            int k = 0;
            try
            {
                blockCount = new int[N];
                sizeCount = 0;
                numBlank = 1;
                k = 0;
                for (int i = 0; i < lines.Length; i++)
                {
                    if (!isBlank(lines[i]))
                    {
                        sizeCount++;
                        numBlank = 0;
                    }
                    else if (numBlank == 0)
                    {
                        numBlank = 1;
                        blockCount[k] = sizeCount;
                        if (canPrint)
                            appendText("" + k + ". " + blockCount[k] + "\n");
                        k++;
                        sizeCount = 0;
                    }
                }
                // read until the last
                if ((lines.Length > 0) && (numBlank == 0))
                {
                    blockCount[k] = sizeCount;
                    if (canPrint)
                        appendText("" + k + ". " + blockCount[k] + "\n");
                }
            }
            catch
            {
                appendText("abmFileExe, count blocks: Array Index Out Of Bounds");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills blocks[k] with the non-blank lines of block k in file order and nulls each
        /// consumed lines[j]. It needs blockCount from getBlockCount for the array sizes.
        /// </summary>
        private bool getBlock()
        {
            if (N == 0) return false; // N == 0? not use lines[]
            if ((N == 1) && (blockCount[0] == 0)) return false; // empty file, not use lines[]
            //
            int sizeCount; // block size
            int numBlank; // control another block
            int k = 0;
            try
            {
                blocks = new string[N][];
                int i;
                for (i = 0; i < N; ++i)
                    blocks[i] = new string[blockCount[i]];
                numBlank = 1;
                sizeCount = 0;
                k = 0;
                i = 0; // position in the block
                int j = 0; // position in the lines
                for (j = 0; j < lines.Length; ++j)
                {
                    if (!isBlank(lines[j]))
                    {
                        blocks[k][i] = lines[j];
                        i++;
                        sizeCount++;
                        numBlank = 0;
                    }
                    else if (numBlank == 0)
                    {
                        numBlank = 1;
                        blockCount[k] = sizeCount;
                        i = 0;
                        if (canPrint)
                            appendText("" + k + ". " + blockCount[k] + "\n");
                        k++;
                        sizeCount = 0;
                    }
                    lines[j] = null;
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

        // for project 1
        public void run(int runCode, string sFile, string sFileGood, int fileType)
        {
            // runCode 0 is the only code handled; run0 itself prints the total and the results.
            if (runCode == 0)
                run0(runCode, sFile, sFileGood, fileType);
        }

        //  print
        private void print()
        {
            // Prints each block's length, with its contents only when canPrint is set, followed by
            // the sum of all lengths.
            int sum = 0;
            System.Text.StringBuilder s1 = new System.Text.StringBuilder();
            try
            {
                s1.Append("Number of blocks = " + N + "\n");
                for (int i = 0; i < N; ++i)
                {
                    s1.Append("Block " + i + ". Length = " + blockCount[i] + "\n");
                    for (int j = 0; j < blockCount[i]; ++j)
                        if (canPrint)
                            s1.Append(blocks[i][j] + "\n");
                    if (canPrint)
                        s1.Append("\n");
                    sum += blockCount[i];
                }
                s1.Append("Number of lines = " + sum + "\n");
                appendText(s1.ToString());
            }
            catch
            {
                appendText("abmFileExe, print: Array Index Out Of Bounds\n");
            }
        }

        // read all data to blocks[][]
        private bool getData(string sFile, int fileType)
        {
            bool flag = true;

            // read data
            flag = Com_recLoad(sFile, fileType);
            if (flag == false)
            {
                appendText("Cannot open file: " + sFile + "\n");
                return false;
            }
            if (canPrint)
                printFile();

            // A file without any '\n' gives 0 here and is rejected.
            int NumOfLine = countLine();
            if (NumOfLine == 0)
            {
                appendText("Number of lines is 0!\n");
                return false;
            }
            flag = assignLine(NumOfLine);
            if (flag == false) return false;
            if (canPrint)
                printLine();

            N = readN();
            if (N == 0) return false;
            flag = getBlockCount();
            if (flag == false) return false;

            flag = getBlock();
            if (flag == false) return false;

            if (canPrint)
                print();

            return flag;
        }

        //--  get blocks and match
        private string[] getBlock(int i)
        {
            return blocks[i];
        }
        private void printBlock(string[] sList, int position)
        {
            appendText("Block " + position + ":\n");
            for (int i = 0; i < sList.Length; ++i)
                appendText(sList[i] + "\n");
        }

        /// <summary>
        /// Loads the list from sFileGood and caches its records in y1 and their count in N1; a
        /// false from getSWStart ends the run.
        /// </summary>
        private bool getMatchList(string sFileGood)
        {
            // Init matching list
            bool flag = abmml.getSWStart(sFileGood);
            if (flag == false) return flag;
            y1 = abmml.getArray();
            N1 = y1.getN();
            if (canPrint)
                printMatchArray();
            return true;
        }
        private void printMatchRecord(int M)
        {
            for (int i = 0; i < M; ++i)
                appendText("\t" + x1.get(i));
            appendText("\n");
        }
        private void printMatchArray()
        {
            int M;
            for (int j = 0; j < N1; ++j)
            {
                x1 = y1.get(j);
                M = x1.getM();
                appendText("" + j + ">");
                printMatchRecord(M);
            }
        }
        /// <summary>
        /// Compares the two whole strings after ToUpper on both, so case is ignored. Both names
        /// must be non-null.
        /// </summary>
        private bool match(string currentName, string nextName)
        {
            // 2. Process errors of case-sensitive
            //    Solution: convert to upper before match
            //    currentName is input name. nextName is the first entry of matching list.
            string full11 = currentName.ToUpper();
            string full12 = nextName.ToUpper();
            //
            if (canPrint)
                appendText("****" + full11 + "\t" + full12 + "\t" + full11.Equals(full12) + "\n");
            // return true if match.
            return (full11.Equals(full12));
        }

        /// <summary>
        /// Returns field 2 of each record whose field 1 equals currentName ignoring case, in list
        /// order. e is sized N1 because at most every record can match, and is then trimmed to k
        /// entries. Afterwards x1 holds the last record read.
        /// </summary>
        private string[] getCandidateList(string currentName)
        {
            // compare currentName with matching list records one by one.
            // find all matches and form the candidate list.
            // a searching list: e1, e2, ..., en
            int i, k;
            string nextName;
            string[] e = new string[N1];
            i = 0;
            k = 0;
            while (i < N1)
            {
                x1 = y1.get(i);
                nextName = x1.get(1);
                if (match(currentName, nextName))
                    e[k++] = x1.get(2);
                i++;
            }
            string[] e1 = new string[k];
            for (i = 0; i < k; ++i)
                e1[i] = e[i];
            return e1;
        }
        private void PrintMatchList(string[] sList, string sKey)
        {
            appendText("Match List " + sKey + ":\n");
            for (int i = 0; i < sList.Length; ++i)
                appendText(sList[i] + "\n");
        }

        /// <summary>
        /// Treats x as x[0] = input path, followed by (path, score) pairs, and returns false as
        /// soon as a score is not a whole number. A path whose file name is in currentList and
        /// differs from the input's own name is a match: totalFileSum grows and, while rows remain,
        /// a row with the input name, the list name and the score is added to matchedList. Scores
        /// of the remaining paths set max and min, which are then written into columns 3 and 4 of
        /// every row this block added.
        /// </summary>
        private bool blockmatch(string[] x, string[] currentList)
        {
            // x[0] = filename1, x[1] = filename2, x[2] = score2, ..., x[n]
            string currentName = "", nextName = "", num = "";
            string currentName1 = getFileName(x[0]);
            int i, j;
            string num1;
            //  1. find max/min for all nonmatch pairs for x[0].
            //     j := 1 .. x.Length - 1, get x_i. compute max and min for non-match.
            //  2. assign max and min to all matching pairs of x[0].
            int N1 = 100;
            long max = 0, min = 0, maxScoreInNonmatch = 0;
            // fields for 2.
            int[] i_in_matchedList = new int[N1];
            int k1 = 0;
            max = 0;
            // min starts high and max starts at 0, so a block with no non-matching path writes 0
            // and 10000000 into its rows.
            min = 10000000;
            bool isMatch = false;
            // The loop steps two lines at a time, so x must have an odd length: the input line,
            // then a score line after every path line.
            for (i = 1; i < x.Length; i += 2)  // 1. extract max / min
            {
                isMatch = false;
                currentName = x[i];  // filename
                // The score is trimmed and parsed as a long. The parsed value feeds only the
                // non-match max and min, while the stored score is the trimmed text.
                num1 = x[i + 1].Trim();
                try
                {
                    maxScoreInNonmatch = long.Parse(num1);
                }
                catch
                {
                    appendText("expecting a score, not " + num1 + "!\n");
                    return false;
                }
                nextName = getFileName(currentName);
                for (j = 0; j < currentList.Length; ++j)
                {
                    num = currentList[j];
                    if (match(nextName, num))
                    {
                        // A path with the input's own file name is neither a match nor a
                        // non-match, so it never affects the counts or the thresholds.
                        if (!currentName1.Equals(nextName))
                        {
                            this.totalFileSum++; // count matches

                            // Once matchListMaxLength rows are filled, a match is still counted
                            // and sets isMatch, but no row is stored.
                            if (matchListIndex < matchListMaxLength)
                            {
                                matchedList[matchListIndex, 0] = getFileName(x[0]); // input name
                                // The stored name is the list's spelling, num, not the path's file
                                // name.
                                matchedList[matchListIndex, 1] = num;  // matched file in list
                                matchedList[matchListIndex, 2] = num1; // score
                                i_in_matchedList[k1++] = matchListIndex;
                                matchListIndex++;
                            }
                            isMatch = true;
                        }
                    }
                }
                // On Windows, input "q\a.txt" with pairs (r\b.txt, 120), (r\c.txt, 90), (r\a.txt,
                // 200) and candidate b.txt works out as follows: b.txt is stored with score 120,
                // c.txt sets max and min to 90, and a.txt is skipped, so the b.txt row gets 90 and
                // 90.
                if ((!isMatch) && !currentName1.Equals(nextName))
                {
                    if (max < maxScoreInNonmatch)
                        max = maxScoreInNonmatch;
                    if (min > maxScoreInNonmatch)
                        min = maxScoreInNonmatch;
                }
            }
            for (i = 0; i < k1; ++i)  // 2. assign max and min to the matching pairs
            {
                matchedList[i_in_matchedList[i], 3] = "" + max;
                matchedList[i_in_matchedList[i], 4] = "" + min;
            }
            return true;
        }

        // runCode: 0, check for project 1
        private bool run0(int runCode, string sFile, string sFileGood, int fileType)
        {
            // read lines from input file
            appendText("Get " + sFile + " ... \n");
            // Load data and get the blocks
            bool flag = getData(sFile, fileType);
            if (flag == false) return false;

            // Init matching list in abmml
            appendText("Get " + sFileGood + "... \n");
            flag = getMatchList(sFileGood);
            if (flag == false) return flag;

            // for each block
            //   find all matches as the search results
            appendText("Check... \n");
            // match() allocates a fresh matchedList and resets matchListIndex before scanning the
            // blocks; false means a score failed to parse, and printing is skipped.
            flag = match();
            if (flag == false) return false;
            appendText("Total matches = " + totalFileSum + "\n");
            printResults();

            //------ delete all global variables created by the solver.
            cleanRAM();

            return true;
        }
        private void printResults()
        {
            // The variable max ends as the lowest score among stored matches (Possible Threshold),
            // and min ends as the highest per-input non-match maximum from column 3 (Absolute
            // Threshold). With rows scored 120 and 150 whose column 3 values are 90 and 110, it
            // prints 120 and 110.
            int i = 0; int j = 0;
            long max = 0;
            long min = 0;
            long current = 0;
            try
            {
                // With no stored rows, matchedList[0, 2] is null and long.Parse throws, so the
                // catch prints a message and both values stay 0.
                max = long.Parse( matchedList[0, 2] );
                for (i = 1; i < matchListIndex; ++i)
                {
                    current = long.Parse(matchedList[i, 2]);
                    if (max > current)
                    {
                        max = current;
                    }
                }
                min = 0;
                for (i = 0; i < matchListIndex; ++i)
                {
                    current = long.Parse(matchedList[i, 3]);
                    if (min < current)
                        min = current;
                }
            }
            catch
            { // should not reach here
                appendText("b1.txt error!\n");
            }
            System.Text.StringBuilder s1 = new System.Text.StringBuilder();
            
            
            s1.Append(" ***** Matching List ***** \n");
            s1.Append("ID\tInput\t\tMatch\t\tScore\tMax\tMin\n");
            // One tab-separated row per stored match, in the order the blocks were scanned.
            for (i = 0; i < matchListIndex; i++)
            {
                s1.Append("" + i + "\t" + matchedList[i, 0] + "\t" + matchedList[i, 1] + "\t" + matchedList[i, 2] + "\t" + matchedList[i, 3] + "\t" + matchedList[i, 4] + "\n");
            }
            s1.Append(" ***** Missing List ***** \n");
            // The missing list holds each match list record whose field 1 and field 2 never appear
            // together as input and matched name in a stored row; j numbers only those records.
            j = 0;
            string name1, name2;
            for (i = 0; i < N1; ++i)
            {
                x1 = y1.get(i);
                name1 = x1.get(1);
                name2 = x1.get(2);
                if (!inMatchList(name1, name2))
                {
                    s1.Append("" + j + "\t" + name1 + "\t" + name2 + "\n");
                    j++;
                }
            }

            appendText(s1.ToString());
            appendText("Possible Threshold = " + max + "\n");
            appendText("Absolute Threshold = " + min + "\n");
        }
        // returns true if the two strings exist in matchedList as the first and second fields/columns
        private bool inMatchList(string s1, string s2)
        {
            // Linear, case-insensitive scan over the filled rows, comparing column 0 with s1 and
            // column 1 with s2.
            for (int i = 0; i < matchListIndex; ++i)
            {
                if ( match(matchedList[i, 0], s1) && match(matchedList[i, 1], s2))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// For each block, uses the file name of the first line to get candidates from the list and
        /// passes the block to blockmatch. It stops at the first block whose scores fail to parse.
        /// </summary>
        private bool match()
        {
            string[] x;
            int i;
            string[] candidateList;
            string str1, str2;
            int matchedListLength = 5;
            // Allocated on each call with matchListMaxLength rows and five columns, in the layout
            // given in the field comment above.
            matchedList = new string[matchListMaxLength, matchedListLength];
            matchListIndex = 0;
            bool flag = true;
            for (i = 0; i < N; ++i)
            {
                x = getBlock(i);
                if (canPrint)
                {
                    printBlock(x, i);
                    appendText("\n");
                }
                str1 = x[0];
                str2 = getFileName(str1);
                candidateList = getCandidateList(str2);
                if (canPrint)
                {
                    PrintMatchList(candidateList, str2);
                    appendText("\n");
                }
                flag = blockmatch(x, candidateList);
                if (flag == false)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Releases lines, the block contents, the match list records and abmml, and puts a
        /// one-entry placeholder in blocks. matchedList, matchListIndex and totalFileSum are kept.
        /// blocks must be non-null here, which holds when run0 calls this.
        /// </summary>
        public void cleanRAM()
        {
            inputFile = null;
            trainFile = null;
            searchList = null;

            sbFile = null;
            int i;
            if (lines != null)
                for (i = 0; i < lines.Length; ++i)
                    lines[i] = null;
            lines = null;
            i = 0;
            for (i = 0; i < blocks.Length; ++i)
                for (int j = 0; j < blocks[i].Length; ++j)
                    blocks[i][j] = null;
            blocks = new string[1][] { new string[1] { "" } };
            blockCount = null;
            x1 = null;
            y1 = null;
            abmml = null;
        }
        /// <summary>
        /// Keeps what follows the last Path.DirectorySeparatorChar; with none found, LastIndexOf
        /// returns -1 and the whole string comes back.
        /// </summary>
        private string getFileName(string currentFullName)
        {
            int i = currentFullName.LastIndexOf(Path.DirectorySeparatorChar);
            return currentFullName.Substring(i + 1);
        }

        /// <summary>
        /// Output goes to the Analysis passed to the constructor.
        /// </summary>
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
