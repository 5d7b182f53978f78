namespace Peldador.TransApplet70.Input70
{
  public interface I_Input63
  {
    string getMessage();

    // Train image segment
    void setKeySegment(string s);
    string getKeySegment();
    bool getKeySegmentStatus();

    // Layering folder queries
    void setSearchDir(string s);
    string getSearchDir();
    bool getSearchDirStatus();
    string[] getSearchDirFiles();

    // Layering long folder queries
    void setLongSearchDir(string s);
    string getLongSearchDir();
    bool getLongSearchDirStatus();
    string[] getLongSearchDirList();
    string[][] getLongSeachDirFileList();
    string[] getLongSeachDirFileListCollaped();

    // Layering file queries
    void setFileInput(string s);
    void setFileInputBio2(string s);
    string getFileInput();
    bool getFileInputStatus();
    string[][] getFileInputList();
    string[] getFileInputListCollaped();

    // Layering file segmented queries
    void setFileInputSegmented(string s);
    string getFileInputSegmented();


    // Obtain access to image files in a folder
    string getFirstImageDir();
    string getNextImageDir();
    string getPreviousImageDir();

    // Obtain access to image files in a folder and its subfolders
    string getFirstImageLongDir();
    string getNextImageLongDir();
    string getPreviousImageLongDir();

    // Obtain access to image files from a list file
    string getFirstImageFile();
    string getNextImageFile();
    string getPreviousImageFile();


    string showFile(string sFileName);

    string getInfomation();
    string toString();
  }
}
