/*
 * Counts the marked cells in a grid and passes them to TrainHigh once a fixed code matches. A
 * successful train is kept in trainStatus, which retrain requires before appending.
 */
namespace Peldador.PolyApplet70

{

using Peldador.TransApplet70.Helper70;



/**

 *PolyAppletTrainLayer:This is computation layer of the Character Recognition Applet. 

*/

internal class polyAppletTrainLayer:polyAppletTrainLayerLow

{



	/**

     *Constructor

     */

	internal polyAppletTrainLayer(polyAppletTrain70 a1):base(a1)

	{

	}



	//normal train call

	public bool train(int [] position2) {

	// Each int is taken as a character code, so a marked cell arrives as 49 for '1'.
	char[] cArr = new char[position2.Length];

	for (int p=0;p<position2.Length;p++) {

	cArr[p]=(char)position2[p];

	}

	return train(cArr);

	}



	//normal train call

	public bool train(char [] position1) {

	// Counts entries above '0' within the first gd.N, so the array needs at least gd.N entries.
	int iSum = 0;

	for (int p =0; p<a.gd.N;p++)

		if (position1[p] > '0') iSum++;

	return train33(SecurityTrain, position1, iSum);

	}



	//super train call

	public bool train33(int x, char []position1, int sum) {

	// Any other code gets a message and false, and trainStatus is left unchanged.
	if (x != SecurityTrain) {

		a.appendText("Train initialization fails!");

		return false;

	}

	trainStatus = trnh.htrain33(a.gd.SetOfSymmetryIndex, sum, position1);

	return trainStatus;

	}



	

	internal bool retrain(int [] position2) {

	char[] cArr = new char[position2.Length];

	for (int p=0;p<position2.Length;p++) {

	cArr[p]=(char)position2[p];

	}

	return retrain(cArr);

	}



	internal bool retrain(char [] position1) {

	int iSum = 0;

	for (int p =0; p<a.gd.N;p++)

		if (position1[p] > '0') iSum++;

	return retrain33(SecurityRetrain, position1, iSum);

	}



	public bool retrain33(int x, char[] position, int sum) {

	if (x != SecurityRetrain) {

		a.appendText("Retrain initialization fails!");

		return false;

	}

	// The hretrain33 result is ignored; true follows any earlier successful train.
	if (trainStatus) {

		trnh.hretrain33(a.gd.SetOfSymmetryIndex, sum, position);

		return true;

	}

	else {

		a.appendText("Please train ABM first");

		return false;

	}

	}



}

}
