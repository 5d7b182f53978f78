using System.Windows.Forms;
using Peldador.TransApplet70.ImageLibrary70;
using Peldador.TransApplet70.ImageSignature70;
using Peldador.TransApplet70.Results_1N;
using Peldador.TransApplet70.MatchingEngineUS70;
using Peldador.TransApplet70.MatchingEngineTrainingBF70;
using Peldador.TransApplet70.MatchingEngineTraining70;


namespace Peldador.TransApplet70.MatchingEngine70 
{
	/// <summary>
	/// Extends: MatchingEngineUS {} 
	/// contains: MatchingEngineObject meto
	///
	/// MatchingEngine API, the trained matching engine of the BioFilter and the Neural Filter:
	/// the library, the settings and the score are those of MatchingEngineUS;
	/// a pair passes only inside the trained BioFilter bounds and,
	/// where a Neural Filter is set, inside its trained envelopes
	/// </summary>
	public class MatchingEngine : MatchingEngineUS
	{
		internal MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 bfTraining;
		internal MatchingEngineTraining70.MatchingEngineTraining70 nfTraining;
		internal MatchingEngineObject meto;

		internal string[] NeuralFilterNames = {
			"NeuralFilter 0",
			"NeuralFilter 1",
			"NeuralFilter 2",
			"NeuralFilter 3",
			"NeuralFilter 4",
			"NeuralFilter 5"
		};
		
		public MatchingEngine(System.Windows.Forms.RichTextBox display1):base(display1)
		{
			meto = new MatchingEngineObject(this);
		}

		public bool IsWindowsVersion
		{
			set{ msg.IsWindowsVersion = value;}
			get{ return msg.IsWindowsVersion;}
		}

		//training
		public bool setBFTraining(MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 bfTraining1)
		{
			if(bfTraining1==null){return false;}
			bfTraining=bfTraining1;
			return true;
		}

		public bool setNFTraining(MatchingEngineTraining70.MatchingEngineTraining70 nfTraining1)
		{
			if(nfTraining1==null){return false;}
			nfTraining=nfTraining1;
			return true;
		}

		public string[] getNeuralFilterNames()
		{
			return NeuralFilterNames;
		}

		public void setNeuralOutputType(int x)
		{
			meLayer.setNeuralOutputType(x);
		}

		public int getNeuralOutputType()
		{
			return meLayer.getNeuralOutputType();
		}

		public int getHighCut()
		{
			return getLHighCut();
		}

		//0: trained; -1: the BioFilter is not trained; -2: the Neural Filter set is not trained
		internal int check()
		{
			if(bfTraining==null || bfTraining.getAbmbilsw().radius==null || !bfTraining.isTrained())
			{return -1;}
			if(nfTraining!=null && (nfTraining.check()!=0 || !nfTraining.isTrained()))
			{return -2;}
			return 0;
		}

		//scale the trained bounds with the current fault scales and hand them to the matching
		private bool setTrainingInput()
		{
			int i=check();
			if(i==-1){appendText("BioFilter is not Trained!\n"); return false;}
			if(i==-2){appendText("Neural Filter is not Trained!\n"); return false;}
			
			bool b=bfTraining.setScale();
			if(b)
			{
				if(nfTraining==null)
					b=meto.setTrainingInput(bfTraining.getAbmbilsw_Scaled(), null, null);
				else
					b=meto.setTrainingInput(bfTraining.getAbmbilsw_Scaled(), nfTraining.getAbmtga(), nfTraining.getAbmtga1());
			}
			if(!b)
			{
				appendText("Training data not properly installed: "+bfTraining.check()+"\n");
				return false;
			}
			return true;
		}

		//match method
		public Results_1N.Results_1N findMatch11( ImageSignature sig1, ImageSignature sig2)
		{
			if(sig1==null || sig2==null || sig1.getStatus()<=0 || sig2.getStatus()<=0)
			{
				appendText("Invalid Image Signature!\n");
				return new Results_1N.Results_1N(display);
			}

			if(!setTrainingInput()){return new Results_1N.Results_1N(display);}

			return meto.trainedMatch_1To1(sig1, sig2);
		}

		public Results_1N.Results_1N findMatch(ImageSignature sig)
		{
			Results_1N.Results_1N rt63=new Results_1N.Results_1N(display);
			
			if(sig==null || sig.getStatus()<=0)
			{
				appendText("Invalid Image Signature!\n");
				return rt63;
			}
			if(!meLayer.HasLibrary || isEmpty(meLayer.imgLib))
			{
				appendText("No Master Image Library!\n");
				return rt63;
			}
			if(!setTrainingInput()){return rt63;}
			
			bool bb=meto.trainedMatch_1ToN(sig);
			if(!bb){return rt63;}
			
			return meto.getOutput().sort();
		}

		//a1 against a2, both library files
		public new bool findMatchNM(string a1_txt, string a2_txt, string outputFile)
		{
			ImageLibrary imgLib2 = new ImageLibrary(display);
			bool b = imgLib2.load(a2_txt);
			if (b == false)
			{
				appendText("Input file, " + a2_txt + " fails!\n");
				return false;
			}

			return findMatchNM(a1_txt, imgLib2, outputFile);
		}

		//a1, a library file, against a loaded library
		public bool findMatchNM(string a1_txt, ImageLibrary a2_lib, string outputFile)
		{
			ImageLibrary imgLib1 = new ImageLibrary(display);
			bool b = imgLib1.load(a1_txt);
			if (b == false || isEmpty(imgLib1))
			{
				appendText("Input file, " + a1_txt + " has no data!\n");
				return false;
			}
			if (a2_lib == null || isEmpty(a2_lib))
			{
				appendText("No Master Image Library!\n");
				return false;
			}
			if(!setTrainingInput()){return false;}

			b = meto.trainedMatch_NToM(imgLib1, a2_lib, outputFile);
			if (b == false)
			{
				return false;
			}
			meLayer.openFile(outputFile);
			return true;
		}

		private bool isEmpty(ImageLibrary lib)
		{
			return lib.getPrimaryLibraryLimit() + lib.getSecondaryLibraryLimit() == 0;
		}
	}
}
