/*
 * Reads whole text files into sbFile and writes strings to files, reporting failures on the given
 * RichTextBox and returning false. copy loads one file and saves its text to another. open, print
 * and outputClose form a line-writing session on the pfos field, and open must succeed before
 * print is called.
 */
using System.Windows.Forms;
using System.Text;
using System.IO;
namespace Peldador.TransApplet70.Utility70
{
	internal class abmFile_delete
	{
		RichTextBox display3;
		public StringBuilder sb;
		public string sbFile;
		StreamReader fos;
		StreamWriter pfos;

		public abmFile_delete(RichTextBox d)
		{
			display3=d;
		}

		/// <summary>
		/// Overwrites sTo, and a failed read stops before anything is written.
		/// </summary>
		public bool copy(string sFrom,string sTo)
		{
			bool b=Com_recLoad1(sFrom);
			if (!b)
				return false;
			return Com_recSave(sbFile,sTo);
		}


		/// <summary>
		/// Unlike Com_recLoad, the file is opened inside the try, so a missing file is reported as
		/// unreadable and gives false.
		/// </summary>
		public bool Com_recLoad1(string sFileName)
		{
			FileInfo f=new FileInfo(sFileName);
			string sTmp;
			try
			{
				StreamReader fi=f.OpenText();
				sTmp=fi.ReadToEnd();
				fi.Close();
				f=null;
			}
			catch
			{
				appendText("Cannot read from file: "+sFileName+"\n");
				return false;
			}

			sbFile=sTmp;
			return true;
		}

		public bool Com_recLoad(string sFileName)
		{
			if (!File.Exists(sFileName))
			{
				appendText("Cannot find file: "+sFileName+"\n");
				return false;
			}

			FileInfo f=new FileInfo(sFileName);
			StreamReader fi=f.OpenText();
			string sTmp;
			try
			{
				sTmp=fi.ReadToEnd();
				fi.Close();
				f=null;
			}
			catch
			{
				appendText("Cannot read from file: "+sFileName+"\n");
				return false;
			}

			sbFile=sTmp;
			return true;
		}

		/// <summary>
		/// Writes through a local writer and replaces any existing content; the pfos field is not
		/// touched.
		/// </summary>
		public bool Com_recSave(string sSave,string sFile)
		{
			try
			{
				StreamWriter pfos=new StreamWriter(sFile,false);
				pfos.Write(sSave);
				pfos.Close();
			}
			catch
			{
				appendText("Cannot write to file: "+sFile+"\n");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Opens only a file that already exists, and truncates its content at once because append
		/// is false.
		/// </summary>
		public bool open(string sFile)
		{
			if (!File.Exists(sFile))
			{
				appendText("Cannot find file: "+sFile+"\n");
				return false;
			}
			try
			{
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

		public bool intputClose()
		{
			try
			{
				fos.Close();
			}
			catch
			{
				appendText("Close File Error! \n");
				return false;
			}

			return true;
		}

		public void print(string sSave)
		{
			pfos.WriteLine(sSave);
		}

		private void appendText(string s) 
		{ 
			display3.AppendText(s); 
		}

		private void setText(string s) 
		{ 
			display3.Text=s; 
		}
	}
}
