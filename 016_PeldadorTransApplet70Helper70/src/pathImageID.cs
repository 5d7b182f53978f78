/*
 * Splits a path into its directory, file name and ID (the name without its last extension) once,
 * in the constructor, and exposes them through getters. Each helper returns "NoFile" when the file
 * does not exist, so fileExist must be set before the helpers are called.
 */
using System;
using System.IO;
namespace Peldador.TransApplet70.Helper70
{
	internal class pathImageID
	{
		#region variables
		//Fields of the class;
		private string path="NA";
		private string name="NA";
		private string ID="0000";
		private bool fileExist=true;
		private string noFile="NoFile";
		#endregion variables
		#region constructors
		public pathImageID(string s,string ID1)
		{
			// Must come first, since getDirectory, getFileName and getIDFromFileName all read
			// fileExist.
			fileExist=File.Exists(s);
			path=getDirectory(s);
			name=getFileName(s);
			ID=ID1;
		}

		public pathImageID(string s)
		{
			fileExist=File.Exists(s);
			path=getDirectory(s);
			name=getFileName(s);
			// For a missing file, name and ID both become "NoFile".
			ID=getIDFromFileName(name);
		}
		#endregion constructors
		#region localMethods
		private string  getDirectory(string s)
		{
			if(fileExist==false) return noFile;
			FileInfo fi = new FileInfo(s);
			// Always appends a backslash, e.g. "C:\img\a.png" gives "C:\img\".
			return fi.DirectoryName+"\\";
		}
		private string getFileName(string s)
		{
			if(fileExist==false) return noFile;
			FileInfo fi=new FileInfo(s);
			return fi.Name;
		}
		
		#endregion localMethods
		#region methods
		private string getIDFromFileName(string fn)
		{
			if(fileExist==false) return noFile;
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
		#endregion methods
		#region getters
		public  bool getFileExist()
		{
			return fileExist;
		}
		public  string getPath()
		{
			return path;
		}
		public  string getName()
		{
			return name;
		}
		public  string getID()
		{
			return ID;
		}
		#endregion getters
	}
}
