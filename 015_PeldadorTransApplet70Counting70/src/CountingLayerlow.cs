using System;
using System.Text;
using Peldador.TransApplet70.Helper70;
namespace Peldador.TransApplet70.Counting70
{
/**
@ Processing core layer of a connecting processer. 
	\li It is somewhat different from an degital image processor, in such processing, we need to 
	partition the entire work into a few steps. 
	*/
public class CountingLayerlow : CountingLayerData
{

  	/** 
	\ an external 
	 reference to hold the external informantion (level up), for example, the 
	calling classes. This class inherited from [CountingLayerData], that will include the 
	internalfields interface here.
  	*/
	// the owner object.
	// we need this to dynamically get the global parameters in the object
	// at runtime, instead of getting the parameters statically at the load or construct times
	internal Counting70 a; 

	internal int theCount=0;// track every count: blob and map color to a (region) block

	/** \brief Constructor 
	\param a1 The Counting70 object object
	 \li save the Counting70 object.
	 */
	public CountingLayerlow (Counting70 a1) : base()
	{
		a = a1;
	} /// CountingLayerlow

	/** 
	\ brief Printing the current array
	\param theArray the array to be printed
	*/
	internal void printArray(int[] theArray)
	{
		if (theArray == null)
		{
			return;
		}
		StringBuilder sb = new StringBuilder();
		for (int j = 0; j < new_h; j++)
		{
			for (int i = 0; i < new_w; i++)
			{
				// No separator, so labels with more than one digit run together; printArray1
				// spaces them.
				sb.Append("" + theArray[i + new_w * j]);
			}
			sb.Append("\n");
		}
		appendText(sb.ToString());
	} /// printArray
	/** 
	\ brief Printing the current array, separated by spaces
	\param theArray the array to be printed
	*/
	internal void printArray1(int[] theArray)
	{
		if (theArray == null)
		{
			return;
		}
		StringBuilder sb = new StringBuilder();
		for (int j = 0; j < new_h; j++)
		{
			for (int i = 0; i < new_w; i++)
			{
				sb.Append(" " + theArray[i + new_w * j]);
			}
			sb.Append("\n");
		}
		appendText(sb.ToString());
	} /// printArray1


	/** 
	\ brief Printing the binarized array 
	*/
	internal void printBinaryArray()
	{
		if (binaryArray == null)
		{
			return;
		}
		printArray(binaryArray);
        appendText("Area = " + area + "\n");

	} /// printBinaryArray
	/** 
	\ brief Printing the connecting array 
	*/
	internal void printConnectArray()
	{
		if (connectArray == null)
		{
			return;
		}
		printArray(connectArray);
        appendText(" (w, h) = " + new_w + " " + new_h + " Area = " + area + "\n");
	} /// printConnectArray



	/** 
		Initlize the area array of blobs. 
	 */
	protected bool initStatistics()
	{
		try
		{
			// Loops 0..theCount inclusive, covering background label 0 and every issued label;
			// must run before dataStatistics, which only adds.
			for (int blobIndex = 0; blobIndex <= theCount; blobIndex++)
			{
				sizeArray[blobIndex] = 0;
				sizeArrayEdge[blobIndex] = 0;
				xArray[blobIndex] = 0;
				yArray[blobIndex] = 0;
			}
		}
		catch (ArgumentOutOfRangeException e)
		{
			setText("" + e + "\n");
			return false;
		}
		return true;
	} /// initStatistics
	/**
	try to calculate the statistics, every pixel will be visited from the first to the last 
	pixel. 
	*/
	protected bool dataStatistics()
	{
		try
		{
			// Border rows and columns are skipped, matching the region processing labels.
			for (int j = 1; j < new_h - 1; j++)
			{
				for (int i = 1; i < new_w - 1; i++)
				{
					int currentIndex = countingArray[i + new_w * j];
					if (currentIndex > 0)
					{
						// Any label still present in countingArray is flagged again, whatever
						// merge left in flagArray.
						flagArray[currentIndex] = 1; 	// track every indice with the value 1
						sizeArray[currentIndex]++; 	// for each blob
						// Coordinate sums here become means in resultsStatistics, which divides in
						// place, so it must run once per count.
						xArray[currentIndex] += i; 	// avg
						yArray[currentIndex] += j; 	// avg
					}
				}
			}
		}
		catch (ArgumentOutOfRangeException e)
		{
			setText("" + e + "\n");
			return false;
		}
		return true;

	} /// dataStatistics

