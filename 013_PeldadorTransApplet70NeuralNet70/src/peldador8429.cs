/*
 * Holds the settings and working state of a recognition run, and shows messages in a rich text
 * box. Two peldador3679 lists, bm_order and bm_index, hold the working data. update1Pass stores
 * them, with the pixel bounds and segment corners, in slot x of per-class arrays and then starts
 * fresh lists, while assign1Pass loads slot x back. setMinimum and setMaximum scan bm_order for
 * its smallest and largest values, and the abm31 helpers work imgPos and imgWeight as growable
 * vectors through separate index counters.
 */
using System.Windows.Forms;
using System.IO;
namespace Peldador.TransApplet70.NeuralNet70 {
	internal class peldador8429 {
		public int neuralW = 100;
		public int neuralH = 100;
		public System.Windows.Forms.RichTextBox display;
		public int minimumPixels = 10000;
		public int maximumPixels = 0;
		public int n1 = 0;
		public int m1 = 0;
		public int N = 0;
		internal peldador3679 bm_order;
		internal peldador3679 bm_index;
		public int MAXELEMENTS = 1000;

		public int MAXCLASS = 31;
		public int smallTranSegmentx0;
		public int smallTranSegmenty0;
		public int smallTranSegmentx1;
		public int smallTranSegmenty1;
		public int smallTranSegmentXstart;
		internal peldador3679[] bm_order1;
		internal peldador3679[] bm_index1;
		public int[] minimumPixels1;
		public int[] maximumPixels1;
		public int[] smallTranSegmentx0_1;
		public int[] smallTranSegmenty0_1;
		public int[] smallTranSegmentx1_1;
		public int[] smallTranSegmenty1_1;
		public int[] smallTranSegmentXstart_1;


		internal System.IO.Stream Instream;

		internal System.IO.Stream InstreamUse;
		internal System.IO.Stream InstreamR;
		internal System.IO.Stream Outstream;


		public int bm_Symx = 0;
		public int bm_Symy = 0;
		public int bm_SymxScale = 0;
		public int bm_SymyScale = 0;
		public int bm_SymzRotate = 0;


		public int bm_SymStart = -1;
		public int bm_SymEnd = -1;
		public int bm_SymxDim = -1;
		public int bm_SymyDim = -1;
		public int bm_line = -1;
		public int bm_line2 = -1;
		public int bm_line3 = -1;
		public int bm_line4 = -1;
		public int bm_line5 = -1;
		public int SetOfSymmetryIndex = 0;

		//Neural Net parameter
		public int blurring;
		public int rotationType = 0;
		public int translationType = 0;
		public int scalingType = 0;
		public int type = 0;

		public int segmentSize;

		public int[] imgPos;
		public long[] imgWeight;
		public int imgPosI;
		public int imgWeightI;

		//advisor for parameters


		public int advisorBlurringSum;
		public int advisorBlurringCount;

		public int advisorIntWeightSum;
		public int advisorIntWeightCount;


		public int advisorSensitivitySum;
		public int advisorSensitivityCount;


		public int sensitivity = 50;



		public int weightCut = 100;


		/// <summary>
		/// These default paths are built from the working directory at the moment the object is
		/// constructed, not when the files are opened.
		/// </summary>
		public string Trainfilename = System.IO.Directory.GetCurrentDirectory() + "\\example1a.txt";
		public string Retrainfilename = System.IO.Directory.GetCurrentDirectory() + "\\example1a.txt";
		public string recognition1 = System.IO.Directory.GetCurrentDirectory() + "\\example1b.txt";
		public string Outputfilename = System.IO.Directory.GetCurrentDirectory() + "\\example1c.txt";

		public string UserDistfilename = System.IO.Directory.GetCurrentDirectory() + "\\example1.usd";

		public string Helpfilename = System.IO.Directory.GetCurrentDirectory() + "\\example1a.txt";

		private int trainCode = 1762498456;
		private int retrainCode = 1456756769;
		private int recognitionCode = 1980567378;


		public const int EOL = 65000;
		public const int EOL0 = 6;
		public const int SymxTranslation1D = 1;
		public const int SymyTranslation1D = 1;
		public const int SymxScaling1D = 2;
		public const int SymyScaling1D = 2;
		public const int SymxTranslation2D = 3;
		public const int SymyTranslation2D = 3;
		public const int Symxytranslation2D = 3;
		public const int SymxScaling2D = 4;
		public const int SymyScaling2D = 4;
		public const int SymxyScaling2D = 4;
		public const int SymzRotate2D = 5;
		public const int SymzRotatexScaling2D = 6;
		public const int SymzRotateyScaling2D = 6;
		public const int SymzRotatexyScaling2D = 6;

		public const int abmNormalSensitive = 0;
		public const int abmSensitive = 1;
		public const int abmSensitivePlus = 2;
		public const int abmInsensitive = 3;
		public const int abmInsensitivePlus = 4;

		public const int bm_TestTrainFile = 0;
		public const int bm_shareware = 0;

