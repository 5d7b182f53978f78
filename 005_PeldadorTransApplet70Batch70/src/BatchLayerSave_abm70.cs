using System;
using System.Text;
using System.Reflection;

namespace Peldador.TransApplet70.Batch70
{
	/// <summary>
	/// The batch script: the execution codes it may run, and the current parameters
	/// written as script text, one "name value" line per parameter of TransAppletParametersData.
	/// </summary>
	internal class BatchLayerSave_abm70
	{
		private BatchLayer abmb;

		internal string[] executionCodeName;
		internal int[] executionCodeValue;

		public BatchLayerSave_abm70(BatchLayer abmb1)
		{
			abmb = abmb1;
		}//end of constructor

		//the valid execution codes, from Constant
		internal void createArrays()
		{
			Constant c = abmb.cst;
			executionCodeName = new string[]{
				"Unsupervised_Matching1N", "Unsupervised_MatchingNN", "Unsupervised_MatchingNM2",
				"BioFilter_Matching1N", "BioFilter_MatchingNN", "BioFilter_MatchingNM2", "BioFilter_MatchingNM3", "BioFilter_MatchingNM4",
				"NeuralFilter_Matching1N", "NeuralFilter_MatchingNN", "NeuralFilter_MatchingNM2", "NeuralFilter_MatchingNM3", "NeuralFilter_MatchingNM4",
				"NeuralNet_Matching1N", "NeuralNet_MatchingNN"};
			executionCodeValue = new int[]{
				c.Unsupervised_Matching1N, c.Unsupervised_MatchingNN, c.Unsupervised_MatchingNM2,
				c.BioFilter_Matching1N, c.BioFilter_MatchingNN, c.BioFilter_MatchingNM2, c.BioFilter_MatchingNM3, c.BioFilter_MatchingNM4,
				c.NeuralFilter_Matching1N, c.NeuralFilter_MatchingNN, c.NeuralFilter_MatchingNM2, c.NeuralFilter_MatchingNM3, c.NeuralFilter_MatchingNM4,
				c.NeuralNet_Matching1N, c.NeuralNet_MatchingNN};
		}//end of createArrays

		//the script parameters: the int and string fields of TransAppletParametersData
		internal static FieldInfo[] getParameterFields()
		{
			FieldInfo[] f = typeof(TransAppletParameters.TransAppletParametersData).GetFields();
			int n = 0;
			for(int i=0;i<f.Length;i++){
				if(isParameter(f[i])) n++;
			}//end of for
			FieldInfo[] f1 = new FieldInfo[n];
			n = 0;
			for(int i=0;i<f.Length;i++){
				if(isParameter(f[i])) f1[n++] = f[i];
			}//end of for
			return f1;
		}//end of getParameterFields

		internal static bool isParameter(FieldInfo f)
		{
			return f.FieldType == typeof(int) || f.FieldType == typeof(string);
		}//end of isParameter

		//write the current parameters of the filters as script text
		internal bool printData()
		{
			try{
				abmb.getCurrentParameters();
				TransAppletParameters.TranaAppletParameters p = abmb.tranAppletPara;

				FieldInfo[] f = getParameterFields();
				StringBuilder sb = new StringBuilder();
				for(int i=0;i<f.Length;i++){
					sb.Append(f[i].Name+" "+f[i].GetValue(p)+"\n");
				}//end of for
				abmb.setText(sb.ToString());
			}catch(Exception ex){
				abmb.appendText(ex.ToString()+"\n");
				return false;
			}//end of try
			return true;
		}//end of printData
	}//end of class
}
