using System;
using System.Windows.Forms;
namespace Peldador.TransApplet70.Counting70
{
  class Abstractsort
  {
	internal int[] Element;	//we need more than one array 
	internal int[] ElementX;  // now 3 arrays
	internal int[] ElementY;   // for min x and min y, respectively
	internal int[] ElementEdge;	//we need more than one array 
	internal int ArraySize;
	internal Abstractsort(int arraysize, int[] Element1, int[] ElementX1, 
		int[] ElementY1, int[] ElementEdge1)
	{
		ArraySize = arraysize;
		Element = Element1;
		ElementX = ElementX1;
		ElementY = ElementY1;
		ElementEdge = ElementEdge1;
	}

	// swap the entries of all arrays at the two markers
	private void swap(int[] Element, int[] ElementX, int[] ElementY, 
	int[] ElementEdge, int marker1, int marker2)
	{
		int temp = Element[marker1];
		Element[marker1] = Element[marker2];
		Element[marker2] = temp;

		int tempX = ElementX[marker1];
		ElementX[marker1] = ElementX[marker2];
		ElementX[marker2] = tempX;

		int tempY = ElementY[marker1];
		ElementY[marker1] = ElementY[marker2];
		ElementY[marker2] = tempY;

		int tempEdge = ElementEdge[marker1];
		ElementEdge[marker1] = ElementEdge[marker2];
		ElementEdge[marker2] = tempEdge;
	}
 } // Abstractsort

  class Counting70Mergesort : Abstractsort
 {
		
	private int[] Temparray;	
	private int[] TemparrayX;  
	private int[] TemparrayY;  // temp's for min x and min y, respectively
	private int[] TemparrayEdge;	// ones for edge data
	private RichTextBox d;
//constructor class. 
	internal Counting70Mergesort(int arraysize,int[] Element1,int[] ElementX1,int[] ElementY1,int[] Edge1, RichTextBox d1)
	: base(arraysize, Element1, ElementX1, ElementY1, Edge1)
	{
		ArraySize = arraysize;
		Temparray = new int[ArraySize];
		TemparrayX = new int[ArraySize];
		TemparrayY = new int[ArraySize];
		TemparrayEdge = new int[ArraySize];
		d = d1;
	}
//sorting Array: 
  public void sort( )
  {
	for (int k=0; k<ArraySize;k++)
	{
		Temparray[k] = Element[k];
		TemparrayX[k] = ElementX[k];
		TemparrayY[k] = ElementY[k];
		TemparrayEdge[k] = ElementEdge[k];
	}
    RecursiveSort( 0, ArraySize );
  }	// sort

	//the Recursive Interation  
  private void RecursiveSort( int list1, int size )
  {
    if ( size > 1 )
    {
      int list2 = list1 + size / 2;
      int size1 = list2 - list1;
      int size2 = size - size1;
      this.RecursiveSort( list1, size1 );
      this.RecursiveSort( list2, size2 );
      this.Merge( list1, size1, list2, size2 );
    }
  } //RecursiveSort

  // Merging Two  sorted List
  private void Merge( int list1, int size1, int list2, int size2 )
  {
    int pos1, pos2, index;
    pos1 = list1;
    pos2 = list2;
    index = list1;
	//sort them 
    while ( (pos1 < list1 + size1) && (pos2 < (list2 + size2)) )
    {
      if ( Temparray[pos1] > Temparray[pos2] )

      {
        this.Element[index] = Temparray[pos1];
        this.ElementX[index] = TemparrayX[pos1];
        this.ElementY[index] = TemparrayY[pos1];
        this.ElementEdge[index] = TemparrayEdge[pos1];

        index++;
        pos1++;
      }
      else
      {
        this.Element[index] = Temparray[pos2];
        this.ElementX[index] = TemparrayX[pos2];
        this.ElementY[index] = TemparrayY[pos2];
        this.ElementEdge[index] = TemparrayEdge[pos2];

        index++;
        pos2++;
      }
    }
	// copy the rest of the first list
    while ( pos1 < list1 + size1 )
    {
      this.Element[index] = Temparray[pos1];
      this.ElementX[index] = TemparrayX[pos1];
      this.ElementY[index] = TemparrayY[pos1];
      this.ElementEdge[index] = TemparrayEdge[pos1];
      index++;
      pos1++;
    }
	// copy the rest of the second list
    for ( ; pos2 < list2 + size2; pos2++ )
    {
      this.Element[index] = Temparray[pos2];
      this.ElementX[index] = TemparrayX[pos2];
      this.ElementY[index] = TemparrayY[pos2];
      this.ElementEdge[index] = TemparrayEdge[pos2];
      index++;
    }
    //now return the sorted value from the first index till the end
    for ( pos1 = list1; pos1 < list1 + size1 + size2 ; pos1++ )
    {
      Temparray[pos1] = Element[pos1];
      TemparrayX[pos1] = ElementX[pos1];
      TemparrayY[pos1] = ElementY[pos1];
      TemparrayEdge[pos1] = ElementEdge[pos1];
    }
  } //Merge
	/**
		\brief interface to get the sorted element
	*/
  public int[] getArea()
  {
  	return Element;
  }//getArea
	/**
		\brief interface to get the sorted x position of each element
	*/
  public int[] getX()
  {
  	return ElementX;
  }//getX
	/**
		\brief interface to get the sorted y position of each element
	*/
  public int[] getY()
  {
  	return ElementY;
  }//getY
	/**
		\brief interface to get the edge of each element
	*/
  public int[] getEdge()
  {
  	return ElementEdge;
  }//getEdge
 }//class
}