		public peldador8429(System.Windows.Forms.RichTextBox display) {
			this.display = display;
			bm_order = new peldador3679();
			bm_index = new peldador3679();
			// Slots hold null lists and zero bounds until update1Pass fills them, so
			// assign1Pass(x) needs an earlier update1Pass(x).
			bm_order1 = new peldador3679[MAXCLASS];
			bm_index1 = new peldador3679[MAXCLASS];
			minimumPixels1 = new int[MAXCLASS];
			maximumPixels1 = new int[MAXCLASS];
			smallTranSegmentx0_1 = new int[MAXCLASS];
			smallTranSegmenty0_1 = new int[MAXCLASS];
			smallTranSegmentx1_1 = new int[MAXCLASS];
			smallTranSegmenty1_1 = new int[MAXCLASS];
			smallTranSegmentXstart_1 = new int[MAXCLASS];
		}




		public void update1Pass(int x) {
			// The slot keeps references to the current lists, not copies; replacing bm_order and
			// bm_index afterwards stops later inserts from changing the stored pass.
			bm_order1[x] = bm_order;
			bm_index1[x] = bm_index;
			minimumPixels1[x] = minimumPixels;
			maximumPixels1[x] = maximumPixels;
			smallTranSegmentx0_1[x] = smallTranSegmentx0;
			smallTranSegmenty0_1[x] = smallTranSegmenty0;
			smallTranSegmentx1_1[x] = smallTranSegmentx1;
			smallTranSegmenty1_1[x] = smallTranSegmenty1;
			smallTranSegmentXstart_1[x] = smallTranSegmentXstart;
			bm_order = new peldador3679();
			bm_index = new peldador3679();
		}
		public void assign1Pass(int x) {
			// Loads references, so inserts into bm_order or bm_index after this also change the
			// lists stored in slot x.
			bm_order = bm_order1[x];
			bm_index = bm_index1[x];
			minimumPixels = minimumPixels1[x];
			maximumPixels = maximumPixels1[x];
			smallTranSegmentx0 = smallTranSegmentx0_1[x];
			smallTranSegmenty0 = smallTranSegmenty0_1[x];
			smallTranSegmentx1 = smallTranSegmentx1_1[x];
			smallTranSegmenty1 = smallTranSegmenty1_1[x];
			smallTranSegmentXstart = smallTranSegmentXstart_1[x];
		}

		public void error(string errorMsg) {
			// Replaces the whole display text rather than appending, so earlier messages
			// disappear.
			this.setText(errorMsg);
		}


		//Function to simulate "imgPos" as push_back in C++
		public void abm31a() {
			// The push moves the index forward first, so after abm31a1 sets it to -1 the first
			// push gives index 0; call abm31a2 next to store the value, and imgPos must already be
			// allocated with room for that index.
			imgPosI++;
		}

		//Function to simulate "imgWeight" as push_back in C++
		public void abm31b() {
			imgWeightI++;
		}

		//Function to simulate "imgPos" as clear in C++
		public void abm31a1() {
			imgPosI = -1;
		}
		//Function to simulate "imgWeight" as clear in C++
		public void abm31b1() {
			imgWeightI = -1;
		}
		//Function to simulate "imgPos" as back in C++
		public void abm31a2(int x) {
			imgPos[imgPosI] = x;
		}
		//Function to simulate "imgWeight" as back in C++
		public void abm31b2(long x) {
			imgWeight[imgWeightI] = x;
		}

		public void setMinimum() {
			int Int_;
			// Starting from N means the result is N when every value before the EOL sentinel is at
			// least N.
			int minimumOut = N;
			bm_order.Reset();
			// The scan starts at position 0 and stops at the first item equal to EOL (65000), so
			// bm_order must hold that sentinel after its values for the walk to end within the
			// inserted items.
			while (bm_order.CurrentItem() != peldador8429.EOL) {
				Int_ = (bm_order.CurrentItem());
				if (minimumOut > Int_) {
					minimumOut = Int_;
				}
				bm_order.Advance();

			}
			this.minimumPixels = minimumOut;
		}


		public long weightGap(int sign, int N) {
			// Gives a gap only for N of 10000, 8100, 6400, 4900, 3600 or 2500 (100, 90, 80, 70, 60
			// and 50 squared), scaled by sign; weightGap(-1, 6400) gives -30, and any other N
			// gives -1 whatever the sign.
			if (N == 10000)
				return sign * 50;
			else if (N == 8100)
				return sign * 35;
			else if (N == 6400)
				return sign * 30;
			else if (N == 4900)
				return sign * 25;
			else if (N == 3600)
				return sign * 25;
			else if (N == 2500)
				return sign * 13;
			else return -1;
		}
		public void setMaximum() {
			int Int_;
			// Starts at 0, so the result is 0 when no value before EOL is positive; the scan order
			// and sentinel rule match setMinimum.
			int maximumOut = 0;
			bm_order.Reset();
			while (bm_order.CurrentItem() != peldador8429.EOL) {
				Int_ = (bm_order.CurrentItem());
				if (maximumOut < Int_) {
					maximumOut = Int_;
				}
				bm_order.Advance();

			}
			this.maximumPixels = maximumOut;

		}
		public void advisor() {
			// Zeroes the three sum and count pairs so a new round of accumulation starts from
			// zero.
			this.advisorBlurringSum = 0;
			this.advisorBlurringCount = 0;
			this.advisorIntWeightSum = 0;
			this.advisorIntWeightCount = 0;
			this.advisorSensitivitySum = 0;
			this.advisorSensitivityCount = 0;
		}

		private void appendText(string s) {
			display.AppendText(s);
		}
		private void setText(string s) {
			display.Text=s;
		}
	} //peldador8429
}
