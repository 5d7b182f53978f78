/*
 * Shows text in a RichTextBox or on the console and keeps a copy in a StringBuilder. appendText
 * and setText update the buffer first, then write to the box through private methods that re-call
 * themselves on the control's thread when needed. If the box write throws, the text goes to the
 * console instead. The parameterless constructor selects console mode, where PrintConsoleMessage
 * controls whether anything is printed.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace Peldador.TransApplet70.Helper70
{
	public class MessageWindow
	{
		/// <summary>
		/// Holds all text written since the last setText; getConsoleMessage returns it.
		/// </summary>
		StringBuilder consoleMessage;
		private delegate void AppendTextCallback(string text);
		private delegate void SetTextCallback(string text);
		public RichTextBox display3;
		bool isWindowsVersion=true;
		bool printConsoleMessage=true;
		public MessageWindow()
		{
			isWindowsVersion=false;
			consoleMessage=new StringBuilder();
		}
		public MessageWindow(RichTextBox dis)
		{
			display3=dis;
			isWindowsVersion=true;
			consoleMessage=new StringBuilder();
		}

		public  bool IsWindowsVersion
		{
			set { isWindowsVersion=value;}
			get { return isWindowsVersion;}
		}
		public  bool PrintConsoleMessage
		{
			set { printConsoleMessage=value;}
			get { return printConsoleMessage;}
		}
		public string getConsoleMessage()
		{
			return consoleMessage.ToString();
		}
		public void ReFresh()
		{
			
		}
		
		
		public  void appendText(string s)
		{
			consoleMessage.Append(s);
			if(isWindowsVersion)
			{
				// The fallback prints even when printConsoleMessage is false, e.g. when display3
				// is null.
				try{ AppendText(s);}catch{Console.Write(s);}
			}
			else
			{
				if(printConsoleMessage)Console.Write(s); 

			}
		}
		public void setText(string s)
		{
			// setText drops the earlier buffer, so the buffer matches what the box shows.
			consoleMessage=new StringBuilder();
			consoleMessage.Append(s);
			if(isWindowsVersion)
			{
				try{SetText(s);}catch{Console.Write("RichtextBox error: "+s); }
			}
			else
			{
				if(printConsoleMessage)  Console.Write(s);

			}
		}
		
		private void AppendText(string text)
		{
			// From a non-UI thread, Invoke runs this same method on the control's thread and
			// blocks until it finishes; on that second pass InvokeRequired is false.
			if (display3.InvokeRequired) 
			{
				AppendTextCallback r = new AppendTextCallback(AppendText);
				object[] pList = new object[] { text };
				display3.Invoke(r, pList);
			}
			else
			{
				display3.AppendText(text);
				// Forces an immediate repaint, so appended text appears even while the UI thread
				// stays busy.
				display3.Refresh();
			}
		}
		private void SetText(string text)
		{
			
			if (display3.InvokeRequired) 
			{
				SetTextCallback r = new SetTextCallback(SetText);
				object[] pList = new object[] { text };
				display3.Invoke(new SetTextCallback(SetText), pList);
			}
			else
			{
				display3.Text=text;
			}
		}
		
		
	}
}
