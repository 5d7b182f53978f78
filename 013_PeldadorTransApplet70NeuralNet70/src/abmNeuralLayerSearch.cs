/*
 * Runs neural-network searches on top of abmNeuralLayerSearchLow, using the layer a for training
 * state, filter settings and text output. Each search first runs a step1 check that confirms the
 * needed training and a non-null source, and it stops early if a check fails. findMatch1N and
 * search11 clear and refill the shared field out63 and return that same object. findMatchNM trains
 * on each key in turn and runs findMatch1N against the library list. It writes each key's matches
 * to a text report and to .htm and .html copies, which open creates and close finishes.
 */
using System;
using System.Drawing;
using System.Text;
using Peldador.PolyApplet70;

using Peldador.TransApplet70.Results_1N;

namespace Peldador.TransApplet70.NeuralNet70
{
    internal class abmNeuralLayerSearch : abmNeuralLayerSearchLow
    {
        public abmNeuralLayerSearch(NeuralNetLayer a1)
            : base(a1)
        {
        }

        /// <summary>
        /// Returns out63 on every path, never null; when a check or step2_search fails, the caller
        /// gets the object as it stands after clearing and whatever that step did.
        /// </summary>
        public Results_1N.Results_1N findMatch1N(string[] sDir)
        {
            if (a.canPrint)
            {
                a.appendText("search (  string [] sDir )\n");
            }
            // Clearing first keeps matches from the previous call out of this result, because
            // out63 is one field shared by every search in this object.
            out63.clear();
            bool status = step1_check( sDir );
            if (status == false) { return out63; }
            status = step2_search( sDir );
            if (status == false) { return out63; }
            return out63;
        }

        private void test(string[] sDir)
        {
            for (int m = 0; m < sDir.Length; m++)
            {
                a.appendText(sDir[m] + "\n");
            }
        }

        #region work functions

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: network trained, source not
        /// null, then each filter in TRAINED mode must itself be trained. Progress lines print only
        /// when canPrint is set, but failure messages are always written. An empty array passes,
        /// since only null is rejected.
        /// </summary>
        public bool step1_check(string[] sDir)
        {
            if(a.canPrint)
            {
                a.appendText("1. Check Neural Training\n");
            }
            if (a.isTrained() == false)
            {
                a.appendText(" Please train the neural network first!\n");
                return false;
            }

            if(a.canPrint)
            {
                a.appendText("2. Check Search Dir\n");
            }
            if (sDir == null)
            {
                a.appendText(" Please enter a search cource.\n");
                return false;
            }

            if(a.canPrint)
            {
                a.appendText("3. Check Bio supervised learning\n");
            }
            // A filter blocks the search only when its mode is TRAINED; in any other mode an
            // untrained filter is accepted.
            if (a.bf70.getBioFilterMode() == a.a.TRAINED && a.bf70.isTrained() == false)
            {
                a.appendText("Your setting requires BioFilter to be trained! \n");
                return false;
            }
            if(a.canPrint)
            {
                a.appendText("4. Check neural filter supervised learning\n");
            }
            if(a.nf70.getNeuralFilterMode() == a.a.TRAINED && a.nf70.isTrained() == false)
            {
                a.appendText("Your setting requires NeuralFilter to be trained! \n");
                return false;
            }
            return true;
        }


        /// <summary>
        /// Same flow as findMatch1N for a single bitmap: clear out63, check, run step2_search11,
        /// and return out63 either way.
        /// </summary>
        public Results_1N.Results_1N search11(Bitmap img)
        {
            if (a.canPrint)
            {
                a.appendText("search (  string [] sDir )\n");
            }
            out63.clear();
            bool status = step1_check11(img);
            if (status == false) { return out63; }
            status = step2_search11(img);
            if (status == false) { return out63; }
            return out63;
        }

