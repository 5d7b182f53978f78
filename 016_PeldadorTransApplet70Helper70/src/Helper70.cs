/*
 * Wraps one RichTextBox in a single facade. Text output goes through a MessageWindow that writes
 * to the box, and file reads and writes go through a RichTextBoxFileIO that reports exceptions in
 * the same box. Path helpers delegate to BasicFunction, and segment values are passed through to
 * TestSegemntParameter. Because both helpers share the box, a failed file operation replaces any
 * messages already shown.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Peldador.TransApplet70.Helper70
{
	public class  Helper70
	{
		//Class fields;
		private RichTextBox richTextBox1;
		private RichTextBoxFileIO io;
		internal MessageWindow msg;
		TestSegemntParameter testSegemntParameter=new TestSegemntParameter();
		BasicFunction basic=new BasicFunction();
		public Helper70(RichTextBox  richTextBox1a)
		{
			richTextBox1=richTextBox1a;
			// Both helpers get the same control, so file error text overwrites the output written
			// by msg.
			io=new RichTextBoxFileIO(richTextBox1);
			msg=new MessageWindow(richTextBox1);
		}
		public RichTextBox getRichTextBox()
		{
			return richTextBox1;
		}
		public bool setSegementData(int x1,int y1,int w1, int h1,int imageW1,int imageH1)
		{
			return testSegemntParameter.setSegmentData(x1,y1,w1,h1,imageW1,imageH1);
		}
		public int getX() {return  testSegemntParameter.getX();}
		public int getY() {return  testSegemntParameter.getY();}
		public int getW() {return  testSegemntParameter.getW();}
		public int getH() {return  testSegemntParameter.getH();}


		public string getDirectory(string localPath)
		{
			return basic.getDirectory(localPath); 
		}
		public string getFileName(string localPath)
		{
			return basic.getFileName(localPath); 
		}
		public string getIDFromFileName(string localFileName)
		{
			return basic.getIDFromFileName(localFileName);
		}
			//FILE
			public string 	getFile(string sFile)
		{
			return io.getFile(sFile);
		}
			public bool saveFile(string sFile,string sContents)
		{
			return io.saveFile(sFile,sContents);
		}
			/// <summary>
			/// Process.Start on a path hands the file to the application associated with it. Any
			/// exception, such as a missing file, is turned into false instead of being thrown to
			/// the caller.
			/// </summary>
			public bool openFile(string s)
		{
			try
			{
				System.Diagnostics.Process.Start(s);
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		public void appendText(string s)
		{
			msg.appendText(s);
		}
		/// <summary>
		/// Adds "\n" after the text, so repeated calls give one entry per line.
		/// </summary>
		public void appendLine(string s)
		{
			msg.appendText(s+"\n");
		}
		public void setText(string s)
		{
			msg.setText(s);
		}
		public void setLine(string s)
		{
			msg.setText(s+"\n");
		}
		/// <summary>
		/// Reads the control directly rather than MessageWindow's buffer, and the call is not
		/// marshalled to the UI thread.
		/// </summary>
		public string getText()
		{
			return richTextBox1.Text;
		}
	}
	
	public class BasicFunction
	{
		public BasicFunction()
		{
		}
		#region local
		/// <summary>
		/// Strips only the last extension: "scan.v1.txt" gives k=7 and "scan.v1". Because k&gt;0 is
		/// required, ".profile" (k=0) and "readme" (k=-1) come back unchanged.
		/// </summary>
		internal string getIDFromFileName(string fn)
		{
			int k=fn.LastIndexOf('.');
			string fxID;
			if(k>0)
			{	
				fxID=fn.Substring(0,k);
			}
			else
			{
				fxID=fn;
			}
			return fxID;
		}
		internal string  getDirectory(string s)
		{
			// Returns "" for any path that is not an existing file, which includes directories.
			// Otherwise the result ends in a separator, e.g. "C:\data\a.txt" gives "C:\data\".
			if(File.Exists(s)==false) return  "";
			FileInfo fi = new FileInfo(s);
			return fi.DirectoryName+Path.DirectorySeparatorChar;
		}
		internal string getFileName(string s)
		{
			if(File.Exists(s)==false) return "";
			FileInfo fi=new FileInfo(s);
			return fi.Name;
		}
		
		#endregion local
	}
}