	/**
	try to calculate the statistics for the perimeter of the object, every pixel will be visited from the first to the last 
	pixel. 
	*/
	internal bool dataStatisticsEdge()
	{
		if (edgeArray == null)
		{
			setText(" No Perimeter array!\n");
			return false;
		}
		try
		{
			for (int j = 1; j < new_h - 1; j++)
			{
				for (int i = 1; i < new_w - 1; i++)
				{
					int currentIndex = edgeArray[i + new_w * j];
					// Labels outside sizeArrayEdge are skipped rather than written.
					if ((currentIndex > 0) && currentIndex < sizeArrayEdge.Length)
					{
					sizeArrayEdge[currentIndex]++; 	// for each blob
					}
				}
			}
		}
		catch (Exception e)
		{
			setText("" + e + "\n");
			return false;
		}
		return true;

	} /// dataStatisticsEdge

	/**
	\ just set those blobs with small area size to zero in the flagArray[] 
	*/
	protected bool sizeCut()
	{
		try
		{
			for (int blobIndex = 0; blobIndex <= theCount; blobIndex++)
			{
				// if the sizeBlob is less than the threshold, will not count
				if (sizeArray[blobIndex] < areaThreshold)
				{
					flagArray[blobIndex] = 0;
				}
			}
		}
		catch (ArgumentOutOfRangeException e)
		{
			setText("" + e + "\n");
			return false;
		}
		return true;
	} /// sizeCut
	/**
	calculate the results.

	Note: it can treat the empty reult properly, that is, when there is nothing to calculate, we still can return
	with no problem.
	*/
	protected bool resultsStatistics()
	{
		try
		{
			nObject = 0;
			maxSize = 0;
			minSize = 0;
			avgSize = 0;
			for (int blobIndex = 0; blobIndex <= theCount; blobIndex++)
			{
				if (flagArray[blobIndex] == 1)
				{
					nObject++;
					maxSize = Math.Max(maxSize, sizeArray[blobIndex]);
					// The first kept blob seeds minSize; with no blobs it stays 0.
					minSize = (nObject == 1) ? sizeArray[blobIndex] : Math.Min(minSize, sizeArray[blobIndex]);
					avgSize = avgSize + sizeArray[blobIndex];
					if (sizeArray[blobIndex] > 0)
					{
						// Integer division truncates: pixels at x = 1 and 2 give 3 / 2 = 1.
						xArray[blobIndex] = xArray[blobIndex] / sizeArray[blobIndex];
						yArray[blobIndex] = yArray[blobIndex] / sizeArray[blobIndex];
					}
				}
			}

			// do this outside the for loop
			if (nObject > 0)
			{
				// Integer mean, e.g. sizes 3 and 4 give 7 / 2 = 3.
				avgSize = avgSize / nObject;
			}
			else
			{
				avgSize = 0;
			}
		}
		catch (ArgumentOutOfRangeException e)
		{
			setText("" + e + "\n");
			return false;
		}
		return true;
	} /// resultsStatistics

