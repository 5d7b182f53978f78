/*
 * Loads a tab-separated match list into an array of fixed-width records. getSWStart sets the file
 * name and then runs setup, readHeader, readArray and cleanup in that order, stopping at the first
 * step that returns false. readHeader must run first, because it sets the record count N and
 * creates the scratch record x and the array y that readRecord and readArray fill. Every problem
 * is reported as text to the message window instead of being thrown. When canPrint is true, debug
 * lines are written too.
 */
using System;
using System.IO;
using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet70.Analysis70
{
    class abmBioLayerBioMatchList
    {
        Peldador.TransApplet70.Helper70.MessageWindow msg;
        /// <summary>
        /// The file name starts as "aout.txt" until getSWStart replaces it. The abmFile helper
        /// shares the same message window.
        /// </summary>
        public abmBioLayerBioMatchList(
                Peldador.TransApplet70.Helper70.MessageWindow msg1)
        {
            msg = msg1;
            sFileName = "aout.txt";
            abmf = new Peldador.TransApplet70.Helper70.abmFile(msg1);
        }
        //
        //--------------------------------------------------------------
        //
        StreamReader input;
        Peldador.TransApplet70.Helper70.abmFile abmf;
        // Debug mode flag
        bool canPrint;

        //
        //--------------------------------------------------------------
        //

        // input file name
        string sFileName;

        // the number of records
        int N;
        /// <summary>
        /// Number of tab-separated fields in each record line.
        /// </summary>
        int M = 3;
        abmBioLayerBioMatchRecord x;
        abmBioLayerBioMatchRecordArray y;
        char c = '\r';

        //
        //--------------------------------------------------------------
        //
        public bool setup()
        {
            try
            {
                // A relative name is resolved against the process's current directory. Any failure
                // to open the file is reported and gives false.
                FileInfo tFile = new FileInfo(sFileName);
                input = tFile.OpenText();
            }
            catch
            {
                appendText("Cannot open file: " + sFileName + "\n");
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
            catch (IOException)
            {
                appendText("File not closed properly\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The first line must hold only the record count, with surrounding spaces allowed. A null
        /// line, an empty line or text that int.Parse rejects all produce false.
        /// </summary>
        public bool readHeader()
        {
            string s1 = "";
            string s2 = "";
            try
            {
                s1 = input.ReadLine();

                if (s1 == null)
                {
                    appendText("Empty file!\n");
                    return false;
                }
                else if (s1 == "")
                {
                    appendText("Empty file!\n");
                    return false;
                }
                // Err. 20060927
                s2 = s1.Trim();
                N = int.Parse(s2);
                // end err.
                x = new abmBioLayerBioMatchRecord(M);
                y = new abmBioLayerBioMatchRecordArray(N, M);
            }
            catch
            {
                appendText("Error during read from file\n");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Example: the line "12\tabc\tdef " becomes the fields "12", "abc.jpg" and "def.jpg". Only
        /// the last field is trimmed. A missing line (null) or a line with too few tabs makes
        /// IndexOf or Substring throw, and that is reported as an index error with false.
        /// </summary>
        public bool readRecord()
        {
            string s1 = "";
            string s2;
            // read data
            // Err. 20060927
            try
            {
                s1 = input.ReadLine();
            }
            catch
            {
                appendText("Error during read from file\n");
                return false;
            }
            // end err.

            if (M > 0 && N > 0)
            {
                int k;
                int i1;
                // parse line
                try
                {
                    string s;
                    i1 = 0;
                    // The first M-1 fields each end at a tab. Every field after the first gets
                    // ".jpg" appended.
                    for (k = 0; k < M - 1; k++)
                    {
                        i1 = s1.IndexOf("\t");
                        s2 = s1.Substring(0, i1 - 0);
                        s1 = s1.Substring(i1 + 1);
                        if (k > 0)
                            s = s2 + ".jpg";
                        else
                            s = s2;
                        x.set(s, k);
                    }
                    // After the loop k equals M-1, so the rest of the line fills the last slot.
                    s2 = s1;
                    if (canPrint)
                        appendText("s1 = " + s2 + "\n");
                    s2 = checkString(s2);
                    s = s2 + ".jpg";
                    x.set(s, k);
                }
                catch
                {
                    appendText("abmTemplateTest:  array index out of bound!\n");
                    return false;
                }
            }
            return true;
        }

        string checkString(string sTmp)
        {
            return sTmp.Trim();
        }

        /// <summary>
        /// The same x instance is stored at every index. The loop stops after the first failed
        /// read, but that failed record is still stored.
        /// </summary>
        private bool readArray()
        {
            bool done = true;
            // Err. 20060927
            for (int i = 0; i < N && done != false; i++)
            {
                done = readRecord();
                y.set(x, i);
            }
            // Err.
            return done;
        }
        //
        //--------------------------------------------------------------
        //
        private void printRecord()
        {
            for (int i = 0; i < M; i++)
                appendText("\t" + x.get(i));
            appendText("\n");
        }
        //
        //--------------------------------------------------------------
        //
        private void printArray()
        {
            // x is reused as a cursor here, so it no longer holds the last record read.
            for (int i = 0; i < N; i++)
            {
                x = y.get(i);
                // output "i>"
                appendText("" + i + ">");
                printRecord();
            }
        }
        //
        //--------------------------------------------------------------
        //
        public bool getSWRead()
        {
            bool done = setup();
            if (canPrint)
                appendText("File opend.\n");
            if (!done)
            {
                return done;
            }

            done = readHeader();
            if (canPrint)
                appendText("\nN= " + N + "\n");

            if (!done)
            {
                return done;
            }
            done = readArray();

            if (!done)
            {
                return done;
            }
            if (canPrint)
                printArray();
            done = cleanup();
            if (!done)
            {
                return done;
            }

            if (canPrint)
                appendText("File closed.\n");
            return true;
        }
        //
        //--------------------------------------------------------------
        public bool getSWCompare()
        {
            return getSWRead();
        }
        //
        //--------------------------------------------------------------
        //
        public bool getSWStart(string fn)
        {
            bool done = false;
            if (canPrint)
                appendText("abmMatchList \n");
            // The file name must be set before the read sequence starts, because setup opens
            // sFileName. A blank line is written whether the load succeeds or fails.
            sFileName = fn;
            done = getSWCompare();
            appendText("\n");
            return done;
        }
        // output
        public abmBioLayerBioMatchRecordArray getArray() { return y; }

        // send messge to msg box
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
