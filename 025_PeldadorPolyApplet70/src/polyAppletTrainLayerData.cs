namespace Peldador.PolyApplet70

{

using Peldador.TransApplet70.Helper70;



/**

 * Data layer of the Pattern Recognition Applet.

 */

internal class polyAppletTrainLayerData 

{



	/**

     * Set code SecurityTrain = 1276494311 

    */

	internal const int SecurityTrain = 1276494311;

	/**

     * Set code SecurityRetrain = 1389652323 

     */

	internal const int SecurityRetrain = 1389652323;





	/**

     * polyAppletTrain70 instance.

     */

    internal  polyAppletTrain70 a;

	/**

     * Trainer instance.

     */

	internal TrainHigh trnh;

	/**

     * Training status.

     */

	internal bool         trainStatus;



	/**

     * Constructor

     */

	internal polyAppletTrainLayerData(polyAppletTrain70 a1)

	{

		a = a1;

		trnh = new TrainHigh(a.h70, a.gd);



	}

}

}
