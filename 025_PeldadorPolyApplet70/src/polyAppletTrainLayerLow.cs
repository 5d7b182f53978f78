namespace Peldador.PolyApplet70

{



/**

 *PolyAppletTrainLayerLow:This is computation layer of the Pattern Recognition Applet. 

*/

internal class polyAppletTrainLayerLow: polyAppletTrainLayerData

{



	/**

     * Constructor

     */

	internal polyAppletTrainLayerLow(polyAppletTrain70 a1) :base(a1)

	{

	}

}

}
