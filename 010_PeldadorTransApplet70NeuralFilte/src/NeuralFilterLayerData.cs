/*
 * Owns the objects the neural filter works with: an image library, a matching engine, a neural
 * training component and a helper, all built on the filter's text box. It also borrows the bio
 * filter's training component. The constructor wires the engine to the library and to both
 * training objects. It also keeps two 0/1 display flags, and each change is reported through the
 * filter.
 */
using Peldador.TransApplet70.MatchingEngineTrainingBF70;
using Peldador.TransApplet70.MatchingEngineTraining70;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.MatchingEngine70;
using Peldador.TransApplet70.Helper70;


namespace Peldador.TransApplet70.NeuralFilter70
{
	internal class NeuralFilterLayerData
	{
		internal ImageLibrary imgLib;	
		
		internal MatchingEngine me;//matching engine

		internal MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 bfTraining; 
		internal MatchingEngineTraining70.MatchingEngineTraining70 nfTraining;

		internal Helper70.Helper70 basic;

		public int iShowFile=1; // whether to open outputfile or not
		public int iShowScore=1; // whether to show score or not
		
		internal NeuralFilter filter;
		public NeuralFilterLayerData(NeuralFilter a1)
		{
			filter=a1;

			imgLib = new ImageLibrary(filter.display);
			
			me = new MatchingEngine(filter.display);

			// This training object is obtained from the bio filter, not created here, so both
			// filters share it.
			bfTraining=filter.bioFilter.getBT();

			nfTraining = new MatchingEngineTraining70.MatchingEngineTraining70(filter.display);

			basic = new Helper70.Helper70(filter.display);
			 


			// Wiring must follow creation of all three objects so the engine never holds a null
			// library or trainer.
			me.setLibrary(imgLib);

			me.setBFTraining(bfTraining);

			me.setNFTraining(nfTraining);
	
		}

		/// <summary>
		/// Only imgLib and the engine's library are replaced; the training objects keep their
		/// existing links.
		/// </summary>
		internal bool setLibrary(ImageLibrary imgLib1)
		{
			imgLib = imgLib1;
            
			return me.setLibrary(imgLib);
		}
	
		#region io
		public void setNeuralFilterShowFile(int x)
		{
			// Values other than 0 or 1 fall back to 0; for example, 5 stores 0 and reports that
			// the file will not be shown.
			if(x==1 || x==0)
				iShowFile = x;
			else
				iShowFile = 0;

			if(iShowFile==1)
				filter.appendText("NeuralFilter:  show output file!\n");
			else
				filter.appendText("NeuralFilter: do not show output file!\n");

		}
		public int getNeuralFilterShowFile()
		{
			return iShowFile;
		}
	
		public void setNeuralFilterShowScore(int x)
		{
			if(x==1 || x==0)
				iShowScore = x;
			else
				iShowScore = 0;		

			if(iShowScore==1)
				filter.appendText("NeuralFilter:  show score!\n");
			else
				filter.appendText("NeuralFilter: do not show score!\n");
		}
		public int getNeuralFilterShowScore()
		{
			return iShowScore;
		}
		#endregion io
	}
}
