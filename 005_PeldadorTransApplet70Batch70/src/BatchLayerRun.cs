using System;

namespace Peldador.TransApplet70.Batch70
{
	/// <summary>
	/// Run a loaded job: the execution code (Constant) picks the filter and the match,
	/// 1:N of the key against a1, N:N of a1, or N:M of a1 against a2 (NM2), a3 (NM3), a4 (NM4);
	/// N:N / N:M write b1, the Neural Net N:N writes c1, a 1:N result goes to tranAppletPara.results_1N.
	/// </summary>
	internal class BatchLayerRun
	{
		private BatchLayer abmb;

		public BatchLayerRun(BatchLayer abmb1)
		{
			abmb = abmb1;
		}//end of constructor

		internal bool run(int executionCode)
		{
			Batch70 a = abmb.a;
			Constant c = abmb.cst;
			TransAppletParameters.TranaAppletParameters p = abmb.tranAppletPara;
			string key = p.keyImage_absolutePath;
			int x = executionCode;

			try{
				//unsupervised
				if(x == c.Unsupervised_Matching1N) return setResults(a.us70.findMatch1N(key, a.a1File, a.b1File));
				if(x == c.Unsupervised_MatchingNN) return a.us70.findMatchNN(a.a1File, a.b1File);
				if(x == c.Unsupervised_MatchingNM2) return a.us70.findMatchNM(a.a1File, a.a2File, a.b1File);

				//biofilter
				if(x == c.BioFilter_Matching1N) return setResults(a.bf70.findMatch1N(key, a.a1File, a.b1File));
				if(x == c.BioFilter_MatchingNN) return a.bf70.findMatchNN(a.a1File, a.b1File);
				if(x == c.BioFilter_MatchingNM2) return a.bf70.findMatchNM(a.a1File, a.a2File, a.b1File);
				if(x == c.BioFilter_MatchingNM3) return a.bf70.findMatchNM(a.a1File, a.a3File, a.b1File);
				if(x == c.BioFilter_MatchingNM4) return a.bf70.findMatchNM(a.a1File, a.a4File, a.b1File);

				//neuralfilter
				if(x == c.NeuralFilter_Matching1N) return setResults(a.nf70.findMatch1N(key, a.a1File, a.b1File));
				if(x == c.NeuralFilter_MatchingNN) return a.nf70.findMatchNN(a.a1File, a.b1File);
				if(x == c.NeuralFilter_MatchingNM2) return a.nf70.findMatchNM(a.a1File, a.a2File, a.b1File);
				if(x == c.NeuralFilter_MatchingNM3) return a.nf70.findMatchNM(a.a1File, a.a3File, a.b1File);
				if(x == c.NeuralFilter_MatchingNM4) return a.nf70.findMatchNM(a.a1File, a.a4File, a.b1File);

				//neuralnet: the key is trained, the search source is the list
				if(x == c.NeuralNet_Matching1N){
					string[] list = getSearchList();
					if(list == null) return false;
					int w = Int32.Parse(p.keyImage_segmentXlength);
					int h = Int32.Parse(p.keyImage_segmentYLength);
					bool b;
					if(w > 0 && h > 0){
						b = a.nn70.train(key, Int32.Parse(p.keyImage_segmentX), Int32.Parse(p.keyImage_segmentY), w, h);
					}else{
						b = a.nn70.train(key);
					}//end of if
					if(!b){
						abmb.appendText("NeuralNet: training fails!\n");
						return false;
					}//end of if
					return setResults(a.nn70.findMatch1N(list));
				}//end of if
				if(x == c.NeuralNet_MatchingNN){
					string[] list = getSearchList();
					if(list == null) return false;
					return a.nn70.findMatchNN(list, a.c1File);
				}//end of if
			}catch(Exception ex){
				abmb.appendText(ex.ToString()+"\n");
				return false;
			}//end of try

			abmb.appendText("Unknown execution code: "+x+"!\n");
			return false;
		}//end of run

		private bool setResults(Results_1N.Results_1N r)
		{
			abmb.tranAppletPara.results_1N = r;
			return r != null;
		}//end of setResults

		//the search source as the window's modes name it: 0 Dir, 1 File, 2 Sub Dir, 3 F Segment, 4 Database, 5 D Segment
		private string[] getSearchList()
		{
			TransAppletParameters.TranaAppletParameters p = abmb.tranAppletPara;
			Input70.Input70 input = abmb.a.input;
			string s = p.searchSource_Name;
			string[] list = null;
			switch(p.searchSource_Type.Trim()){
				case "0": list = input.getDirList(s); break;
				case "1": list = input.getFileList(s); break;
				case "2": list = input.getSubDirList(s); break;
				case "3": list = input.getFileSegmentList(s); break;
				case "4": list = input.getAccessList(s, p.searchSource_sqlStatement); break;
				case "5": list = input.getAccessSegmentList(s, p.searchSource_sqlStatement); break;
			}//end of switch
			if(list == null){
				abmb.appendText("Search source fails: "+s+"!\n");
			}//end of if
			return list;
		}//end of getSearchList
	}//end of class
}
