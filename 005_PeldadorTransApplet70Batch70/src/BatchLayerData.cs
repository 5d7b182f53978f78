/*
 * Holds references to the batch-layer helper objects and a parameter object, and passes file
 * opening and text work on to objects reached through the Batch70 instance given to the
 * constructor. The parameter object is only stored and handed back by its setter and getter. The
 * three text methods all delegate to h70 on that instance, so they share one text buffer.
 */
using System.Runtime.CompilerServices;
using Peldador.TransApplet70.TransAppletParameters;
using Peldador.TransApplet70.Results_1N;

namespace Peldador.TransApplet70.Batch70
{
	/// <summary>
	/// Summary description for BatchLayerData.
	/// </summary>
	internal class BatchLayerData
	{
	internal Batch70 a;
    internal BatchLayerFile abmbf;
    internal BatchLayerSave_abm70 abmta;
    internal BatchLayerCompiler abmbc;
    internal BatchLayerLoad abmbl;
    internal BatchLayerRun abmbr;
    internal BatchLayerDataCheck abmbdc;
    internal BatchLayerSW abmbsw;
    internal abmBioLayerBioFile abmbilFile;
    
    internal bool canPrint;

    public TransAppletParameters.TranaAppletParameters tranAppletPara;
    
	public BatchLayerData(Batch70 a1)
	{
	   // Every forwarding method below reads through this reference, so it must be set before any
	   // of them is called.
	   a = a1;
	}
	public void setTranaAppletParameters(TransAppletParameters.TranaAppletParameters tranAppletPara1)
	{
	  tranAppletPara = tranAppletPara1;
	}
	public TransAppletParameters.TranaAppletParameters getTranaAppletParameters()
	{
	   return tranAppletPara;
	}
	public void Com_openFile(string s)
	{
	   a.abmblayer.abmbilFile.openFile(s);
	}
	/// <summary>
	/// A notes file is opened exactly like any other file, by passing its name straight to
	/// Com_openFile.
	/// </summary>
	public void Com_notes(string sFileNote)
	{
	   Com_openFile(sFileNote);
	}
	internal void appendText(string s)
	{
	  a.h70.appendText(s);
	}
	internal void setText(string s)
	{
	  a.h70.setText(s);
	}
	internal string getText()
	{
	  return a.h70.getText();
	}
	}
}
