using System.Windows.Forms;

namespace Peldador.TransApplet70.EntryPoint70
{
    /// <summary>
    /// The engine the window drives: Dos70 holds every TransApplet70 component
    /// (input, pre-processing, processing, reduction, signature, unsupervised,
    /// BioFilter, Neural Filter, Neural Net, library, counting, tracking, analysis, batch).
    /// </summary>
    public class EntryPoint70 : Dos70.Dos70
    {
        public EntryPoint70(RichTextBox display1) : base(display1)
        {
        }
    }
}
