/*
 * Stores eight parallel string columns (absolute path, ID, name, path, X, Y, W, H) for a list of
 * images. They are filled either all at once or from absolute paths alone, in which case the base
 * class pathNameIDXYWH1 parses each path in turn to derive the other columns.
 */
namespace Peldador.TransApplet70.Input70
{
  /// <summary>
  /// Summary description for abmInputLayerPathNameIDXYWH.
  /// </summary>
  class abmInputLayerPathNameIDXYWH:pathNameIDXYWH1
  {
    internal string[] imageAbsolutePath ;
    internal string[] imageID ;
    internal string[] imageName ;
    internal string[] imagePath ;
    private Input70 f;

    internal string[] imageX ;
    internal string[] imageY;
    internal string[] imageW ;
    internal string[] imageH ;

    public abmInputLayerPathNameIDXYWH(Input70 f1)
    {
      f=f1;
    }

    /// <summary>
    /// All-or-nothing: any null argument returns false before a single field changes. Array lengths
    /// are not compared.
    /// </summary>
    public bool setAbsoluetPath(string[] imageAbsolutePath1, string[] imageID1, string[] imageName1, string[] imagePath1, string[] imageX1, string[] imageY1, string[] imageW1, string[] imageH1)
    {
      if(imageAbsolutePath1==null) return false;
      if(imageID1==null) return false;
      if(imageName1==null) return false;
      if(imagePath1==null) return false;
      if(imageX1==null) return false;
      if(imageY1==null) return false;
      if(imageW1==null) return false;
      if(imageH1==null) return false;
      imageAbsolutePath=imageAbsolutePath1;
      imageID=imageID1;
      imageName=imageName1;
      imagePath=imagePath1;
      imageX=imageX1;
      imageY=imageY1;
      imageW=imageW1;
      imageH=imageH1;

      return true;
    }

    /// <summary>
    /// A null list returns false and keeps the previous columns. Otherwise the paths are replaced
    /// and all seven other columns are rebuilt.
    /// </summary>
    public bool setAbsoluetPath(string[] s)
    {
      if(s==null) return false;

      imageAbsolutePath=s;
      process();
      return true;
    }

    /// <summary>
    /// For each path, setData loads the base-class state and the getters read it back; its result
    /// is ignored. A missing file therefore yields name and path "NoFile" with ID "NA". An existing
    /// C:\img\cat.jpg yields path "C:\img\", name "cat.jpg" and ID "cat". X, Y, W and H are always
    /// "0" here.
    /// </summary>
    internal bool process() 
    {
      if(imageAbsolutePath==null) return false;

      int n=imageAbsolutePath.Length;
      imageID=new string[n];
      imageName=new string[n];
      imagePath=new string[n];
      imageX=new string[n];
      imageY=new string[n];
      imageW=new string[n];
      imageH=new string[n];

      for(int i=0; i<n; i++) {
        setData(imageAbsolutePath[i]);
        imageID[i]=getID();
        imageName[i]=getName();
        imagePath[i]=getPath();
        imageX[i]=geX();
        imageY[i]=getY();
        imageW[i]=getW();
        imageH[i]=getH();
      }
      return true;

    }

    public string[] getImageID() 
    {
      return(imageID);
    }

    public string[] getImageName() 
    {
      return(imageName);
    }

    public string[] getImagePath() 
    {
      return(imagePath);
    }

    public string[] getImageAbsolutePath() 
    {
       return(imageAbsolutePath);
    }

    public string[] getImageX() 
    {
      return(imageX);
    }

    public string[] getImageY() 
    {
      return(imageY);
    }

    public string[] getImageW() 
    {
      return(imageW);
    }

    public string[] getImageH() 
    {
      return(imageH);
    }
  }
}
