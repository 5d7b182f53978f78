using System;
using System.Windows.Forms;
using Peldador.TransApplet70.Helper70;

namespace Peldador.PolyApplet70
{
	/// <summary>
	/// PolyApplet: the neural net that trains and matches pixel vectors.
	/// It owns one GlobalData and shares it with the training half (polyAppletTrain70)
	/// and the matching half (PolyAppletMatching70).
	/// </summary>
	public class PolyApplet70
	{
		internal GlobalData gd;
		internal polyAppletTrain70 abmTrain;
		internal PolyAppletMatching70 abmMatching;
		internal Helper70 h70;

		/// <summary>
		/// Constructor: a 100 x 100 net
		/// </summary>
		/// <param name="display"> The text box for messages.  </param>
		public PolyApplet70(RichTextBox display)
		{
			h70 = new Helper70(display);
			gd = new GlobalData();
			// N must always equal neuralW * neuralH; setRepresentation recomputes it, so set both
			// sizes through that method.
			gd.N = gd.neuralW * gd.neuralH;

			// Both halves hold this same GlobalData, so every setter below changes training and
			// matching at once.
			abmTrain = new polyAppletTrain70(h70, gd);
			abmMatching = new PolyAppletMatching70(h70, gd);
		}

		public GlobalData GetGD()
		{
			return gd;
		}

		//*-----------------------------------------------------
		//* train, retrain and match
		//* The halves get a copy: symmetry 5 and 6 overwrite the array.
		//*-----------------------------------------------------
		public bool train(char[] trainArray)
		{
			// Clone of a char array copies every element, so the caller's array is left untouched;
			// a null array throws here.
			return abmTrain.train((char[])trainArray.Clone());
		}

		public bool retrain(char[] reTrainArray)
		{
			return abmTrain.retrain((char[])reTrainArray.Clone());
		}

		public NNResults match11(char[] matchArray)
		{
			return abmMatching.match11((char[])matchArray.Clone());
		}

		public bool minRequirement(int x)
		{
			return abmMatching.minRequirement(x);
		}

		public bool maxRequirement(int x)
		{
			return abmMatching.maxRequirement(x);
		}

		//*-----------------------------------------------------
		//* Neural Net size: 0 to 5, 100x100 down to 50x50
		//*-----------------------------------------------------
		public void setRepresentation(int x)
		{
			// x = 0 gives 100 x 100 and x = 5 gives 50 x 50; for example x = 3 gives 70 x 70 and N
			// = 4900.
			gd.neuralW = gd.neuralH = 100 - 10 * x;
			gd.N = gd.neuralW * gd.neuralH;
		}

		public int getRepresentation()
		{
			// Inverse of setRepresentation: width 70 gives (100 - 70) / 10 = 3.
			return (100 - gd.neuralW) / 10;
		}

		public int getNeuronW()
		{
			return gd.neuralW;
		}

		public int getNeuronH()
		{
			return gd.neuralH;
		}

		//*-----------------------------------------------------
		//* symmetry
		//*-----------------------------------------------------
		public void setSymDimension(int start, int end, int xDim, int yDim)
		{
			gd.bm_SymStart = start;
			gd.bm_SymEnd = end;
			gd.bm_SymxDim = xDim;
			gd.bm_SymyDim = yDim;
		}

		public void setSymmetry(int x)
		{
			gd.SetOfSymmetryIndex = x;
		}

		public void deleteSymmetry()
		{
			gd.SetOfSymmetryIndex = 0;
		}

		//*-----------------------------------------------------
		//* the training segment, for the segment score
		//*-----------------------------------------------------
		public void setTranSmallSegment(int x0, int y0, int x1, int y1, int xStart)
		{
			gd.smallTranSegmentx0 = x0;
			gd.smallTranSegmenty0 = y0;
			gd.smallTranSegmentx1 = x1;
			gd.smallTranSegmenty1 = y1;
			gd.smallTranSegmentXstart = xStart;
		}

		//*-----------------------------------------------------
		//* parameters
		//*-----------------------------------------------------
		public void setImageType(int x) { gd.type = x; }
		public int getImageType() { return gd.type; }

		public void setBlurring(int x) { gd.blurring = x; }
		public int getBlurring() { return gd.blurring; }

		public void setSensitivity(int x) { gd.sensitivity = x; }
		public int getSensitivity() { return gd.sensitivity; }

		public void setInternalThreshold(int x) { gd.weightCut = x; }
		public int getInternalThreshold() { return gd.weightCut; }

		public void setSegmentSize(int x) { gd.segmentSize = x; }
		public int getSegmentSize() { return gd.segmentSize; }

		public void setRotationType(int x) { gd.rotationType = x; }
		public int getRotationType() { return gd.rotationType; }

		public void setTranslationType(int x) { gd.translationType = x; }
		public int getTranslationType() { return gd.translationType; }

		public void setScalingType(int x) { gd.scalingType = x; }
		public int getScalingType() { return gd.scalingType; }

	} // End of Class
} // End of Polyapplet
