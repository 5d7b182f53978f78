/*
 * Keeps the input state of Input70: the key image, a search folder, a folder tree and an input
 * list file, each as a name that starts as "NA" plus a status flag that starts false, and for the
 * three list sources the entries wrapped in an ImageList70 that carries a cursor. The seven helper
 * readers are built once in the constructor, all sharing the same Input70. Block-shaped inputs
 * (string[][]) are kept as given and also flattened by getListCollaped, so first/next/previous
 * walk every entry across all blocks in order.
 */
using System;

namespace Peldador.TransApplet70.Input70
{
  /// <summary>
  /// Summary description for abmInputLayer.
  /// The input layer of Input70: it holds the readers (key image, search folder,
  /// folder tree, list file, Bio2 list file, segment list file), the lists they
  /// produce and the cursors over these lists.
  /// </summary>
  class abmInputLayer
  {
    /// <summary>
    /// The owning Input70, handed to every helper reader so they can reach this layer and the
    /// shared output.
    /// </summary>
    Input70 f;

    internal abmInputLayerPathNameIDXYWH abmarrays;
    internal abmInputLayerFile abmfi;
    internal abmInputLayerFileBio2 abmfi2;
    internal abmInputLayerFileSegment abmfiseg;
    internal abmInputLayerTrain abmtr;
    internal abmInputLayerSearch abmsr;
    internal abmInputLayerLongSearch abmls;

    // key image
    string trainFileName="NA";
    bool trainFileNameStatus=false;

    // search folder
    string searchDirName="NA";
    bool searchDirNameStatus=false;
    ImageList70.ImageList70 searchDirList=new ImageList70.ImageList70();

    // folder tree
    string longSearchDirName="NA";
    bool longSearchDirNameStatus=false;
    /// <summary>
    /// Both folder-tree arrays stay null until setLongSearchDirList runs, so their getters return
    /// null before that.
    /// </summary>
    string[] longSearchDirList;
    string[][] longSearchDirFileList;
    ImageList70.ImageList70 longSearchDirFiles=new ImageList70.ImageList70();

    // input file
    string fileInputName="NA";
    bool fileInputNameStatus=false;
    /// <summary>
    /// Stays null until setFileInputList runs; getFileInputList returns it as stored, with its
    /// block structure.
    /// </summary>
    string[][] fileInputList;
    ImageList70.ImageList70 fileInputFiles=new ImageList70.ImageList70();

    public abmInputLayer(Input70 f1)
    {
      f=f1;
      abmarrays=new abmInputLayerPathNameIDXYWH(f);
      abmfi=new abmInputLayerFile(f);
      abmfi2=new abmInputLayerFileBio2(f);
      abmfiseg=new abmInputLayerFileSegment(f);
      abmtr=new abmInputLayerTrain(f);
      abmsr=new abmInputLayerSearch(f);
      abmls=new abmInputLayerLongSearch(f);
    }

    #region key image
    internal void setTrainFileName(string s) 
    {
      trainFileName=s;
    }

    internal void setTrainFileNameStatus(bool b) 
    {
      trainFileNameStatus=b;
    }

    public string getTrainFileName() 
    {
      return(trainFileName);
    }

    public bool getTrainFileNameStatus() 
    {
      return(trainFileNameStatus);
    }
    #endregion

    #region search folder
    internal void setSearchDirName(string s) 
    {
      searchDirName=s;
    }

    internal void setSearchDirNameStatus(bool b) 
    {
      searchDirNameStatus=b;
    }

    internal void setSeachDirList(string[] s) 
    {
      searchDirList.setList(s);
    }

    public string getSearchDirName() 
    {
      return(searchDirName);
    }

    public bool getSearchDirNameStatus() 
    {
      return(searchDirNameStatus);
    }

    /// <summary>
    /// Returns what ImageList70 holds, so the result matches whatever was last passed to
    /// setSeachDirList.
    /// </summary>
    public string[] getSeachDirList() 
    {
      return(searchDirList.getList());
    }

    /// <summary>
    /// First, next and previous share the one cursor inside searchDirList, so interleaved calls
    /// move the same position.
    /// </summary>
    public string getSearchDirFirst() 
    {
      return(searchDirList.getFirst());
    }

    public string getSearchDirNext() 
    {
      return(searchDirList.getNext());
    }

    public string getSearchDirPrevious() 
    {
      return(searchDirList.getPrevious());
    }
    #endregion

