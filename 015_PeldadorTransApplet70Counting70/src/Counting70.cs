using System;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.ImageProcessing70;
using Peldador.TransApplet70.ReductionFilter70;
using System.Drawing;
using System.Windows.Forms;

namespace Peldador.TransApplet70.Counting70
{
  /// <summary>
  /// Summary description for Counting70.
  /// </summary>
  public class Counting70
  {

  	/** the image processing object, from another class*/
	public ImageProcessing70.ImageProcessing70 ip70;

  	/** the reduction filter object, from another class*/
	public ReductionFilter70.ReductionFilter70 rd70;

  	/** the critical layer image processing object*/
	private CountingLayer cl70;

  	/** the flag for printing the result or not */
	bool canPrint = false;


  	/** 
  		\brief the message writing object, it could append or set the text

  		The <code>msg</code> is a [MessageWindow]. It is used to transfer the log to the   		
		dedicated RichTextBox. The RichTextBox is inside the object, and the message
  		will be displayed inside the specific RichTextBox. 
		Most of the time it is recommended that the <code>msg</code> shared with 
		all other sub packages, or there would be several display window to display
  		the message separatedly.  
  	*/
	// other sub packages use this MessageWindow to transfer the log and message to the 
	// specific RichTextBox
	// They could share the same RichTextBox or process it separetly in each stage of work.
	// Share it is prefered.
  	internal MessageWindow msg;

	public Counting70(MessageWindow msg1, ImageProcessing70.ImageProcessing70 ip70a, ReductionFilter70.ReductionFilter70 rd70a)
	{
		ip70 = ip70a;
		rd70 = rd70a;
		msg = msg1;
		cl70 = new CountingLayer(this);
	} /// Counting70

 	/** 
  		\brief Constructor 

  		The constructor that builds a MessageWindow internally.
		If other packages are used together, this constructor could be used
		to print a seperated window.

  	*/
	public Counting70(RichTextBox dis, ImageProcessing70.ImageProcessing70 ip70a, ReductionFilter70.ReductionFilter70 rd70a)
	{
		ip70 = ip70a;
		rd70 = rd70a;
		msg = new MessageWindow(dis);
		cl70 = new CountingLayer(this);

	} /// Counting70


	/**
	The Windows/Unix version should be different.
	With respect to this version being a Windows version, use this to tell the package.
	*/
	public void setIsWindowsVersion(bool isW)
	{
		if (msg == null)
		{
			return;
		}
		msg.IsWindowsVersion = isW;
	}

	/**
	\brief  The minimum area cut (threshold)
		\param x the area threshold/cutof

		The threshold of the area, for example, if the threshold is set to 6, all candidates with the area less then 
		6 will be rejected and not be considered as an object.  
		
		The <code>AreaThreshold</code> is a positive integer, the default value is 7.

		If it is set to the value <= 1, it will be set to 1.

		If it is set to value > 10000, it will be set to 0.
	@see
		getMinAreaCut()
	*/
	public void setMinAreaCut(int x)
	{
		if (x <= 1)
		{
			cl70.areaThreshold = 1;
		}
		else if (x > 10000)
		{
			cl70.areaThreshold = 0;
		}
		else
		{
			cl70.areaThreshold = x;
		}
	} /// setMinAreaCut
	/**
A get method to get the value of areaThreshold.
@see
setMinAreaCut()
*/
	public int getMinAreaCut()
	{
		return cl70.areaThreshold;
	} /// getMinAreaCut
	/**
	\brief The minimum connectivity criteria.
	@param x the value to be set to

	The Minimum connectivity.  The image pixels that have too few neighboring pixels are taken off. 

	For example, you set the value to 3, then all  pixels that
	has less than 3 connected pixels counting itself (connectThreshold) will be taken off (set to white).
	Therefore, the curve will be thinner and maybe disconnected.

	The valid range of connectivity is from 2 to 9.
	*/
	public void setMinConnectCut(int x)
	{
		if (x <= 2)
		{
			cl70.connectThreshold = 2;
		}
		else if (x >= 9)
		{
			cl70.connectThreshold = 9;
		}
		else
		{
			cl70.connectThreshold = x;
		}
	} /// setMinConnectCut
	/**@brief get the connectThreshold
	@see
	setMinConnectCut
	*/
	public int getMinConnectCut()
	{
		return cl70.connectThreshold;
	} /// getMinConnectCut

	/** @brief Load an image from a local path.
		\param localpath the location of the file in local storage.
		@return true -- if the image is loaded. false otherwise. 
	
	This version is mostly used to test the algorithm.

	*/
	public bool setInput(String localPath)
	{
		System.Drawing.Bitmap bTrain=new System.Drawing.Bitmap(localPath);
		return setInput(bTrain);
	} /// loadImage



