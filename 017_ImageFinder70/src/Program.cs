using System;
using System.Windows.Forms;

namespace ImageFinder70
{
    internal static class Program
    {
        /// <summary>
        /// The start of ImageFinder70: its window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