	/**
	do the sort. 

	Note: it can treat the empty sort properly, that is, when there is nothing to sort, we still can return
	with no problem.
	*/
	protected bool sortStatistics()
	{
		try
		{
			// Sized by nObject from resultsStatistics; flagArray must not change in between or k
			// runs past the arrays.
			sizeArrayFinal = new int[nObject];
			sizeArrayEdgeFinal = new int[nObject];
			xArrayFinal = new int[nObject];
			yArrayFinal = new int[nObject];
			int k = 0;
			area = 0;
			int i;
			for (i = 0; i <= theCount; i++)
			{
				if (flagArray[i] == 1)
				{
					sizeArrayFinal[k] = sizeArray[i];
					sizeArrayEdgeFinal[k] = sizeArrayEdge[i];
					xArrayFinal[k] = xArray[i];
					yArrayFinal[k] = yArray[i];
					// area is the total of kept blobs only, in pixels.
					area = area + sizeArray[i]; 	// by the way
					k = k + 1;
				}
			}
		// do the sort here
			Counting70Mergesort sortHime = new Counting70Mergesort(nObject,
			sizeArrayFinal, xArrayFinal, yArrayFinal, sizeArrayEdgeFinal, a.msg.display3);
			sortHime.sort();
		}
		catch (ArgumentOutOfRangeException e)
		{
			setText("" + e + "\n");
			return false;
		}
		return true;
	} /// sortStatistics

	/**
		\brief to handle each points 
		\param i the i coordinate
		\param j the j coordinate

		to handle each points, i is the column index and j is the row index.
	*/
	protected bool processing(int i, int j)
	{
		if (connectArray[i + new_w * j] == 0)
		{
			countingArray[i + new_w * j] = 0;
			return true;
		}
		// the case with a more than 2 connected, this flag array may be toggled at least twice
		int a = countingArray[(i - 1) + new_w * (j - 1)];
		int b = countingArray[i + new_w * (j - 1)];
		int c = countingArray[(i + 1) + new_w * (j - 1)];
		int d = countingArray[(i - 1) + new_w * j];

		merge(a, b, i, j);
		// refresh, these values has been
		//destroyed after the merge, since they share the
		// same memory space called countingArray.
		a = countingArray[(i - 1) + new_w * (j - 1)];
		b = countingArray[i + new_w * (j - 1)];
		c = countingArray[(i + 1) + new_w * (j - 1)];
		d = countingArray[(i - 1) + new_w * j];

		merge(a, c, i, j);
		a = countingArray[(i - 1) + new_w * (j - 1)];
		b = countingArray[i + new_w * (j - 1)];
		c = countingArray[(i + 1) + new_w * (j - 1)];
		d = countingArray[(i - 1) + new_w * j];

		merge(a, d, i, j);
		a = countingArray[(i - 1) + new_w * (j - 1)];
		b = countingArray[i + new_w * (j - 1)];
		c = countingArray[(i + 1) + new_w * (j - 1)];
		d = countingArray[(i - 1) + new_w * j];

		merge(b, c, i, j);
		a = countingArray[(i - 1) + new_w * (j - 1)];
		b = countingArray[i + new_w * (j - 1)];
		c = countingArray[(i + 1) + new_w * (j - 1)];
		d = countingArray[(i - 1) + new_w * j];

		merge(b, d, i, j);
		a = countingArray[(i - 1) + new_w * (j - 1)];
		b = countingArray[i + new_w * (j - 1)];
		c = countingArray[(i + 1) + new_w * (j - 1)];
		d = countingArray[(i - 1) + new_w * j];

		// After these six merges every labelled neighbour holds one label, so the first positive
		// one below is the shared label.
		merge(c, d, i, j);

		if (a > 0)
		{
			countingArray[i + new_w * j] = a;
		}
		else if (b > 0)
		{
			countingArray[i + new_w * j] = b;
		}
		else if (c > 0)
		{
			countingArray[i + new_w * j] = c;
		}
		else if (d > 0)
		{
			countingArray[i + new_w * j] = d;
		}
		else
		{
			// No labelled neighbour starts a new blob. theCount is the highest label issued, and 0
			// stays background.
			theCount = theCount + 1;
			// Once ARRAYSIZE-1 is reached, every later new blob reuses that last label, so those
			// blobs are counted as one.
			if (theCount > (ARRAYSIZE - 1))
			{
				theCount = ARRAYSIZE - 1;
			}
			flagArray[theCount] = 1;
			countingArray[i + new_w * j] = theCount;
		}
		return true;
	} /// processing

