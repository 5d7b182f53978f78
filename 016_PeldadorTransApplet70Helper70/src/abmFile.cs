/*
 * Writes one text file through a single StreamWriter: open creates or overwrites it, print and
 * printAll write to it, and outputClose closes it. Every failure is caught and reported to the
 * message window. print, printAll and outputClose must follow a successful open, because until
 * then pfos is null and each of them only reports an error.
 */
using System.IO;
namespace Peldador.TransApplet70.Helper70
{
	//output file: open (create or overwrite), print lines, close
	//built on Utility70.abmFile_delete
	public class abmFile
	{
		MessageWindow msg;
		StreamWriter pfos;

		public abmFile(MessageWindow m)
		{
			msg=m;
		}

		public bool open(string sFile)
		{
			try
			{
				// The false argument means an existing file is overwritten, not appended to.
				pfos=new StreamWriter(sFile,false);
			}
			catch
			{
				appendText("Cannot write to file: "+sFile+"\n");
				return false;
			}
			return true;
		}

		public bool outputClose()
		{
			try
			{
				pfos.Close();
			}
			catch
			{
				appendText("Close File Error! \n");
				return false;
			}

			return true;
		}

		public bool print(string sSave)
		{
			try
			{
				pfos.WriteLine(sSave);
			}
			catch
			{
				appendText("Cannot write to file! \n");
				return false;
			}
			return true;
		}

		public void printAll(string sSave)
		{
			try
			{
				// Writes with no line end and, unlike print, returns nothing, so a failure shows
				// only in the message window.
				pfos.Write(sSave);
			}
			catch
			{
				appendText("Cannot write to file! \n");
			}
		}

		private void appendText(string s) 
		{ 
			msg.appendText(s); 
		}
	}
}
