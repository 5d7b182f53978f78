/*
 * Parses a bare file path, with no tab fields, into directory, file name and an ID equal to the
 * file name without its last extension. X, Y, W and H keep their "0" text. The members are
 * protected so a subclass such as abmInputLayerPathNameIDXYWH can call setData and then read each
 * value back.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Peldador.TransApplet70.Input70
{
  /// <summary>
  /// Summary description for pathNameIDXYWH.
  /// </summary>
  class pathNameIDXYWH1
  {
    private bool fileExist;
    private string path="";
    private string name="";
    private string absolutePath="";
    private string ID="";
    private string x="0";
    private string y="0";
    private string w="0";
    private string h="0";
    private string line="";
    private string noFile="NoFile";

    string messsge="";

    public pathNameIDXYWH1()
    {
    }

    void init() 
    {
      path="NoFile";
      name="NoFile";
      absolutePath="NoFile";
      ID="NA";
      x="0";
      y="0";
      w="0";
      h="0";

    }

    /// <summary>
    /// Unlike pathNameIDXYWH, there is no ".\" expansion here; File.Exists resolves a relative path
    /// against the current directory.
    /// </summary>
    protected bool setData(string s) 
    {
      line=s;
      bool flag=process();
      return flag;
    }


    protected bool process() 
    {

      try {
        init();

        absolutePath=line.Trim();
        fileExist=System.IO.File.Exists(absolutePath);
        if(!fileExist) return false;
        path=getDirectory(absolutePath);
        name=getFileName(absolutePath);

        //get ID
        int x=name.LastIndexOf('.');
        // The local x shadows the string field x, so the field keeps "0". Example: "cat.tar.gz"
        // gives ID "cat.tar". A name with no dot makes LastIndexOf return -1, Substring throws,
        // and the catch returns false with ID still "NA" while path and name are already set.
        ID= name.Substring(0,x); 

      } catch(Exception ex){
        appendText(ex.ToString()+"\n");
        return false;
      }
      return true;
    }

    protected string getDirectory(string s) 
    {
      if(!fileExist) return noFile;

      System.IO.FileInfo fi=new FileInfo(s);
      return(fi.DirectoryName+Path.DirectorySeparatorChar);
    }

    protected string getFileName(string s) 
    {
      if(!fileExist) return noFile;

      System.IO.FileInfo fi=new FileInfo(s);
      return(fi.Name);
    }

    protected bool getFileExist() 
    {
      return(fileExist);
    }

    protected string geX() 
    {
      return x;
    }

    protected string getY() 
    {
      return y;
    }

    protected string getW() 
    {
      return w;
    }

    protected string getH() 
    {
      return h;
    }

    protected string getID() 
    {
      return(ID);
    }


    protected string getAbsolutePath() 
    {
      return(absolutePath);
    }

    protected string getName() 
    {
      return(name);
    }

    protected string getPath() 
    {
      return(path);
    }


    void appendText(string s) {
      messsge=s;
    }

    void setText(string s) {
      messsge=s;
    }

  }
}
