using System;
namespace Peldador.TransApplet70.Helper70
{
	//Helper File: open a file with the program the system gives it
	//built on Batch70.abmBioLayerBioFile
	public class abmBioLayerBioFile
	{
		private MessageWindow msg;
			
		public abmBioLayerBioFile(MessageWindow m)
		{
			msg = m;
		}//end of constructor
		
		//open a file
		public bool openFile(string s)
		{
			try{
				System.Diagnostics.Process.Start(s);
			}catch{
				appendText("Open file fails!\n ");
				return false;
			}//end of try
			return true;
		}//end of openFile
		
		private void appendText(string s)
		{
			msg.appendText(s);
		}
	}//end of class
}//end of nameSpace
