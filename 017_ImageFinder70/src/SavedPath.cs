using System.IO;

namespace ImageFinder70
{
    /// <summary>
    /// Library and result files keep image paths relative to the working folder
    /// ('.' + separator + name, as pathNameIDXYWH reads them): relToAbs makes them absolute.
    /// </summary>
    internal class SavedPath
    {
        internal string relToAbs(string s)
        {
            s = s.Trim();
            if (s.Length == 0 || Path.IsPathRooted(s)) return s;
            return Path.GetFullPath(s);
        }
    }
}
