/*
 * Loads lists of images from a folder, a folder tree, a list file, a segmented list file, or an
 * Access database queried with SQL. Each public loader passes the request to a sub-object of
 * abmil, or to indb70 for databases, and then checks a status flag. On success it stores the
 * absolute paths with ID, name, path, X, Y, W and H columns in abmil.abmarrays and returns the
 * paths. The getID through getH accessors read those columns back, so they only make sense after a
 * loader has succeeded. The internal set and get methods pass straight through to abmil and its
 * sub-objects.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Data.OleDb;

namespace Peldador.TransApplet70.Input70
{
  /// <summary>
  /// Summary description for Input70.
  /// </summary>
  public class Input70:I_Input
  {
    /// <summary>
    /// abmInputLayerFile also uses this field, through its Input70 reference, to pass status text
    /// while it validates a list file.
    /// </summary>
    internal Peldador.TransApplet70.Helper70.Helper70 f;
    internal RichTextBox display3;
    /// <summary>
    /// Holds the per-source sub-objects (abmtr, abmsr, abmfi, abmfiseg, abmfi2, abmls) and the
    /// abmarrays column store; it is built with a reference to this instance.
    /// </summary>
    internal abmInputLayer abmil;
    public Peldador.TransApplet70.InputDBMS70.InputDBMS70 indb70;
    internal abmInputLayerImageFormat abmif=new abmInputLayerImageFormat();

    /// <summary>
    /// The same text box is handed to both the helper and the database input object, so text from
    /// both goes to one control.
    /// </summary>
    public Input70(RichTextBox display1)
    {
      display3=display1;
      init();
    }


    /// <summary>
    /// The helper and indb70 are created before abmil, so when abmil's constructor receives this
    /// instance those two fields are already set.
    /// </summary>
    void init() 
    {
      f=new Peldador.TransApplet70.Helper70.Helper70(display3);
      indb70=new Peldador.TransApplet70.InputDBMS70.InputDBMS70(display3);
      abmil=new abmInputLayer(this);
    }

    internal void setKeySegment(string s) 
    {
      abmil.abmtr.setKeySegment(s);
    }

    /// <summary>
    /// The result is either the training file name or a fixed error message, so callers should test
    /// getKeySegmentStatus rather than the string.
    /// </summary>
    internal string getKeySegment() 
    {
      if(abmil.getTrainFileNameStatus()) {
        return(abmil.getTrainFileName());
      } else {
        return ("Invalid key image!");
      }
    }

    internal bool getKeySegmentStatus() 
    {
      return(abmil.getTrainFileNameStatus());
    }


    internal void setSearchDir(string s) 
    {
      abmil.abmsr.setSearchDir(s);
    }

    internal string getSearchDir() 
    {
      return(abmil.getSearchDirName());
    }

    internal bool getSearchDirStatus() 
    {
      return(abmil.getSearchDirNameStatus());
    }

    internal string[] getSearchDirFiles() 
    {
      return(abmil.getSeachDirList());
    }

    internal void setFileInput(string s) 
    {
      abmil.abmfi.setFileInput(s);
    }

    internal string getFileInput() 
    {
      return(abmil.getFileInputName());
    }

    internal void setFileInputSegmented(string s) 
    {
      abmil.abmfiseg.setFileInput(s);
    }

    internal string getFileInputSegmented() 
    {
      return(abmil.getFileInputName());
    }

    internal bool getFileInputStatus() 
    {
      return(abmil.getFileInputNameStatus());
    }

    internal string[][] getFileInputList() 
    {
      return(abmil.getFileInputList());
    }

    internal string[] getFileInputListCollaped() 
    {
      return(abmil.getFileInputListCollaped());
    }

    /// <summary>
    /// These _Path, _Name, _ID, _X, _Y, _W and _H pairs expose the per-block arrays held by
    /// abmil.abmfiseg. Each comes either as a jagged array or, after abmil.getListCollaped, as a
    /// one-dimensional array, which is the form getFileSegmentList stores.
    /// </summary>
    internal string[][] getFileInputList_Path() 
    {
      return(abmil.abmfiseg.blocksPath);
    }

    internal string[] getFileInputListCollaped_Path() 
    {
      return(abmil.getListCollaped(abmil.abmfiseg.blocksPath));
    }

    internal string[][] getFileInputList_Name() 
    {
      return(abmil.abmfiseg.blocksName);
    }

    internal string[] getFileInputListCollaped_Name() 
    {
      return(abmil.getListCollaped(abmil.abmfiseg.blocksName));
    }

    internal string[][] getFileInputList_ID() 
    {
      return(abmil.abmfiseg.blocksID);
    }

    internal string[] getFileInputListCollaped_ID() 
    {
      return(abmil.getListCollaped(abmil.abmfiseg.blocksID));
    }

    internal int[][] getFileInputList_X() 
    {
      return(abmil.abmfiseg.blocksX);
    }

    internal int[] getFileInputListCollaped_X() 
    {
      return(abmil.getListCollaped(abmil.abmfiseg.blocksX));
    }


    internal int[][] getFileInputList_Y() 
    {
      return(abmil.abmfiseg.blocksY);
    }

    internal int[] getFileInputListCollaped_Y() 
    {
      return(abmil.getListCollaped(abmil.abmfiseg.blocksY));
    }


    internal int[][] getFileInputList_W() 
    {
      return(abmil.abmfiseg.blocksW);
    }

    internal int[] getFileInputListCollaped_W() 
    {
      return(abmil.getListCollaped(abmil.abmfiseg.blocksW));
    }


    internal int[][] getFileInputList_H() 
    {
      return(abmil.abmfiseg.blocksH);
    }

    internal int[] getFileInputListCollaped_H() 
    {
      return(abmil.getListCollaped(abmil.abmfiseg.blocksH));
    }


    internal void setFileInputBio2(string s) 
    {
      abmil.abmfi2.setFileInput(s);
    }

    internal string getFirstImageDir() 
    {
      return(abmil.getSearchDirFirst());
    }

    internal string getNextImageDir() 
    {
      return(abmil.getSearchDirNext());
    }

    internal string getPreviousImageDir() 
    {
      return(abmil.getSearchDirPrevious());
    }

    internal string getFirstImageLongDir() 
    {
      return(abmil.getFirstImageLongDir());
    }

    internal string getNextImageLongDir() 
    {
      return(abmil.getNextImageLongDir());
    }

    internal string getPreviousImageLongDir() 
    {
      return(abmil.getPreviousImageLongDir());
    }

    internal string getFirstImageFile() 
    {
      return(abmil.getFileInputFirst());
    }

    internal string getNextImageFile() 
    {
      return(abmil.getFileInputNext());
    }

    internal string getPreviousImageFile() 
    {
      return(abmil.getFileInputPrevious());
    }



    internal void setLongSearchDir(string s) 
    {
      abmil.abmls.setLongSearchDir(s);
    }

    internal string getLongSearchDir() 
    {
      return(abmil.getLongSearchDirName());
    }

    internal bool getLongSearchDirStatus() 
    {
      return(abmil.getLongSearchDirNameStatus());
    }

    internal string[] getLongSearchDirList() 
    {
      return(abmil.getLongSearchDirList());
    }

    internal string[][] getLongSeachDirFileList() 
    {
      return(abmil.getLongSeachDirFileList());
    }

    internal string[] getLongSeachDirFileListCollaped() 
    {
      return(abmil.getLongSeachDirFileListCollaped());
    }


    /// <summary>
    /// The file is opened before the try block, so a missing or unopenable file throws to the
    /// caller. Only a failure while reading is caught, reported through f, and turned into an empty
    /// string.
    /// </summary>
    internal string showFile(string sFileName) 
    {
      FileInfo fi=new FileInfo(sFileName);

      StreamReader sr=fi.OpenText();
      try {
        string s=sr.ReadToEnd();
        sr.Close();
        fi=null;
        return(s);
      } catch {
        f.setText("Cannot read from file: "+sFileName+"\n");
        return ("");
      }
    }

    public string getInfomation()
    {
      return("Peldador.TransApplet");
    }

    public string toString()
    {
      return("http://peldador.example");
    }

    #region Impolement Folder Layer In63
    /// <summary>
    /// The loaders follow one pattern: set the source, check its status flag, fetch the path list,
    /// then hand it to setAbsoluetPath, which derives the other columns from each path. A failed
    /// status returns null before abmarrays is touched, so columns from an earlier successful load
    /// stay in place.
    /// </summary>
    public string [] getDirList(string cDir) 
    {
      setSearchDir(cDir);
      if(!getSearchDirStatus()) {
        f.appendText("Search Dir Fail!\n");
        return null;
      }
      string[] sTmp=getSearchDirFiles();
      abmil.abmarrays.setAbsoluetPath(sTmp);
      return(sTmp);
    }

    /// <summary>
    /// Same pattern as getDirList, but the entries come from abmil's collapsed list for the file
    /// named by sInput.
    /// </summary>
    public string [] getFileList(string sInput) 
    {
      setFileInput(sInput);
      if(!getFileInputStatus()) {
        f.appendText("Search File Fail!\n");
        return null;
      }
      string[] sTmp=getFileInputListCollaped();
      abmil.abmarrays.setAbsoluetPath(sTmp);
      return(sTmp);
    }

    /// <summary>
    /// Same pattern for a folder together with its subfolders, using the collapsed long-search file
    /// list.
    /// </summary>
    public string [] getSubDirList(string sInput) 
    {
      setLongSearchDir(sInput);
      if(!getLongSearchDirStatus()) {
        f.appendText("Long Search Dir Fail!\n");
        return null;
      }
      string[] sTmp=getLongSeachDirFileListCollaped();
      abmil.abmarrays.setAbsoluetPath(sTmp);
      return(sTmp);
    }

    /// <summary>
    /// The status check reads the same file-input flag that getFileInput uses. Unlike the other
    /// loaders, the columns are not derived from the paths; they are copied from abmil.abmfiseg's
    /// per-block arrays.
    /// </summary>
    public string [] getFileSegmentList(string sInput) 
    {
      string sFileSegment=sInput;
      setFileInputSegmented(sFileSegment);
      if(!getFileInputStatus()) {
        f.appendText("Search File Fail!\n");
        return null;
      }

      abmil.abmarrays.imageAbsolutePath=getFileInputListCollaped();
      abmil.abmarrays.imagePath=getFileInputListCollaped_Path();
      abmil.abmarrays.imageName=getFileInputListCollaped_Name();
      abmil.abmarrays.imageID=getFileInputListCollaped_ID();
      int[] ax=getFileInputListCollaped_X();
      int[] ay=getFileInputListCollaped_Y();
      int[] aw=getFileInputListCollaped_W();
      int[] ah=getFileInputListCollaped_H();

      // The count comes from the X array, so the Y, W and H arrays must have at least as many
      // entries, or the loop throws out of this method.
      int n=ax.Length;
      abmil.abmarrays.imageX=new string[n];
      abmil.abmarrays.imageY=new string[n];
      abmil.abmarrays.imageW=new string[n];
      abmil.abmarrays.imageH=new string[n];
      for(int i=0; i<n; i++) {
        // Each coordinate is stored as text, for example X 120 becomes "120", so every column has
        // the same string[] shape as the database loaders produce.
        abmil.abmarrays.imageX[i]=""+ax[i];
        abmil.abmarrays.imageY[i]=""+ay[i];
        abmil.abmarrays.imageW[i]=""+aw[i];
        abmil.abmarrays.imageH[i]=""+ah[i];
      }

      return(abmil.abmarrays.imageAbsolutePath);
    }

    /// <summary>
    /// The file is first checked as a database file, then indb70 runs the SQL against it. Only the
    /// absolute paths are taken from the result; setAbsoluetPath derives the remaining columns from
    /// them, as with the folder loaders.
    /// </summary>
    public string [] getAccessList(string sInput, string sSQL) 
    {
      string sAccess=sInput;
      if(!indb70.isDBMSFile(sAccess)) {
        f.setText("Not Microsoft Access file!\n");
        return null;
      }
      string sMDBmma=sSQL;
      if(!indb70.setDBMS(sAccess, sMDBmma)) {
        f.appendText("Database input Fail!\n");
        return null;
      }
      string[] sTmp=indb70.getAbsolutePath();
      abmil.abmarrays.setAbsoluetPath(sTmp);
      return(sTmp);
    }

    /// <summary>
    /// Writes one tab-separated row per image in the order path, ID, X, Y, W, H, name, directory.
    /// Any exception, such as a missing or shorter column, is caught and its text written instead.
    /// </summary>
    void printSegmentList() 
    {
      try {
        StringBuilder str=new StringBuilder();
        int n=abmil.abmarrays.imageAbsolutePath.Length;
        for(int i=0; i<n; i++) {
          str.Append(abmil.abmarrays.imageAbsolutePath[i]+"\t");
          str.Append(abmil.abmarrays.imageID[i]+"\t");
          str.Append(abmil.abmarrays.imageX[i]+"\t");
          str.Append(abmil.abmarrays.imageY[i]+"\t");
          str.Append(abmil.abmarrays.imageW[i]+"\t");
          str.Append(abmil.abmarrays.imageH[i]+"\t");
          str.Append(abmil.abmarrays.imageName[i]+"\t");
          str.Append(abmil.abmarrays.imagePath[i]+"\t");
          str.Append("\n");
        }
        f.appendText("Print Raw segment List:\n"+str.ToString()+"\n");
      } catch (Exception ex){
        f.appendText(ex.ToString()+"\n");
      }
    }


    /// <summary>
    /// Trace lines and the printSegmentList dump in getAccessSegmentList appear only when this flag
    /// is true.
    /// </summary>
    private bool canPrint=false;
    /// <summary>
    /// All eight columns are taken directly from the database result rather than derived from the
    /// paths. The whole body sits in a try block, so any exception yields null, unlike
    /// getAccessList, which lets exceptions propagate.
    /// </summary>
    public string [] getAccessSegmentList(string sInput, string sSQL) 
    {
      try {
        string sAccess=sInput;
        if(canPrint) {
          f.appendText("Input70.getAccessSegmentList.1\n");
        }
        if(!indb70.isDBMSFile(sAccess)) {
          f.setText("Not Microsoft Access file!\n");
          return null;
        }
        string sMDBmma=sSQL;
        if(!indb70.setDBMSSegment(sAccess, sMDBmma)) {
          f.appendText("Database segment input Fail!\n");
          return null;
        }
        if(canPrint) {
          f.appendText("Input70.getAccessSegmentList.2\n");
        }
        abmil.abmarrays.imageAbsolutePath=indb70.getAbsolutePath();
        abmil.abmarrays.imageID=indb70.getID();
        abmil.abmarrays.imageName=indb70.getName();
        abmil.abmarrays.imagePath=indb70.getPath();
        abmil.abmarrays.imageX=indb70.getX();
        abmil.abmarrays.imageY=indb70.getY();
        abmil.abmarrays.imageW=indb70.getW();
        abmil.abmarrays.imageH=indb70.getH();
        if(canPrint) {
          printSegmentList();
        }
        return(abmil.abmarrays.imageAbsolutePath);
      } catch {
        return null;
      }
    }

    /// <summary>
    /// These accessors read back whichever columns the most recent successful loader stored on
    /// abmil.abmarrays.
    /// </summary>
    public string[] getID() 
    {
      return(abmil.abmarrays.getImageID());
    }

    public string[] getName() 
    {
      return(abmil.abmarrays.getImageName());

    }

    public string[] getPath() 
    {
      return(abmil.abmarrays.getImagePath());
    }

    public string[] getAbsolutePath() 
    {
      return(abmil.abmarrays.getImageAbsolutePath());
    }

    public string[] getX() 
    {
      return(abmil.abmarrays.getImageX());
    }

    public string[] getY() 
    {
      return(abmil.abmarrays.getImageY());
    }

    public string[] getW() 
    {
      return(abmil.abmarrays.getImageW());
    }

    public string[] getH() 
    {
      return(abmil.abmarrays.getImageH());
    }

    #endregion
  }
  /// <summary>
  /// Contract that Input70 implements: six loaders that return absolute image paths (null on
  /// failure in Input70) and eight column accessors for the loaded images.
  /// </summary>
  public interface I_Input
  {
    string [] getDirList(string sInput) ;
    string [] getSubDirList(string sInput) ;	
    string [] getFileList(string sInput) ;	
    string [] getFileSegmentList(string sInput) ;	
    string [] getAccessList(string sInput, string sSQL) ;	
    string [] getAccessSegmentList(string sInput, string sSQL) ;
    string [] getID();
    string [] getName();
    string [] getPath();
    string [] getAbsolutePath();
    string [] getX();
    string [] getY();
    string [] getW();
    string [] getH();
  }
}