  	/** @brief load image to the applet using a bitmap given by another applet.
		\param localImage the image passed from the another applet.
		@return  true if the processing is performed otherwise false. 
	
	\li Load an image to the applet using  the {Bitmap} object passed by the applet. The 
	image is processed and reduced before counting.
  	*/
	public bool setInput(System.Drawing.Bitmap localImage)
	{
		if (localImage == null)
		{
			return false;
		}
		if (localImage.PixelFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb)
		{
			localImage = ip70.checkBitmap(localImage);
		}
		if (localImage == null)
		{
			return false;
		}

		ip70.setImage(localImage);
		bool finishedWork = ip70.imageProcess();
		if (!finishedWork)
		{
			return false;
		}
		rd70.setImage(localImage);
		if (!rd70.getReductionFilterStatus())
		{
			return false;
		}
		int[] inputArray1 = rd70.getArray();
		int new_w1 = rd70.getArrayWidth();
		int new_h1 = rd70.getArrayHeight();
		finishedWork = setInput(inputArray1, new_w1, new_h1);
		return finishedWork;
	} /// loadImage

	/** @brief Load an image from an array.
		@param inputArray1  the array that holds the data
		@param new_w1 the width of the array
		@param new_h1 the height of the array
		@return  true if the processing is performed otherwise false. 
	
	\li Load an image to the applet using the {int[]} array given by the applet. It 
	assumes that there is no header information, that is, only the pixels are left in this array. 
	The length of the inputArray should be new_w1 * new_h1.

  	*/
	public bool setInput(int[] inputArray1,int new_w1,int new_h1)
	{
		cl70.setInput(inputArray1, new_w1, new_h1);
		return getAttributes();
	} /// loadImage


	/**
	@ Log the computation 
	@return true if the computation is done without any problem. 

	The entire work is performed step by step. The work is partitioned into four stages.

	 \li (1) Get the binary image  	
		\li (2) Remove the weakly connected pixels  	
		\li (3) Do the counting and gather the statistics  	
		\li (4) Get the perimeters and gather the statistics again

	*/
	private bool getAttributes()
	{
		// step 1, get the binary array
		bool finishedWork = cl70.setBinaryArray();
		if (!finishedWork)
		{
			return false;
		}
		finishedWork = cl70.setConnectArray();
		if (!finishedWork)
		{
			return false;
		}
		finishedWork = cl70.setCountingArray();
		if (!finishedWork)
		{
			return false;
		}
		finishedWork = cl70.setEdgeArray();
		if (!finishedWork)
		{
			return false;
		}
		if (canPrint)
		{
			cl70.setText(cl70.toString());
			cl70.printEdgeArray();
		}
		return true;

	} /// process
	/**
	Get the number of the boundary boxes 
	*/
	public int getCount()
	{
		return cl70.nObject;
	} /// getCount
  /** 
  @return the maximum area of all objects \li call this method after change the cut-off parameters again and try to get new count. 
  */
	public int getMaxArea()
	{
		return cl70.maxSize;
	} /// getMaxSize
  /** 
@return the minimum area of all objects \li call this method after change the cut-off parameters again and try to get new count.
  */
	public int getMinArea()
	{
		return cl70.minSize;
	} /// getMinArea
  /** 
@return the average area of all objects \li call this method after change the cut-off parameters again and try to get new count.
  */
	public int getAvgArea()
	{
		return cl70.avgSize;
	} /// getAvgArea
  /** 
@return the total area 
	\li call this method to get the total area of all objects in the image.
  */
	public int getTotalArea()
	{
		return cl70.area;
	} /// getTotalArea


	/** 
@return the width  the newly computed width
  */
	public int getNormalizedW()
	{
		return cl70.new_w;
	} /// getNormalizedW

	/** 
	@ brief  Get the normalized image height 
	@return the image height, you should call this method after the image is loaded by {setInput}

  */
	public int getNormalizedH()
	{
		return cl70.new_h;
	} /// getNormalizedH


   /** 
  \li The integer array of the area of all blobs 

	Used to get the area of the bounding boxes; it will be sort from the largest to smallest.
  @returnthe integer array of area in sorted order.  
  */
	public int[] getArea()
	{
		return cl70.sizeArrayFinal;
	} /// getArea
   /** 
 \li The integer array of the area of the perimeter of all blobs 

	Used to get the perimeter of the bounding boxes; it will be sort in the same order of the 
	area.
  @return r the  array of perimeter in the same order of area. 
  */
	public int[] getPerimeter()
	{
		return cl70.sizeArrayEdgeFinal;
	} /// getPerimeter
   /** 
	\li The integer array of the x positions of all blobs, use them with the next 
	{ getY() }.

	Used to get the x position of the bounding boxes; it will be sort in the same order 
	of the 
	area.
  @return the integer array of x position in sorted order. 
  */
	public int[] getX()
	{
		return cl70.xArrayFinal;
	} /// getXPos
   /** 
	\li The integer array of the y positions of all blobs, use them with the previous
	one { getX() }.

	Used to get the y position of the bounding boxes; it will be sort in the same order of the 
	area.
  @return the integer array of y position in sorted order.  
  */
	public int[] getY()
	{
		return cl70.yArrayFinal;
	} /// getYPos

  	/** 
  \li Report the result in the format of string, every line of the object is encoded as a 
	line in the returning string. 
  @return a string  */
	public String toString()
	{
		return cl70.toString();
	} /// toString
  }//Counting70

}
