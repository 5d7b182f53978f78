using System;

namespace Peldador.TransApplet70.Batch70
{
	/// <summary>
	/// Load a job: the compiled script into the parameters, and the BioFilter (bf70)
	/// and Neural Filter (nf70) training that BatchLayerSW writes back into the filters.
	/// </summary>
	internal class BatchLayerLoad
	{
		private BatchLayer abmb;

		public BatchLayerLoad(BatchLayer abmb1)
		{
			abmb = abmb1;
		}//end of constructor

		//the compiled script into tranAppletPara
		internal bool setBatchData()
		{
			try{
				for(int i=0;i<abmb.abmbc.parameter.Length;i++){
					abmb.abmbc.parameter[i].SetValue(abmb.tranAppletPara, abmb.abmbc.parameterValue[i]);
				}//end of for
			}catch(Exception ex){
				abmb.appendText(ex.ToString()+"\n");
				return false;
			}//end of try
			return true;
		}//end of setBatchData

		//bf70: trained, M, then the M radius, relative radius and type values, one line each
		internal bool setSliddingWindow(string s)
		{
			MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 bt = abmb.a.bf70.getBT();
			try{
				string[] lines = s.Split('\n');
				bool trained = Boolean.Parse(lines[0].Trim());
				if(!trained){
					bt.setIsTrained(false);
					return true;
				}//end of if

				int M = Int32.Parse(lines[1].Trim());
				bt.setIsTrained(true);
				bt.setParameterM(M);
				bt.setParameterRadius(getRow(lines[2], M));
				bt.setParameterRelativeRadius(getRow(lines[3], M));
				bt.setParameterType(getRow(lines[4], M));
				if(!bt.setScale()){
					abmb.appendText("BioFilter: loading the training fails!\n");
					return false;
				}//end of if
			}catch(Exception ex){
				abmb.appendText("BioFilter: invalid training data!\n"+ex.ToString()+"\n");
				return false;
			}//end of try
			return true;
		}//end of setSliddingWindow

		//nf70: trained, the row count of both arrays, M, then a row of data 1 and a row of data 2 in turn
		internal bool setAdvSliddingWindow(string s)
		{
			NeuralFilter70.NeuralFilter nf = abmb.a.nf70;
			try{
				string[] lines = s.Split('\n');
				bool trained = Boolean.Parse(lines[0].Trim());
				if(!trained){
					nf.setIsTrained(false);
					return true;
				}//end of if

				int L = Int32.Parse(lines[1].Trim());
				int M = Int32.Parse(lines[2].Trim());
				int[][] a1 = new int[L/2][];
				int[][] a2 = new int[L/2][];
				for(int i=0;i<L/2;i++){
					a1[i] = getRow(lines[3+2*i], M);
					a2[i] = getRow(lines[4+2*i], M);
				}//end of for

				nf.setParameterM(M);
				nf.setParameterN(L/4);
				nf.setParameterData1(a1);
				nf.setParameterData2(a2);
				if(!nf.parameterTrain(nf.getNeurons(nf.getNeuralFilter()), nf.getNeuralFilterSize())){
					abmb.appendText("Neural Filter: loading the training fails!\n");
					return false;
				}//end of if
				nf.setIsTrained(true);
			}catch(Exception ex){
				abmb.appendText("Neural Filter: invalid training data!\n"+ex.ToString()+"\n");
				return false;
			}//end of try
			return true;
		}//end of setAdvSliddingWindow

		//one line of M tab separated numbers
		private int[] getRow(string line, int M)
		{
			string[] w = line.Trim().Split(new char[]{'\t', ' '}, StringSplitOptions.RemoveEmptyEntries);
			int[] x = new int[M];
			for(int i=0;i<M;i++){
				x[i] = Int32.Parse(w[i]);
			}//end of for
			return x;
		}//end of getRow
	}//end of class
}
