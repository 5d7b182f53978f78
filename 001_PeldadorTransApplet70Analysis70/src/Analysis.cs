/*
 * Wraps a RichTextBox-backed message window and forwards each analysis request to an
 * AnalysisLayer, returning that layer's result unchanged. The layer is given this instance, so it
 * can write output back through appendText and setText.
 */
using System.Windows.Forms;

using Peldador.TransApplet70.Helper70;

namespace Peldador.TransApplet70.Analysis70
{
    public class Analysis : I_Analysis
    {
        AnalysisLayer aLayer;
        internal MessageWindow msg;
        /// <summary>
        /// Gates the call-trace line each public method writes before its work; while it is false,
        /// nothing is traced.
        /// </summary>
        bool canPrint = false;
        public Analysis(RichTextBox r)
        {
            msg = new MessageWindow(r);
            // msg is set first, so any output the layer sends back through this instance already
            // has a window to go to.
            aLayer = new AnalysisLayer(this);
        }

        // for project 1
        public bool openFile(string sFileName)
        {
            if( canPrint )
                appendText("openFile ( string sFileName)");
            // Reports success without reading the file or calling the layer.
            return true;
        }
        public bool check(string b1_txt, string matchFile)
        {
            if( canPrint )
                appendText("check (string b1_txt, string matchFile)");
            return aLayer.check(b1_txt, matchFile);
        }
        public bool report(string b1_txt, string matchFile)
        {
            if( canPrint )
                appendText("report (string b1_txt, string matchFile)");
            return aLayer.report(b1_txt, matchFile);
        }
        public bool getThreshold(string b1_txt, string matchFile)
        {
            if( canPrint )
                appendText("getThreshold (string b1_txt, string matchFile)");
            return aLayer.getThreshold(b1_txt, matchFile);
        }
        public bool identification(string b1_txt, string outputFile)
        {
            if( canPrint )
                appendText("identification (string b1_txt, string outputFile)");
            return aLayer.identification(b1_txt, outputFile);
        }


        /// <summary>
        /// Internal so the analysis layer can write through this instance's message window.
        /// </summary>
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
