/*
 * Declares the counting contract: setters and getters for area and connectivity cut-offs, three
 * ways to load an image, and getters for the object count, area statistics, normalized size and
 * per-object arrays.
 */
using System;

namespace Peldador.TransApplet70.Counting70 
{
 /**
	The interface of the Counting70 class
  */

 public interface I_Counting70
 {


  void setMinAreaCut(int x);
  int getMinAreaCut();
  void setMinConnectCut(int x);
  int getMinConnectCut();
  bool setInput(int[] inputArray1, int new_w1, int new_h1);
  bool setInput(System.Drawing.Bitmap bTrain);
  bool setInput(String s);
  int getCount();
  int getMaxArea();
  int getMinArea();
  int getAvgArea();
  int getTotalArea();
  int getNormalizedW();
  int getNormalizedH();
  int[] getArea();
  int[] getPerimeter();
  int[] getX();
  int[] getY();
  String toString();

  }//I_Counting70
}
