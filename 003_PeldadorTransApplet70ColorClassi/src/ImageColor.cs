/*
 * Classifies one record of a shared int array into a color code. getColor stores the array and
 * start offset, clears colorArray, and copies feature values at fixed offsets after startIndex
 * into the fields. It then asks the black-and-white helper, then the two-color helper, and finally
 * uses a threshold test to choose 6 or 5. theInternalCode records which stage answered, and
 * toString reports it. Each call overwrites the state left by the previous one.
 */
using System;
namespace Peldador.TransApplet70.ColorClassification70
{
	internal class ImageColor:ImageColorLow1
	{
		internal int[] theArray;
		internal int startIndex;
		private ImageColor_BW cbw;
		private ImageColor_2C c2c;
		
		internal int deviation_from_gray_all_element = 0;
		internal int deviation_from_gray_nongray_element = 0;
		internal int red = 0;
		internal int green = 0;
		internal int blue = 0;
		
		internal int yellow = 0;
		internal int grey = 0;
		
		internal int othercolor = 0;
		
		internal int lightred = 0;
		internal int lightgreen = 0;
		internal int lightblue = 0;
		
		internal int twoColor = 0;
		internal int twoColor_gray = 0;
		internal int twoColor_other = 0;
		
		private int theInternalCode = 0;
		
		public ImageColor()
		{
			// Both helpers get this instance before any getColor call, so they can be consulted on
			// every record.
			cbw = new ImageColor_BW(this);
			c2c = new ImageColor_2C(this);
		}
		
		private void  setData(int[] inputArray, int start)
		{
			theArray = inputArray;
			startIndex = start;
		}
		/// <summary>
		/// If is2Color holds, slots 3 and 4 gain 3 each; a grey value above 80 adds 3 to slot 2.
		/// </summary>
		private void  step9_10_11_12_13()
		{
			if (is2Color())
			{
				colorArray[3] += 3;
				colorArray[4] += 3;
			}
			if (theArray[startIndex + 12] > 80)
				colorArray[2] += 3;
		}
		
		/// <summary>
		/// Scans from index 1, so slot 0 never wins; ties keep the lower index because the
		/// comparison is strict.
		/// </summary>
		private int getMax()
		{
			int max = colorArray[1];
			int maxIndex = 1;
			int com = colorArray.Length;
			
			for (int i = 2; i < com; i++)
			{
				if (max < colorArray[i])
				{
					max = colorArray[i];
					maxIndex = i;
				}
			}
			return maxIndex;
		}
		
		protected void  init()
		{
			// colorArray is reused between calls, so it must be cleared before each new record.
			for (int j = 0; j < colorArray.Length; j++)
				colorArray[j] = 0;
		}
		
		//*******  最主要的判斷  ****************
		internal int getColor(int[] inputArray, int start, int iCode)
		{
			setData(inputArray, start);
			init();
			
			deviation_from_gray_all_element = theArray[startIndex];
			deviation_from_gray_nongray_element = theArray[startIndex + 33];
			red = theArray[startIndex + 9];
			green = theArray[startIndex + 10];
			blue = theArray[startIndex + 11];
			othercolor = theArray[startIndex + 13];
			
			twoColor = theArray[startIndex + 17];
			twoColor_gray = theArray[startIndex + 18];
			twoColor_other = theArray[startIndex + 19];
			
			lightred = theArray[startIndex + 20];
			lightgreen = theArray[startIndex + 21];
			lightblue = theArray[startIndex + 22];
			
			yellow = theArray[startIndex + 40];
			grey = theArray[startIndex + 12];
			
			theInternalCode = 0;
			// The hundreds digit marks the stage and the tens digit is iCode; for iCode 2, an
			// answer of 3 from the black-and-white helper gives 123.
			theInternalCode = 100 + iCode * 10;
			
			int code;
			
			code = cbw.getColor(iCode);
			// A negative result means this helper could not decide, so the next stage is tried.
			if (code > -1)
			{
				theInternalCode += code;
				return code;
			}
			
			theInternalCode = 200 + iCode * 10;
			code = c2c.getColor(iCode);
			if (code > -1)
			{
				theInternalCode += code;
				return code;
			}
			
			theInternalCode = 300 + iCode * 10;
			if (c2c.isBlead(30))
			{
				theInternalCode += 6;
				return  6;
			}
			
			theInternalCode += 5;
			return 5;
		}
		
