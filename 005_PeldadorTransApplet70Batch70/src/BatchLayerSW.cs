/*
 * Serializes filter state into newline-separated text for saving. getSWText writes the bf70
 * trained flag, a count M and three tab-separated rows of M integers taken from the BioFilter
 * data. getASWText writes the nf70 trained flag and, only when trained, two size lines followed by
 * rows of the two parameter arrays. Both reach their data through the BatchLayer passed to the
 * constructor, and the two "2" variants return null.
 */
using System.Text;

using Peldador.TransApplet70.Input70;
using Peldador.TransApplet70.MatchingEngineTrainingBF70;

namespace Peldador.TransApplet70.Batch70
{
	/// <summary>
	/// Summary description for BatchLayerSW.
	/// </summary>
	internal class BatchLayerSW
	{
 		private bool canPrint = false;
 		private BatchLayer abmb;

     	public BatchLayerSW(BatchLayer abmb1)
        {
           abmb = abmb1;
        }
    
    
      	internal string getSWText()
      	{
			int i;
			abmBioLayerBioDataSW abmSW = new abmBioLayerBioDataSW();
			abmSW = abmb.a.bf70.getBT().getAbmbilsw();
			StringBuilder sb = new StringBuilder();
       		// Each boolean is written as "True" or "False". M then controls how many values go
       		// into each of the radius, relativeRadius and type rows, so those arrays must hold at
       		// least M entries.
       		sb.Append(""+abmb.a.bf70.isTrained() + "\n");
       		sb.Append(""+abmSW.M +"\n");
       		for(i=0;i<abmSW.M;i++)
       		{
       			int j = abmSW.radius[i];
       			sb.Append(""+j+"\t");
       		}
       		sb.Append("\n");
       		for(i=0;i<abmSW.M;i++)
       		{
       			int j = abmSW.relativeRadius[i];
       			sb.Append(""+j+"\t");
       		}
       		sb.Append("\n");
       		for(i=0;i<abmSW.M;i++)
       		{
       			int j = abmSW.type[i];
       			sb.Append(""+j+"\t");
       		}
       		sb.Append("\n");
       		if(canPrint) abmb.appendText(sb.ToString());
       		return sb.ToString();
        }
      	internal string getSW2Text()
      	{
      		return null;
      	}
      	internal string getASWText()
      	{
			int i,j;
			StringBuilder sb = new StringBuilder();
       		sb.Append(""+abmb.a.nf70.isTrained() + "\n");
       		// An untrained filter is saved as the flag line alone, for example "False\n".
       		if(!abmb.a.nf70.isTrained()) return sb.ToString();
       		
       		int[][] a1 = abmb.a.nf70.getParameterData1();
       		int[][] a2 = abmb.a.nf70.getParameterData2();
       		if(a1 == null) 
       		{
       			abmb.appendText("Obtaining Training Data Fails!\n");
       			return null;
       		}
       		if(a2 == null) 
       		{
       			abmb.appendText("Obtaining Training Data Fails!\n");
       			return null;
       		}
       		// The first count is twice the row count because each a1 row is followed by the a2 row
       		// with the same index. For example, a 3x4 a1 gives "6", then "4", then six data lines.
       		// a1 must have at least one row, and a2 needs rows at least as long as those of a1.
       		sb.Append(""+(a1.Length*2) +"\n");
       		sb.Append(""+(a1[0].Length) +"\n");
       		for(i=0;i<a1.Length;i++)
       		{
       			for(j=0;j<a1[i].Length;j++)
       			{
       			   sb.Append(""+a1[i][j]+"\t");
       			}
       			sb.Append("\n");
       			for(j=0;j<a1[i].Length;j++)
       			{
       			   sb.Append(""+a2[i][j]+"\t");
       			}
       			sb.Append("\n");
       		}
       		if(canPrint) abmb.appendText(sb.ToString());
       		return sb.ToString();
        }
      	internal string getASW2Text()
      	{
      		return null;
      	}
    }
}