        public bool step1_check11(Bitmap img)
        {
            if (a.canPrint)
            {
                a.appendText("1.1 Check Neural Training\n");
            }
            if (a.isTrained() == false)
            {
                a.appendText(" Please train the neural network first!\n");
                return false;
            }

            if(a.canPrint)
            {
                a.appendText("1.2. Check Search source\n");
            }
            if (img == null)
            {
                a.appendText(" Please enter a search cource.\n");
                return false;
            }

            if (a.canPrint)
            {
                a.appendText("1.3. Check Bio supervised learning\n");
            }
            if (a.bf70.getBioFilterMode() == a.a.TRAINED && a.bf70.isTrained() == false)
            {
                a.appendText("Your setting requires BioFilter to be trained! \n");
                return false;
            }
            if (a.canPrint)
            {
                a.appendText("1.4. Check neural filter supervised learning\n");
            }
            if (a.nf70.getNeuralFilterMode() == a.a.TRAINED && a.nf70.isTrained() == false)
            {
                a.appendText("Your setting requires NeuralFilter to be trained! \n");
                return false;
            }
            return true;
        }


        /// <summary>
        /// Unlike step1_check there is no isTrained test, because step2_searchNM trains the network
        /// on each key before searching; both lists must be non-null, and the filter checks are the
        /// same.
        /// </summary>
        public bool step1_checkNM(string[] keyList, string[] libraryList)
        {
            if (a.canPrint)
            {
                a.appendText("1.1 Check Neural Training\n");
            }
            if (a.canPrint)
            {
                a.appendText("1.2. Check Search Dir\n");
            }
            if (keyList == null)
            {
                a.appendText(" Please enter a search cource.\n");
                return false;
            }

            if (libraryList == null)
            {
                a.appendText(" Please enter a search cource.\n");
                return false;
            }

            if (a.canPrint)
            {
                a.appendText("3. Check Bio supervised learning\n");
            }
            if(a.bf70.getBioFilterMode() == a.a.TRAINED && a.bf70.isTrained() == false)
            {
                a.appendText("Your setting requires BioFilter to be trained! \n");
                return false;
            }
            if(a.canPrint)
            {
                a.appendText("4. Check neural filter supervised learning\n");
            }
            if(a.nf70.getNeuralFilterMode() == a.a.TRAINED && a.nf70.isTrained() == false)
            {
                a.appendText("Your setting requires NeuralFilter to be trained! \n");
                return false;
            }
            return true;
        }

        #endregion

        #region NM low level function

        /// <summary>
        /// Writes the key, then a path-plus-name line and a score for each match, then a blank line
        /// to separate keys; it always returns true.
        /// </summary>
        private bool step5_reportNM(string key, Results_1N.Results_1N results)
        {
            appendText1(key);
            for (int m = 0; m < results.getNumberOfMatches(); m++)
            {
                appendText1(results.getImagePath(m) + results.getImageName(m));
                appendText2(results.getScore(m));
            }
            appendText1("");
            return true;
        }


        /// <summary>
        /// Opens three outputs from one name: fnb as given through abmf, and the same name with its
        /// last extension replaced by .htm and .html through abmf1 and abmf2, each started with
        /// html and body tags. For example, out.txt gives out.htm and out.html. fnb must contain a
        /// dot, because LastIndexOf otherwise returns -1 and Substring throws. It returns false at
        /// the first file that fails to open.
        /// </summary>
        private bool open(string fnb)
        {
            bool status = false;
            status = abmf.open(fnb);
            if (status == false) { return false; }

            int p = fnb.LastIndexOf(".");
            string fna;

            fna = fnb.Substring(0, p) + ".htm";
            status = abmf1.open(fna);
            if (status == false) { return false; }

            abmf1.print("<html>");
            abmf1.print("<body>");

            
            fna = fnb.Substring(0, p) + ".html";
            status = abmf2.open(fna);
            if (status == false) { return false; }

            abmf2.print("<html>");
            abmf2.print("<body>");

            return true;
        }

        /// <summary>
        /// Closes all three outputs even if one fails, writing the closing tags first; the result
        /// is true only when all three closes succeed.
        /// </summary>
        private bool close()
        {
            bool a1, a2, a3;
            a1 = abmf.outputClose();

            abmf1.print("</body>");
            abmf1.print("</html>");
            a2 = abmf1.outputClose();

            abmf2.print("</body>");
            abmf2.print("</html>");
            a3 = abmf2.outputClose();

            if (a1 == true && a2 == true && a3 == true)
            {
                return true;
            }
            return false;
        }

