using Peldador.TransApplet70.Helper70;
namespace Peldador.TransApplet70.Counting70
{
/**
@ Data of the processing core layer of a connecting processer. 
	\li 
	It is somewhat different from an degital image processor, in such processing, we need to 
	partition the entire work into a few steps. 
	*/
public class CountingLayerData
{

  	/**
  	 The Area threshold, default value 7, change apply after apply or method call
	*/
	internal int areaThreshold=7;
  	/**
  	 The internal size of the work arraies
	*/
	internal int ARRAYSIZE = 1000;
	internal bool status=false;
  	/**
  	 The number of objects counted in current processing. change apply after apply or method call
	*/
	// the important parameters, the number of objects and maximal, minimal and average size
	internal int nObject=0;
  	/**
  	 The maximum area of the objects. 
	*/
	internal int maxSize=0;
  	/**
  	 The minimum area of the objects. 
	*/
	internal int minSize=0;
  	/**
  	 The average area of the objects. 
	*/
	internal int avgSize=0;
  	/**
  	 The index of the object that with the maximum area, the index is the array index in the 
	object array.
	*/
	internal int maxIndex=0;
  	/**
  	 The index of the object that with the minimum area
	*/
	internal int minIndex=0;
  	/**
  	 the total area of all objects
	*/
	internal int area=0;			// the total size of all objects

	internal bool canPrint=false;
  	/**
  	 The input array, it is an internal structure, which contains a bitmap of the input image.
	*/
	internal int[] inputArray;
  	/**
  	 The input array of x position, used to pass the arrays as parameters
	*/
	internal int[] inputArrayX;
  	/**
  	 The input array of y position, used to pass the arrays as parameters
	*/
	internal int[] inputArrayY;
  	/**
  	 The internal image data width. 
	*/
	internal int new_w=0;	
  	/**
  	 The internal image data height.
	*/
	internal int new_h=0; 	

	internal int sum=0;
	private System.Drawing.Bitmap b;
	internal int[] binaryArray; // array of the input array binarized in step 1
  					// and set of arraies after the computation
	internal int[] connectArray;
	internal int[] countingArray;
	internal int[] edgeArray;
	internal int[] flagArray;   // a case with a more than 2 connected, this flag array may be toggled at least twice
	internal int[] sizeArray;   // each blob has a size, counted by pixels
	internal int[] sizeArrayEdge;   // each blob has a perimeter, counted by pixels
	internal int  connectThreshold=3;		// the threshold for removing the isolated pixel
	internal int[] xArray;      // the avg sum of x positios
	internal int[] yArray;      // the avg sum of y positios
	internal int[] sizeArrayFinal;   // the final size array for objects
	internal int[] sizeArrayEdgeFinal;   // the final size array for objects
	internal int[] xArrayFinal; // the final xposition array of x, ordered
	internal int[] yArrayFinal; // the final yposition array of y, order

  	/** \brief Constructor 
	 \li there is no parameter.
	 */
	public CountingLayerData()
	{
	} /// CountingLayerData
  	/** 
  	\brief Set the input
	\param inputArray1 the array of the image; values of 49 and above are treated as object pixels
	\param new_w1 the width of the image
	\param new_h1 the height of the image

	The input array is a 2-d array, and the index to access it is calculated as 
	\li i = x + w* y
  	*/
	public void setInput(int[] inputArray1, int new_w1, int new_h1)
	{
		inputArray = inputArray1;
		new_w = new_w1;
		new_h = new_h1;
	} /// setImage
}
}