    #region input file
    public string getFileInputName() 
    {
      return(fileInputName);
    }

    public void setFileInputName(string s) 
    {
      fileInputName=s;
    }

    public bool getFileInputNameStatus() 
    {
      return(fileInputNameStatus);
    }

    public void setFileInputNameStatus(bool b) 
    {
      fileInputNameStatus=b;
    }

    /// <summary>
    /// The index counts over the flattened list, not per block: with blocks of 2 and 3 entries,
    /// index 3 is the second entry of the second block.
    /// </summary>
    public void setFileInputPointer(int i) 
    {
      fileInputFiles.setPointer(i);
    }

    /// <summary>
    /// Stores the jagged form and the flattened form together so the two getters and the cursor
    /// describe the same data; a null input leaves the jagged field null and hands null to setList.
    /// </summary>
    public void setFileInputList(string[][] s) 
    {
      fileInputList=s;
      fileInputFiles.setList(getListCollaped(s));
    }

    public string[][] getFileInputList() 
    {
      return(fileInputList);
    }

    public string[] getFileInputListCollaped() 
    {
      return(fileInputFiles.getList());
    }

    public string getFileInputFirst() 
    {
      return(fileInputFiles.getFirst());
    }

    public string getFileInputNext() 
    {
      return(fileInputFiles.getNext());
    }

    public string getFileInputPrevious() 
    {
      return(fileInputFiles.getPrevious());
    }
    #endregion

    #region collapse blocks into one list
    /// <summary>
    /// Two passes: the first sums the block lengths to size the result, the second copies in block
    /// order; {{"a","b"},{"c"}} gives n=3 and {"a","b","c"}. A null outer array returns null, while
    /// a null inner block throws at s[i].Length.
    /// </summary>
    public string[] getListCollaped(string[][] s) 
    {
      if(s==null) return null;
      int n=0;
      for(int i=0; i<s.Length; i++) {
        n+=s[i].Length;
      }
      string[] sTmp=new string[n];
      int k=0;
      for(int i=0; i<s.Length; i++) {
        for(int j=0; j<s[i].Length; j++) {
          sTmp[k++]=s[i][j];
        }
      }
      return(sTmp);
    }

    /// <summary>
    /// Same two-pass flattening for int blocks: {{1},{2,3}} gives {1,2,3}.
    /// </summary>
    public int[] getListCollaped(int[][] s) 
    {
      if(s==null) return null;
      int n=0;
      for(int i=0; i<s.Length; i++) {
        n+=s[i].Length;
      }
      int[] iTmp=new int[n];
      int k=0;
      for(int i=0; i<s.Length; i++) {
        for(int j=0; j<s[i].Length; j++) {
          iTmp[k++]=s[i][j];
        }
      }
      return(iTmp);
    }
    #endregion

    #region folder tree
    internal void setLongSearchDirName(string s) 
    {
      longSearchDirName=s;
    }

    internal void setLongSearchDirNameStatus(bool b) 
    {
      longSearchDirNameStatus=b;
    }

    /// <summary>
    /// The folder names and the file blocks are stored as given; no check ties the length of dirs
    /// to the number of blocks in files.
    /// </summary>
    internal void setLongSearchDirList(string[] dirs, string[][] files) 
    {
      longSearchDirList=dirs;
      longSearchDirFileList=files;
      longSearchDirFiles.setList(getListCollaped(files));
    }

    public string getLongSearchDirName() 
    {
      return(longSearchDirName);
    }

    public bool getLongSearchDirNameStatus() 
    {
      return(longSearchDirNameStatus);
    }

    public string[] getLongSearchDirList() 
    {
      return(longSearchDirList);
    }

    public string[][] getLongSeachDirFileList() 
    {
      return(longSearchDirFileList);
    }

    public string[] getLongSeachDirFileListCollaped() 
    {
      return(longSearchDirFiles.getList());
    }

    /// <summary>
    /// The cursor runs over the flattened files of every folder, so stepping past the last file of
    /// one folder continues with the next folder's files.
    /// </summary>
    public string getFirstImageLongDir() 
    {
      return(longSearchDirFiles.getFirst());
    }

    public string getNextImageLongDir() 
    {
      return(longSearchDirFiles.getNext());
    }

    public string getPreviousImageLongDir() 
    {
      return(longSearchDirFiles.getPrevious());
    }
    #endregion
  }
}