		public string toString()
		{
			string a = "\n" + theInternalCode + "\n";
			for (int i = 0; i < colorArray.Length; i++)
				a += colorArray[i] + "\t";
			
			return a;
		}
		
		public int[] getColorArray()
		{
			return colorArray;
		}
		
		/// <summary>
		/// Returns how many of the seven color counters exceed 1; the increment in the return does
		/// not change the value returned.
		/// </summary>
		private int rgbCount()
		{
			int count = 0;
			if (red > 1)
				count++;
			if (green > 1)
				count++;
			if (blue > 1)
				count++;
			
			if (yellow > 1)
				count++;
			
			if (lightred > 1)
				count++;
			if (lightgreen > 1)
				count++;
			if (lightblue > 1)
				count++;
			return count++;
		}
		private bool isGrey()
		{
			return (theArray[startIndex + 12] > 80);
		}
		private bool is2Color()
		{
			int CRITERIA = 11;
			if (rgbCount() == 1)
			{
				// For example, red=8 with every other counter at 0 and grey=70 gives 8 ≤ 11 and 78
				// < 90, so this returns true.
				if (red + green + blue + lightblue + yellow + lightred + lightgreen <= CRITERIA && (red + green + blue + lightblue + yellow + theArray[startIndex + 12] + lightred + lightgreen < 90))
					return true;
			}
			
			return false;
		}
		private bool is2Color1()
		{
			
			int CRITERIA = 34;
			
			int a = theArray[startIndex + 23];
			int b = theArray[startIndex + 24];
			int c = theArray[startIndex + 25];
			
			int min = System.Math.Min(a, System.Math.Min(b, c));
			
			// Integer division: for 30, 40 and 45 the average is 38, and the minimum is 30, so
			// this returns true.
			int ave = (a + b + c) / 3;
			
			if (min >= CRITERIA || ave >= (CRITERIA + 5))
				return false;
			
			return true;
		}
		private bool is2Color2()
		{
			return false;
		}
		private bool isNot2Clolor()
		{
			int CRITERIA = 75;
			
			// True if offsets 3 to 6 are all below 75, or if offsets 7 and 8 sum to more than 102.
			if (theArray[startIndex + 3] < CRITERIA && theArray[startIndex + 4] < CRITERIA && theArray[startIndex + 5] < CRITERIA && theArray[startIndex + 6] < CRITERIA)
				return true;
			
			int x = theArray[startIndex + 7] + theArray[startIndex + 8];
			
			if (x > 102)
				return true;
			
			return false;
		}
		
		private bool is5Clolor()
		{
			int CRITERIA = 80;
			// Offset 1 is not checked, so it has no effect on the result.
			if (theArray[startIndex] < CRITERIA && theArray[startIndex + 2] < CRITERIA && theArray[startIndex + 3] < CRITERIA && theArray[startIndex + 4] < CRITERIA && theArray[startIndex + 5] < CRITERIA && theArray[startIndex + 6] < CRITERIA && theArray[startIndex + 7] < CRITERIA && theArray[startIndex + 8] < CRITERIA)
				return false;
			return true;
		}
		
		private bool isBlead()
		{
			// False only when offsets 2 to 8 are all below 30; is4CBlead uses the same test with
			// 40.
			if (theArray[startIndex + 2] < 30 && theArray[startIndex + 3] < 30 && theArray[startIndex + 4] < 30 && theArray[startIndex + 5] < 30 && theArray[startIndex + 6] < 30 && theArray[startIndex + 7] < 30 && theArray[startIndex + 8] < 30)
				return false;
			
			return true;
		}
		
		private bool is4CBlead()
		{
			int CRITERIA = 40;
			if (theArray[startIndex + 2] < CRITERIA && theArray[startIndex + 3] < CRITERIA && theArray[startIndex + 4] < CRITERIA && theArray[startIndex + 5] < CRITERIA && theArray[startIndex + 6] < CRITERIA && theArray[startIndex + 7] < CRITERIA && theArray[startIndex + 8] < CRITERIA)
				return false;
			
			return true;
		}
	}
}
