// STAND-IN: the live camera behind the LiveVideo source (mode 7). The capture host the program
// used (a Windows video-capture driver) is not on these machines, so this plain stand-in only lets the
// window's live-video buttons run: it finds no camera and shows nothing.
using System.Windows.Forms;

namespace Peldador.LiveVideo63
{
    public class LiveVideo
    {
        RichTextBox display;

        public LiveVideo(RichTextBox display1)
        {
            display = display1;
        }

        public bool initialization()
        {
            display.AppendText("Live video: no camera on this machine (stand-in).\n");
            return false;
        }

        public bool attach()
        {
            return false;
        }

        public bool detach()
        {
            return true;
        }
    }
}