	/**
		\brief merge the collisions
	*/
	private bool merge(int a, int b, int iL, int jL)
	{

		// if either is blank, then ok
		if (a == 0)
		{
			return true;
		}

		if (b == 0)
		{
			return true;
		}

		if (a == b)
		{
			return true;
		}

		// Label b is folded into a across every finished row from row 1, then along the current
		// row up to column iL; pixels after (iL, jL) are not labelled yet.
		for (int j = 1; j < jL; j++)
		{
			for (int i = 1; i < new_w; i++)
			{
				if (countingArray[i + new_w * j] == b)
				{
					countingArray[i + new_w * j] = a;
				}
			}
		}

		for (int j = jL; j <= jL; j++)
		{
			for (int i = 1; i <= iL; i++)
			{
				if (countingArray[i + new_w * j] == b)
				{
					countingArray[i + new_w * j] = a;
				}
			}
		}

		// b is retired; a stays flagged, and later passes skip any label whose flag is 0.
		flagArray[b] = 0;
		return true;
	} /// merge

	/** 
	\ brief Printing the counting  array 
	*/
	internal void printCountingArray()
	{
		if (countingArray == null)
		{
			return;
		}
		printArray1(countingArray);
	} /// printCountingArray

	/**
		\brief to handle each points 
		\param i the i coordinate
		\param j the j coordinate

		to handle each points, i is the column index and j is the row index.
	*/
	protected bool processingEdge8(int i, int j)
	{
		// the border is a pre condition
		if (countingArray[i + new_w * j] == 0)
		{
			edgeArray[i + new_w * j] = 0;
			return true;
		}
		int[] ar = new int[8];
		// Rows j-1 and j+1 are read, so only interior pixels may be passed here.
		ar[0] = countingArray[(i - 1) + new_w * (j - 1)];
		ar[1] = countingArray[i + new_w * (j - 1)];
		ar[2] = countingArray[(i + 1) + new_w * (j - 1)];
		ar[3] = countingArray[(i - 1) + new_w * j];
		ar[4] = countingArray[(i + 1) + new_w * j];
		ar[5] = countingArray[(i - 1) + new_w * (j + 1)];
		ar[6] = countingArray[i + new_w * (j + 1)];
		ar[7] = countingArray[(i + 1) + new_w * (j + 1)];
		
		int count = 0;
		for (int n = 0; n < 8; n++)
		{
			if (ar[n] > 0)
			{
				count++;
			}
		}
		// if there is no neighbor at all ...
		if (count == 0)
		{
			edgeArray[i + new_w * j] = 0;
		}
		else if (count == 8)
		{
			// if all neighbors are set
			edgeArray[i + new_w * j] = 0;
		}
		else
		{
			edgeArray[i + new_w * j] = countingArray[i + new_w * j];
		}

		return true;
	} /// processingEdge8
	/**
		\brief to handle each points 
		\param i the i coordinate
		\param j the j coordinate

		to handle each points, i is the column index and j is the row index.
	*/
	protected bool processingEdge4(int i, int j)
	{
		// the border is a pre condition
		if (countingArray[i + new_w * j] == 0)
		{
			edgeArray[i + new_w * j] = 0;
			return true;
		}
		int[] ar = new int[4];
		// Same rule as processingEdge8 but with the four side neighbours only, so a pixel touching
		// the blob only diagonally still counts as inside.
		ar[0] = countingArray[i + new_w * (j - 1)];
		ar[1] = countingArray[(i - 1) + new_w * j];
		ar[2] = countingArray[(i + 1) + new_w * j];
		ar[3] = countingArray[i + new_w * (j + 1)];
		
		int count = 0;
		for (int n = 0; n < 4; n++)
		{
			if (ar[n] > 0)
			{
				count++;
			}
		}
		// if there is no neighbor at all ...
		if (count == 0)
		{
			edgeArray[i + new_w * j] = 0;
		}
		else if (count == 4)
		{
			// if all neighbors are set
			edgeArray[i + new_w * j] = 0;
		}
		else
		{
			edgeArray[i + new_w * j] = countingArray[i + new_w * j];
		}

		return true;
	} /// processingEdge4
	/** 
	\ brief Printing the edge  array 
	*/
	internal void printEdgeArray()
	{
		if (edgeArray == null)
		{
			return;
		}
		printArray1(edgeArray);
	} /// printEdgeArray
	/**
	\ brief The string to report the results 
	@return the string. */
	internal String toString()
	{
		StringBuilder msgSB = new StringBuilder();
		if (!status)
		{
			// Before a successful count the report is empty.
			return msgSB.ToString();
		}
		msgSB.Append("Count = " + nObject + "\n");
		msgSB.Append("Max Area = " + maxSize + "\n");
		msgSB.Append("Min Area = " + minSize + "\n");
		msgSB.Append("Avg Area = " + avgSize + "\n");
		msgSB.Append("Total Area = " + area + "\n");
		msgSB.Append("x range = [0, " + new_w + ")\n");
		msgSB.Append("y range = [0, " + new_h + ")\n");
		msgSB.Append("ID\tArea\tX\tY\n");
		for (int i = 0; i < nObject; i++)
		{
			msgSB.Append("" + i + "\t" + sizeArrayFinal[i] + "\t" + xArrayFinal[i] + "\t" + yArrayFinal[i] + "\n");
		}
		return msgSB.ToString();
	} /// toString

