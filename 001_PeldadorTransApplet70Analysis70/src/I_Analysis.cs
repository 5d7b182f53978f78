using System.Windows.Forms;
namespace Peldador.TransApplet70.Analysis70
{
    /// <summary>
    /// interface of Analysis.
    /// </summary>
    public interface I_Analysis
    {
        bool openFile(string sFileName);
       bool check(string b1_txt, string matchFile);
        bool report(string b1_txt, string matchFile);
        bool getThreshold(string b1_txt, string matchFile);
        bool identification(string b1_txt, string outputFile);

    } // end of interface

} // end of namespace
