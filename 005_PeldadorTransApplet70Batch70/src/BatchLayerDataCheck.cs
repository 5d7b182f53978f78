using System;
using System.IO;

namespace Peldador.TransApplet70.Batch70
{
	/// <summary>
	/// Check the loaded data against the execution code: a 1:N job needs its key image,
	/// a Neural Net job its search source.
	/// </summary>
	internal class BatchLayerDataCheck
	{
		private BatchLayer abmb;

		public BatchLayerDataCheck(BatchLayer abmb1)
		{
			abmb = abmb1;
		}//end of constructor

		internal bool checkData()
		{
			TransAppletParameters.TranaAppletParameters p = abmb.tranAppletPara;
			Constant c = abmb.cst;
			int x = p.executionCode;

			if(x == c.Unsupervised_Matching1N || x == c.BioFilter_Matching1N
				|| x == c.NeuralFilter_Matching1N || x == c.NeuralNet_Matching1N){
				if(!File.Exists(p.keyImage_absolutePath)){
					abmb.appendText("Key image not found: "+p.keyImage_absolutePath+"!\n");
					return false;
				}//end of if
			}//end of if

			if(x == c.NeuralNet_Matching1N || x == c.NeuralNet_MatchingNN){
				if(p.searchSource_Name == "None"){
					abmb.appendText("Please specify the search source!\n");
					return false;
				}//end of if
			}//end of if
			return true;
		}//end of checkData
	}//end of class
}
