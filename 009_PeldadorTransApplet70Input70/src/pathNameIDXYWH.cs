/*
 * Parses one tab-delimited line of the form absolute path, ID, X, Y, W, H into fields that the
 * getters return. setData first expands a leading ".\" against the current directory, then process
 * resets all fields and reads the fields in order. Any missing tab, nonexistent file or
 * non-integer number makes process return false, leaving the fields parsed so far and defaults for
 * the rest.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Peldador.TransApplet70.Input70
{
  /// <summary>
  /// Summary description for pathNameIDXYWH.
  /// </summary>
  class pathNameIDXYWH
  {
    private int x=0;
    private int y=0;
    private int w=0;
    private int h=0;
    private bool fileExist;
    private string path="";
    private string name="";
    private string absolutePath="";
    private string ID="";
    private string line="";
    private char delimiter='\t';
    private string noFile="NoFile";

    string messsge="";

    public pathNameIDXYWH()
    {
    }

    /// <summary>
    /// The prefix is expanded only when the line is longer than two characters, so ".\" on its own
    /// is left as it is.
    /// </summary>
    public bool setData(string s) 
    {
      line=s;
      string s2=line;
      if(s2.Length>2) {
        string s1=s2.Substring(0,2);
        if(s1.CompareTo(".\\")==0 || s1.CompareTo("."+Path.DirectorySeparatorChar)==0) {
          string d=System.IO.Directory.GetCurrentDirectory();
          string s3=s2.Substring(2,s2.Length-2);
          line=Path.Combine(d,s3);
        }
      }
      bool flag=process();
      return flag;
    }

    bool process() 
    {
      int a=0;
      int b=0;
      string s="";
      string sLine=line;

      try {
        init();
        // IndexOf returns -1 when no tab remains, which is below a (0) and stops parsing. Example:
        // "C:\img\a.jpg\t7\t10\t20\t30\t40" gives ID "7", x 10, y 20, w 30 and h 40.
        b=sLine.IndexOf(delimiter);
        if(b<a) return false;
        s=sLine.Substring(0,b);
        sLine=sLine.Substring(b+1);

        absolutePath=s.Trim();
        fileExist=System.IO.File.Exists(absolutePath);
        if(!fileExist) return false;
        path=getDirectory(absolutePath);
        name=getFileName(absolutePath);

        b=sLine.IndexOf(delimiter);
        if(b<a) return false;
        s=sLine.Substring(0,b);
        sLine=sLine.Substring(b+1);
        ID=s.Trim();

        b=sLine.IndexOf(delimiter);
        if(b<a) return false;
        s=sLine.Substring(0,b);
        sLine=sLine.Substring(b+1);
        try {
          x=int.Parse(s.Trim());
        } catch {
          return false;
        }

        b=sLine.IndexOf(delimiter);
        if(b<a) return false;
        s=sLine.Substring(0,b);
        sLine=sLine.Substring(b+1);
        try {
          y=int.Parse(s.Trim());
        } catch {
          return false;
        }

        b=sLine.IndexOf(delimiter);
        if(b<a) return false;
        s=sLine.Substring(0,b);
        sLine=sLine.Substring(b+1);
        try {
          w=int.Parse(s.Trim());
        } catch {
          return false;
        }
        // H takes the entire remainder, so a trailing tab or a seventh field makes int.Parse fail
        // and the line is rejected.
        s=sLine;
        try {
          h=int.Parse(s.Trim());
        } catch {
          return false;
        }

      } catch {
        appendText(" a = "+a+" b = "+b+"\n");
        return false;
      }
      return true;
    }

    /// <summary>
    /// A separator is appended so that path followed by name re-forms the full file path, for
    /// example "C:\img\" and "a.jpg".
    /// </summary>
    string getDirectory(string s) 
    {
      if(!fileExist) return noFile;

      System.IO.FileInfo fi=new FileInfo(s);
      return(fi.DirectoryName+Path.DirectorySeparatorChar);
    }

    string getFileName(string s) 
    {
      if(!fileExist) return noFile;

      System.IO.FileInfo fi=new FileInfo(s);
      return(fi.Name);
    }

    void init() 
    {
      path="NoFile";
      name="NoFile";
      absolutePath="NoFile";
      ID="NA";
      x=0;
      y=0;
      w=0;
      h=0;
    }

    public bool getFileExist() 
    {
      return(fileExist);
    }

    public int geX() 
    {
      return x;
    }

    public int getY() 
    {
      return y;
    }

    public int getW() 
    {
      return w;
    }

    public int getH() 
    {
      return h;
    }

    public string getID() 
    {
      return(ID);
    }


    public string getAbsolutePath() 
    {
      return(absolutePath);
    }

    public string getName() 
    {
      return(name);
    }

    public string getPath() 
    {
      return(path);
    }


    /// <summary>
    /// Both message methods overwrite messsge, so only the latest message is kept.
    /// </summary>
    void appendText(string s) {
      messsge=s;
    }

    void setText(string s) {
      messsge=s;
    }

  }
}
