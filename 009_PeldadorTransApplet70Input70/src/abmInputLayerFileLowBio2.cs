namespace Peldador.TransApplet70.Input70
{
  /// <summary>
  /// Summary description for abmInputLayerFileLowBio2.
  /// The Bio2 list file has the same block format: the parser is abmInputLayerFileLow's.
  /// </summary>
  class abmInputLayerFileLowBio2 : abmInputLayerFileLow
  {
    public abmInputLayerFileLowBio2(Input70 f1):base (f1)
    {
    }
  }
}