	/** 
	\ brief Printing the counting results to the output  array 
	*/
	internal void printResults()
	{
		appendText("Count = " + nObject + "\n");
		appendText("Max Area = " + maxSize + "\n");
		appendText("Min Area = " + minSize + "\n");
		appendText("Avg Area = " + avgSize + "\n");
		appendText("Total = " + area + "\n");
		appendText("x range = [0, " + new_w + ")\n");
		appendText("y range = [0, " + new_h + ")\n");
		appendText("ID\tArea\tX\tY\tLength\n");
		for (int i = 0; i < nObject; i++)
		{
			appendText("" + i + "\t" + sizeArrayFinal[i] + "\t" + xArrayFinal[i] + "\t" + yArrayFinal[i] + "\n");
		}
	} /// printResults

	/** 
	\ brief Printing the counting results to the output  array 
	*/
	internal void printResults_old()
	{
		appendText("Count = " + nObject + "\n");
		appendText("Max Size = " + maxSize + "\n");
		appendText("Min Size = " + minSize + "\n");
		appendText("Avg Size = " + avgSize + "\n");
		appendText("x range = [0, " + new_w + ")\n");
		appendText("y range = [0, " + new_h + ")\n");
		appendText("ID\tSiz\tX\tY\n");
		
		for (int i = 0; i <= theCount; i++)
		{
			if (flagArray[i] == 1)
			{
				appendText("" + i + "\t" + sizeArray[i] + "\t" + xArray[i] + "\t" + yArray[i] + "\n");
			}
		}
	} /// printResults_old



	/** 
	\ brief append text to the message window
	\param s the string to be appended
	*/
	internal void appendText(String s)
	{
		// Output goes through the owner so its current message window is used, not one fixed at
		// construction.
		a.msg.appendText(s);
	} /// append
	/**
	\ brief set text of the message window with the given string 
	\param s the string to be set
	*/
	internal void setText(String s)
	{
		a.msg.setText(s);
	} /// setText
}
}
