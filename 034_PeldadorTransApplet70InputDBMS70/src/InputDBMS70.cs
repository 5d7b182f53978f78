using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Data.Odbc;

namespace Peldador.TransApplet70.InputDBMS70
{
  /// <summary>
  /// Summary description for InputDBMS70.
  /// The image list of a database query: a Microsoft Access (.mdb) file and an SQL query.
  /// Whole images: each row holds the absolute path of an image, then its ID if given.
  /// Segments: each row holds path, ID, x, y, w, h (the order of a segment-list line).
  /// The query runs through ODBC: on Windows the Microsoft Access driver; where the OS is
  /// not Windows, the MS Access engine is a host these machines lack and the SQLite3 ODBC
  /// driver (Debian's unixodbc and libsqliteodbc) stands in for it, reading the .mdb file
  /// as an SQLite database.
  /// </summary>
  public class InputDBMS70
  {
    internal Peldador.TransApplet70.Helper70.Helper70 f;

    string[] imageAbsolutePath;
    string[] imageID;
    string[] imageName;
    string[] imagePath;
    string[] imageX;
    string[] imageY;
    string[] imageW;
    string[] imageH;

    public InputDBMS70(RichTextBox display1)
    {
      f=new Peldador.TransApplet70.Helper70.Helper70(display1);
    }

    public bool isDBMSFile(string s) 
    {
      if(s==null) return false;
      if(!File.Exists(s)) return false;
      return(Path.GetExtension(s).ToLower().CompareTo(".mdb")==0);
    }

    string getConnectionString(string sFile) 
    {
      if(Environment.OSVersion.Platform==PlatformID.Win32NT) {
        return("Driver={Microsoft Access Driver (*.mdb)};Dbq="+sFile+";");
      } else {
        return("Driver=SQLite3;Database="+sFile+";");
      }
    }

    DataTable getTable(string sFile, string sSQL) 
    {
      DataTable dt=new DataTable();
      OdbcConnection con=new OdbcConnection(getConnectionString(sFile));
      try {
        con.Open();
        OdbcDataAdapter da=new OdbcDataAdapter(sSQL, con);
        da.Fill(dt);
      } finally {
        con.Close();
      }
      return dt;
    }

    public bool setDBMS(string sFile, string sSQL) 
    {
      try {
        DataTable dt=getTable(sFile, sSQL);
        int n=dt.Rows.Count;
        string[] sPath=new string[n];
        string[] sID=new string[n];
        string[] sName=new string[n];
        string[] sDir=new string[n];
        string[] s0=new string[n];
        for(int i=0; i<n; i++) {
          DataRow r=dt.Rows[i];
          sPath[i]=r[0].ToString().Trim();
          sName[i]=f.getFileName(sPath[i]);
          sDir[i]=f.getDirectory(sPath[i]);
          if(dt.Columns.Count>1) {
            sID[i]=r[1].ToString().Trim();
          } else {
            sID[i]=f.getIDFromFileName(Path.GetFileName(sPath[i]));
          }
          s0[i]="0";
        }
        imageAbsolutePath=sPath;
        imageID=sID;
        imageName=sName;
        imagePath=sDir;
        imageX=s0;
        imageY=s0;
        imageW=s0;
        imageH=s0;
      } catch (Exception ex) {
        f.appendText("Database: "+ex.Message+"\n");
        return false;
      }
      return true;
    }

    public bool setDBMSSegment(string sFile, string sSQL) 
    {
      try {
        DataTable dt=getTable(sFile, sSQL);
        int n=dt.Rows.Count;
        string[] sPath=new string[n];
        string[] sID=new string[n];
        string[] sName=new string[n];
        string[] sDir=new string[n];
        string[] sX=new string[n];
        string[] sY=new string[n];
        string[] sW=new string[n];
        string[] sH=new string[n];
        Peldador.TransApplet70.Input70.pathNameIDXYWH p=new Peldador.TransApplet70.Input70.pathNameIDXYWH();
        for(int i=0; i<n; i++) {
          DataRow r=dt.Rows[i];
          string line=r[0]+"\t"+r[1]+"\t"+r[2]+"\t"+r[3]+"\t"+r[4]+"\t"+r[5];
          if(!p.setData(line)) {
            f.appendText("Invalid segment row (path, ID, x, y, w, h): "+line+"\n");
            return false;
          }
          sPath[i]=p.getAbsolutePath();
          sID[i]=p.getID();
          sName[i]=p.getName();
          sDir[i]=p.getPath();
          sX[i]=""+p.geX();
          sY[i]=""+p.getY();
          sW[i]=""+p.getW();
          sH[i]=""+p.getH();
        }
        imageAbsolutePath=sPath;
        imageID=sID;
        imageName=sName;
        imagePath=sDir;
        imageX=sX;
        imageY=sY;
        imageW=sW;
        imageH=sH;
      } catch (Exception ex) {
        f.appendText("Database segment: "+ex.Message+"\n");
        return false;
      }
      return true;
    }

    public string[] getAbsolutePath() 
    {
      return(imageAbsolutePath);
    }

    public string[] getID() 
    {
      return(imageID);
    }

    public string[] getName() 
    {
      return(imageName);
    }

    public string[] getPath() 
    {
      return(imagePath);
    }

    public string[] getX() 
    {
      return(imageX);
    }

    public string[] getY() 
    {
      return(imageY);
    }

    public string[] getW() 
    {
      return(imageW);
    }

    public string[] getH() 
    {
      return(imageH);
    }
  }
}
