using System.IO;

namespace ImageFinder70
{
    /// <summary>
    /// Video and live-video settings: the folder a video file is split into, and the play interval.
    /// </summary>
    internal class GuiVideoLiveParameters
    {
        internal string imageOutputFolder;
        internal int interval;

        internal GuiVideoLiveParameters(string folder, int interval1)
        {
            imageOutputFolder = folder;
            interval = interval1;
        }
    }
}
