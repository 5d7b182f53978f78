/*
 * Builds training records in the shared GlobalData lists, with the value 65000 closing bm_order.
 * InstallVector writes one record as a count in bm_order, cell/value pairs in bm_index and five
 * box numbers in bm_aux. htrain33 clears the lists and starts anew, while hretrain33 walks to the
 * end and appends; both pass symmetry work to SymHigh.
 */
namespace Peldador.PolyApplet70

{

using Peldador.TransApplet70.Helper70;



internal class TrainHigh {

	/// <summary>
	/// Codes for SymmetryTrain; 0 or any unlisted value selects no symmetry.
	/// </summary>
	public const int SymxTranslation1D = 1;

	public const int SymxScaling1D = 2;

	public const int SymxyTranslation2D = 3;

	public const int SymxyScaling2D = 4;

	public const int SymzRotate2D = 5;

	public const int SymzRotatexyScaling2D = 6;

	private GlobalData gd;

	internal Helper70 h70;

	private SymHigh sh;



	public TrainHigh(Helper70 h70a, GlobalData gd)

	{

	h70 = h70a;

	this.gd = gd;

	sh = new SymHigh(h70, gd);

	}



	public void SymmetryTrain(int iSym, int sum, char[] position) {

	switch (iSym) {

		case SymxTranslation1D:

		sh.bm_SymxTranslation1D(sum, position);

		break;



		case SymxyTranslation2D:

		sh.bm_Symxytranslation2D(sum, position);

		break;



		case SymxScaling1D:

		sh.bm_SymxScaling1D(sum, position);

		break;



		case SymxyScaling2D:

		sh.bm_SymxyScaling2D(sum, position);

		break;



		case SymzRotate2D:

		sh.bm_SymzRotate2D(sum, position);

		break;



		case SymzRotatexyScaling2D:

		sh.bm_SymzRotatexyScaling2D(sum, position);

		break;



		default:

		break;

	}

	return;

	}



	public void Clear() {

	gd.bm_order.Clear();

	gd.bm_index.Clear();

	gd.bm_aux.Clear();

	}



	/// <summary>
	/// Records every cell among the first gd.N whose character is '1' or above, storing its index
	/// and digit value. With neuralW 4 and cells 5 and 10 marked, bm_aux gets 1, 1, 2, 2, 0.
	/// </summary>
	public  void InstallVector(int sum, char[] position) { 

	// Starts from opposite extremes so the first marked cell sets both bounds.
	int xmin = gd.neuralW, ymin = gd.neuralH, xmax = 0, ymax = 0;

	for (int p = 0;p<gd.N;p++) {

		if (position[p]>='1') {

		gd.bm_index.InsertAfter(p);

		gd.bm_index.InsertAfter(position[p] - '0');

		xmin = System.Math.Min(xmin, p % gd.neuralW); xmax = System.Math.Max(xmax, p % gd.neuralW);

		ymin = System.Math.Min(ymin, p / gd.neuralW); ymax = System.Math.Max(ymax, p / gd.neuralW);

		}

	}

	// hretrain33 relies on sum equalling the marked-cell count to skip 2*sum bm_index entries.
	gd.bm_order.InsertAfter(sum);

	gd.bm_aux.InsertAfter(xmin);

	gd.bm_aux.InsertAfter(ymin);

	gd.bm_aux.InsertAfter(xmax - xmin + 1);

	gd.bm_aux.InsertAfter(ymax - ymin + 1);

	gd.bm_aux.InsertAfter(0);

	}



	public bool htrain33(int iSym, int sum, char[] position) {

	Clear();

	// Only code 0 stores the raw vector here; other codes leave recording to SymHigh.
	if (iSym == 0) InstallVector(sum, position);

	SymmetryTrain(iSym, sum, position);

	gd.bm_order.InsertAfter(65000);//at the end of the index set

	return true;

	}



	public bool hretrain33(int iSym, int sum, char[] position) {

	gd.bm_order.Reset();

	gd.bm_index.Reset();

	gd.bm_aux.Reset();

	int n;

	// Skips one record at a time until 65000: a count of 3 skips 6 bm_index entries and 5 bm_aux
	// entries.
	while ((n = gd.bm_order.CurrentItem())!= 65000) {

		gd.bm_order.Advance();

		gd.bm_index.AdvanceN(n*2);

		gd.bm_aux.AdvanceN(5);

	}

	// Steps back one entry from where the walk stopped before inserting.
	gd.bm_order.backN(1);

	gd.bm_index.backN(1);

	gd.bm_aux.backN(1);

	InstallVector(sum, position);

	SymmetryTrain(iSym, sum, position);

	gd.bm_order.InsertAfter(65000);//at the end of the index set

	return true;

	}



	private void error(string errorMsg) {

	appendText(errorMsg);

	}



	public string getAppletInfo() {

	return"http://peldador.com: What are you doing?";

	}



	public string toString() {

	return"http://peldador.com: What are you doing?";

	}



	private void appendText(string s) {

	h70.appendText(s);

	}



	private void setText(string s) {

	h70.setText(s);

	}

}



}
