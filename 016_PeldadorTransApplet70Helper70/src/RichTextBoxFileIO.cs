/*
 * Reads or writes a whole text file in one call. On any exception it puts the exception text into
 * the box, replacing its contents, and returns null or false.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Peldador.TransApplet70.Helper70
{
	internal class RichTextBoxFileIO
					{
		private	RichTextBox richTextBox1;
		public RichTextBoxFileIO(RichTextBox r)
			{
				richTextBox1=r;
			}
			public	string 	getFile(string sFile)
			{
				string sContents;
				try
				{
					StreamReader sr = new StreamReader(sFile);
					sContents=sr.ReadToEnd();
					sr.Close();
					return sContents;
				}
				catch(Exception exc)
				{
					richTextBox1.Text=exc.ToString()+"\n";
					return null;
				}
			}
			public	bool saveFile(string sFile,string sContents)
			{
				try
				{
					// Creates the file, or truncates an existing one, before writing.
					StreamWriter sw=new StreamWriter(sFile);
					sw.Write(sContents);
					sw.Close();
					return true;
				}
				catch(Exception exc)
				{
					richTextBox1.Text=exc.ToString()+"\n";
					return false;
				}
			}
		
	}
}
