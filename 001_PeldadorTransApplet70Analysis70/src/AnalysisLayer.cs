/*
 * Front end for four result-analysis jobs. Each job receives two file paths and checks that both
 * exist. If one is missing, it writes "Invalid file" and the path to the shared Analysis object
 * and returns false. Otherwise it writes a heading, builds the matching worker with that Analysis
 * object and runs it once with fixed arguments.
 */
using System.IO;

namespace Peldador.TransApplet70.Analysis70
{
    public class AnalysisLayer
    {

        private Analysis analysis;
        /// <summary>
        /// The Analysis object received here is the message sink for this class, and it is also
        /// handed to every worker the class creates.
        /// </summary>
        public AnalysisLayer(Analysis a1) { analysis = a1; }

        /// <summary>
        /// The output file is checked before the answer file, so only the first missing one is
        /// reported. True means the worker's run call finished, whatever it found in the files.
        /// </summary>
        public bool check(string outputFile, string answerFile)
        {
            if (!File.Exists(outputFile))
            {
                analysis.setText("Invalid file: " + outputFile + "\n");
                return false;
            }
            if (!File.Exists(answerFile))
            {
                analysis.setText("Invalid file: " + answerFile + "\n");
                return false;
            }
            analysis.setText("Checking Template Matching Results!\n");
            abmBioLayerCheck tp = new abmBioLayerCheck(analysis);
            tp.run(0, outputFile, answerFile, 1);
            tp = null;
            return true;
        }
        /// <summary>
        /// Uses the same guard and heading as check, but the report worker does the run.
        /// </summary>
        public bool report(string outputFile, string answerFile)
        {
            if (!File.Exists(outputFile))
            {
                analysis.setText("Invalid file: " + outputFile + "\n");
                return false;
            }
            if (!File.Exists(answerFile))
            {
                analysis.setText("Invalid file: " + answerFile + "\n");
                return false;
            }
            analysis.setText("Checking Template Matching Results!\n");
            abmBioLayerReport tp = new abmBioLayerReport(analysis);
            tp.run(0, outputFile, answerFile, 1);
            tp = null;
            return true;
        }
        /// <summary>
        /// Uses the same guard and heading again, with the threshold worker doing the run.
        /// </summary>
        public bool getThreshold(string outputFile, string answerFile)
        {
            if (!File.Exists(outputFile))
            {
                analysis.setText("Invalid file: " + outputFile + "\n");
                return false;
            }
            if (!File.Exists(answerFile))
            {
                analysis.setText("Invalid file: " + answerFile + "\n");
                return false;
            }
            analysis.setText("Checking Template Matching Results!\n");
            abmBioLayerThreshold tp = new abmBioLayerThreshold(analysis);
            tp.run(0, outputFile, answerFile, 1);
            tp = null;
            return true;
        }

        /// <summary>
        /// The list file comes first in the parameters but is checked second. The run call receives
        /// the files in parameter order, without the leading 0 the other workers get.
        /// </summary>
        public bool identification(string b1_txt, string outputFile)
        {

            if (!File.Exists(outputFile))
            {
                analysis.setText("Invalid file: " + outputFile + "\n");
                return false;
            }
            if (!File.Exists(b1_txt))
            {
                analysis.setText("Invalid file: " + b1_txt + "\n");
                return false;
            }

            analysis.setText("N:N Matching ==> N 1:N Identification!\n");
            NNIdentification nni = new NNIdentification(analysis);
            nni.run(b1_txt, outputFile, 1);
            nni = null;
            return true;
        }
    }
}