        private bool step2_searchNM(string[] keyList, string[] libraryList, string fnb)
        {
            bool status = false;

            a.setText("NeuralNet Filter Matching:\n Query Set + Target Set...\n");
            sb = new StringBuilder();

            status = open(fnb);
            // After a failed open, close is still called so that any outputs that did open get
            // closed; its result is ignored and false is returned.
            if (status == false) 
            {
                status = close();
                return false; 
            }

            

            try
            {
                // For each key, the network is trained on it, and only if that succeeds is the
                // library searched with findMatch1N, which checks again and clears out63 each
                // time. Keys whose training fails, or whose result status is false, are left out
                // of the report without stopping the loop.
                for (int i = 0; i < keyList.Length; i++)
                {
                    status = a.train(keyList[i]);
                    if (status == true)
                    {
                        Results_1N.Results_1N r = findMatch1N(libraryList);

                        if (r.getStatus() == true)
                        {
                            step5_reportNM(keyList[i], r);
                        }
                    }

                }


            }
            catch (Exception exp)
            {
                // An exception from training, searching or reporting stops the whole run and
                // returns false after its text is written out.
                a.appendText(exp.ToString() + "\n");
                return false;
            }

            // The generated message is written before close, so it appears even if closing then
            // fails.
            a.appendText(fnb + " generated!\n");
            status = close();
            if (status == false) { return false; }

            return true;
        }

        /// <summary>
        /// Entry point for key-set-against-library matching: it validates both lists, then runs
        /// step2_searchNM, which writes the report to c1File and its .htm and .html siblings. It
        /// returns true only if both steps succeed.
        /// </summary>
        public bool findMatchNM(string[] keyList, string[] libraryList, string c1File)
        {

            if (a.canPrint)
            { 
                a.appendText("findMatchNM (string [] fileList1, string [] fileList2, string c1File)");
            }
            bool status = false;
            status = step1_checkNM(keyList, libraryList);
            if (status == false) { return false; }

            status = step2_searchNM(keyList, libraryList, c1File);
            if (status == false) { return false; }
            return true;
        }


        /// <summary>
        /// Same as the other step2_searchNM, except that each key is trained only on the rectangle
        /// x, y, w, h of its image.
        /// </summary>
        private bool step2_searchNM(string[] keyList, string[] libraryList, int x, int y, int w, int h, string fnb)
        {
            bool status = false;

            a.setText("NeuralNet Filter Matching:\n Query Set + Target Set...\n");
            sb = new StringBuilder();

            status = open(fnb);
            if (status == false) 
            {
                status = close();
                return false; 
            }



            try
            {
                for (int i = 0; i < keyList.Length; i++)
                {
                    status = a.train(keyList[i], x, y, w, h);
                    if (status == true)
                    {
                        Results_1N.Results_1N r = findMatch1N(libraryList);

                        if (r.getStatus() == true)
                        {
                            step5_reportNM(keyList[i], r);
                        }
                    }

                }


            }
            catch (Exception exp)
            {
                a.appendText(exp.ToString() + "\n");
                return false;
            }

            a.appendText(fnb + " generated!\n");
            status = close();
            if (status == false) { return false; }

            return true;
        }

        /// <summary>
        /// Rectangle variant of findMatchNM: it runs the same checks and passes x, y, w, h through
        /// to the training of each key.
        /// </summary>
        public bool findMatchNM(string[] keyList, string[] libraryList, int x, int y, int w, int h, string c1File)
        {

            if (a.canPrint)
            {
                a.appendText("findMatchNM (string [] fileList1, string [] fileList2, string c1File)");
            }
            bool status = false;
            status = step1_checkNM(keyList, libraryList);
            if (status == false) { return false; }

            status = step2_searchNM(keyList, libraryList, x, y, w, h, c1File);
            if (status == false) { return false; }
            return true;
        }
        #endregion
    }
}
