using Peldador.TransApplet70.Helper70;
namespace Peldador.TransApplet70.Counting70
{
/**
@ Processing core layer of a connecting processer. 
	\li It is somewhat different from an degital image processor, in such processing, we need to 
	partition the entire work into a few steps. 
	*/
public class CountingLayer : CountingLayerlow
{

  	/** \brief Constructor 
	\param a1 The Counting70 object object
	 \li just save the Counting70 object.
	 */
	public CountingLayer (Counting70 a1): base( a1)
	{
	} /// CountingLayer

	/**
		\brief To set the binary array according to the input array
		 
		Computes the binary array: pixels with a value of 49 or more
	  	are marked 1, all other pixels are marked 0.
	*/
	internal bool setBinaryArray()
	{
		if (inputArray == null)
		{
			return false;
		}
		// always copy the input array
		
		int v=new_w*new_h;
		// length check
		if (v > inputArray.Length)
		{
			return false;
		}

		binaryArray = new int[inputArray.Length];

		
		int sum1 = 0; 	// set as the total area
		for (int i = 0; i < inputArray.Length; i++)
		{
			if (inputArray[i] >= 49)
			{
				binaryArray[i] = 1;
				sum1 = sum1 + 1;
			}
			else
			{
				// 0
				binaryArray[i] = 0;
			}
		}

		area = sum1;
		return true;
	} /// setBinaryArray
	/**
	\brief to set the connect array by computer the connected components 
	*/
	internal bool setConnectArray()
	{
		if (binaryArray == null)
		{
			// this computation must be done on the base of the binary
			// made by the previous computation.
			return false;
		}
		// the border will set the area size to zero
		connectArray = new int[inputArray.Length];
		for (int j = 1; j < new_h - 1; j++)
		{
			for (int i = 1; i < new_w - 1; i++)
			{
				if (binaryArray[i + new_w * j] == 0)
				{
					// the connection setup does not hurt (change) any value in binarArray at all
					connectArray[i + new_w * j] = 0;
				}
				else
				{
					// activate
					connectArray[i + new_w * j] = binaryArray[i + new_w * j] + binaryArray[(i - 1) + new_w * j] + binaryArray[(i + 1) + new_w * j] + binaryArray[i + new_w * (j - 1)] + binaryArray[(i - 1) + new_w * (j - 1)] + binaryArray[(i + 1) + new_w * (j - 1)] + binaryArray[i + new_w * (j + 1)] + binaryArray[(i - 1) + new_w * (j + 1)] + binaryArray[(i + 1) + new_w * (j + 1)];
					if (connectArray[i + new_w * j] < connectThreshold)
					{
						connectArray[i + new_w * j] = 0;
					}
				}
			}
		}
		return true;
	} /// setConnectArray
	/**
	\brief to set the counting array by computer the blobs
	*/
	internal bool setCountingArray()
	{
		// first step: check pre condition
		if (connectArray == null)
		{
			// this computation must be done on the base of the binary
			// made by the previous computation.
			return false;
		}
		// second step: preparing for the work
		countingArray = new int[inputArray.Length];
		flagArray = new int[ARRAYSIZE];
		// edge array as well
		edgeArray = new int[inputArray.Length];
		theCount = 0;
		// third, the core work
		for (int j = 1; j < new_h - 1; j++)
		{
			for (int i = 1; i < new_w - 1; i++)
			{
				processing(i, j);
			}
		}
		// fourth: reset and get statistics
		getStatistics();

		return true;
	} /// setCountingArray

	/**
	\brief to set the edge array by computer the edge components 
	*/
	internal bool setEdgeArray()
	{
		
		// check pre condition
		if (countingArray == null)
		{
			// this is not critical, but we do have to check it anyway
			return false;
		}
		int i, j;
		// third, the core work
		for (j = 1; j < new_h - 1; j++)
		{
			for (i = 1; i < new_w - 1; i++)
			{
				processingEdge4(i, j);
			}
		}
		// do the statistics
		bool done = getStatistics();
		if (!done)
		{
			return false;
		}
		return true;
	} /// setEdgeArray

	/**
	\ brief to get the statistics
	*/
	internal bool getStatistics()
	{
		// fourth: reset and get statistics
		sizeArray = new int[theCount + 1];
		xArray = new int[theCount + 1];
		yArray = new int[theCount + 1];
		// the internal edge array of the blobs
		sizeArrayEdge = new int[theCount + 1];

		bool done = initStatistics();
		if (!done)
		{
			return false;
		}
		done = dataStatistics();
		if (!done)
		{
			return false;
		}

		// added for perimter calculations
		done = dataStatisticsEdge();
		if (!done)
		{
			return false;
		}


		// fifth: size cutof
		done = sizeCut();
		if (!done)
		{
			return false;
		}

		// sixth: size the results	
		done = resultsStatistics();

		if (!done)
		{
			return false;
		}
		// seventh: do the sort of size, x and y with respect of size
		done = sortStatistics();
		if (!done)
		{
			return false;
		}
		status = true;
		return true;
	} /// getStatistics


} // class
}
