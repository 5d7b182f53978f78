/*
 * Builds a ten-slot integer score table from image measurements. Each step method sorts its input
 * into bands and adds fixed amounts to or subtracts them from slots 1 to 8. The table is never
 * cleared here, so scores pile up across every step call until colorArray is replaced. is2Color
 * reads the same three counts as step17_18_19 and returns a yes/no decision instead of changing
 * scores.
 */
using System;
namespace Peldador.TransApplet70.ColorClassification70
{
	internal class ImageColorLow1
	{
		/// <summary>
		/// Slots start at zero. The step methods read and write only indices 1 to 8.
		/// </summary>
		internal int[] colorArray = new int[10];
		public ImageColorLow1()
		{
		}
		/// <summary>
		/// Bands x with strict upper bounds 5, 10, 18, 30, 40, 60 and 70. Small x raises slots 1 to
		/// 4 and lowers 5 to 8, while large x lowers slots 1 and 2 and mostly raises 5 to 8. For
		/// example, x = 45 lands in the below-60 band.
		/// </summary>
		protected void  step0(int x)
		{
			int AREA0 = 5, AREA2 = 10, AREA4 = 18, AREA16 = 30, AREA128 = 40, AREA256 = 60, AREAPPC = 70;
			
			if (x < AREA0)
			{
				colorArray[1] += 3;
				colorArray[2] += 3;
				colorArray[3] += 2;
				colorArray[4] += 2;
				colorArray[5] -= 3;
				colorArray[6] -= 3;
				colorArray[7] -= 3;
				colorArray[8] -= 3;
				return ;
			}
			else if (x < AREA2)
			{
				colorArray[1] += 2;
				colorArray[2] += 2;
				colorArray[3] += 2;
				colorArray[4] += 2;
				colorArray[5] -= 1;
				colorArray[6] -= 1;
				colorArray[7] -= 1;
				colorArray[8] -= 1;
			}
			else if (x < AREA4)
			{
				colorArray[1] += 1;
				colorArray[2] += 1;
				colorArray[3] += 1;
				colorArray[4] += 1;
				colorArray[5] -= 2;
				colorArray[6] -= 2;
				colorArray[7] -= 2;
				colorArray[8] -= 2;
			}
			else if (x < AREA16)
			{
				colorArray[1] -= 1;
				colorArray[2] -= 1;
			}
			else if (x < AREA128)
			{
				colorArray[1] -= 2;
				colorArray[2] -= 2;
				colorArray[3] += 2;
				colorArray[4] += 2;
				colorArray[5] += 2;
				colorArray[6] += 2;
				colorArray[7] += 2;
				colorArray[8] += 2;
			}
			else if (x < AREA256)
			{
				// Positive scores in slots 1 and 2 are reset to zero before the penalty. This
				// drops earlier bonuses but keeps earlier negative totals, so these slots end at
				// least 4 and 3 below zero.
				if (colorArray[1] > 0)
					colorArray[1] = 0;
				colorArray[1] -= 4;
				if (colorArray[2] > 0)
					colorArray[2] = 0;
				colorArray[2] -= 3;
				colorArray[3] += 3;
				colorArray[4] += 3;
				colorArray[5] += 3;
				colorArray[6] += 3;
				colorArray[7] += 3;
				colorArray[8] += 3;
			}
			else if (x < AREAPPC)
			{
				if (colorArray[1] > 0)
					colorArray[1] = 0;
				colorArray[1] -= 5;
				if (colorArray[2] > 0)
					colorArray[2] = 0;
				colorArray[2] -= 4;
				colorArray[3] += 1;
				colorArray[4] += 1;
				colorArray[5] += 4;
				colorArray[6] += 4;
				colorArray[7] += 4;
				colorArray[8] += 4;
			}
			else
			{
				if (colorArray[1] > 0)
					colorArray[1] = 0;
				colorArray[1] -= 7;
				if (colorArray[2] > 0)
					colorArray[2] = 0;
				colorArray[2] -= 7;
				colorArray[3] -= 3;
				colorArray[4] -= 3;
				colorArray[5] += 2;
				colorArray[6] += 3;
				colorArray[7] += 3;
				colorArray[8] += 3;
			}
		}
		
		/// <summary>
		/// Unlike step0, the band limits here are inclusive. For example, x = 5 falls in the second
		/// band, and x = 2 only adds 3 to slot 1.
		/// </summary>
		protected void  step2(int x)
		{
			if (x <= 2)
			{
				colorArray[1] += 3;
				return ;
			}
			else if (x <= 5)
			{
				colorArray[1] += 2;
				colorArray[2] += 2;
			}
			else if (x <= 10)
			{
				colorArray[1] += 1;
				colorArray[2] += 1;
			}
			else if (x <= 15)
			{
				// Adding zero leaves the table unchanged for x from 11 to 15.
				colorArray[1] += 0;
				colorArray[2] += 0;
			}
			else if (x <= 30)
			{
				colorArray[1] -= 1;
				colorArray[2] -= 1;
				colorArray[3] += 1;
				colorArray[4] += 1;
				colorArray[5] += 1;
				colorArray[6] += 1;
				colorArray[7] += 1;
				colorArray[8] += 1;
			}
			else if (x <= 50)
			{
				if (colorArray[1] > 0)
					colorArray[1] = 0;
				colorArray[1] -= 4;
				if (colorArray[2] > 0)
					colorArray[2] = 0;
				colorArray[2] -= 3;
				colorArray[3] += 2;
				colorArray[4] += 2;
				colorArray[5] += 2;
				colorArray[6] += 3;
				colorArray[7] += 3;
				colorArray[8] += 3;
			}
			else if (x <= 70)
			{
				if (colorArray[1] > 0)
					colorArray[1] = 0;
				colorArray[1] -= 8;
				if (colorArray[2] > 0)
					colorArray[2] = 0;
				colorArray[2] -= 6;
				colorArray[3] -= 2;
				colorArray[4] -= 1;
				colorArray[5] += 3;
				colorArray[6] += 3;
				colorArray[7] += 3;
				colorArray[8] += 3;
			}
			else
			{
				if (colorArray[1] > 0)
					colorArray[1] = 0;
				colorArray[1] -= 16;
				if (colorArray[2] > 0)
					colorArray[2] = 0;
				colorArray[2] -= 8;
				colorArray[3] -= 2;
				colorArray[4] -= 2;
				colorArray[5] += 1;
				colorArray[6] += 2;
				colorArray[7] += 2;
				colorArray[8] += 2;
			}
		}
		
		/// <summary>
		/// Acts only when x0 is below 16; otherwise nothing changes. As x grows, weight moves from
		/// slot 1 to slot 2. For example, x = 25 gives slot 1 -4 and slot 2 +8.
		/// </summary>
		protected void  step4(int x, int x0)
		{
			if (x0 < 16)
			{
				if (x <= 5)
				{
					colorArray[1] += 1;
					colorArray[2] += 1;
				}
				else if (x <= 10)
				{
					colorArray[2] += 2;
				}
				else if (x <= 20)
				{
					colorArray[1] -= 2;
					colorArray[2] += 4;
				}
				else
				{
					colorArray[1] -= 4;
					colorArray[2] += 8;
				}
			}
		}
		
		/// <summary>
		/// Measures each channel's distance from the channel mean as a percentage of that mean. The
		/// band is picked by the largest of the three distances. For 120,100,80 the mean is 100 and
		/// the distances are 20, 0 and 20, so the below-30 band applies.
		/// </summary>
		protected void  step14_15_16_A(int r, int g, int b)
		{
			int ave, r1, g1, b1;
			// A sum of at least 5 makes the mean at least 1, which keeps the percentage divisions
			// off zero.
			if (r + g + b < 5)
				return ;
			ave = (r + g + b) / 3;
			
			r1 = System.Math.Abs(r - ave) * 100 / ave;
			g1 = System.Math.Abs(g - ave) * 100 / ave;
			b1 = System.Math.Abs(b - ave) * 100 / ave;
			
			if (r1 < 5 && g1 < 5 && b1 < 5)
			{
				colorArray[1] += 8;
				colorArray[2] += 4;
				colorArray[3] -= 3;
				colorArray[4] -= 3;
				colorArray[5] -= 4;
				colorArray[6] -= 4;
				colorArray[7] -= 5;
				colorArray[8] -= 6;
				return ;
			}
			else if (r1 < 10 && g1 < 10 && b1 < 10)
			{
				colorArray[1] += 4;
				colorArray[2] += 4;
				colorArray[3] -= 2;
				colorArray[4] -= 2;
				colorArray[5] -= 3;
				colorArray[6] -= 3;
				colorArray[7] -= 4;
				colorArray[8] -= 5;
			}
			else if (r1 < 20 && g1 < 20 && b1 < 20)
			{
				colorArray[1] += 0;
				colorArray[2] += 2;
				colorArray[3] -= 1;
				colorArray[4] -= 1;
				colorArray[5] -= 2;
				colorArray[6] -= 2;
				colorArray[7] -= 3;
				colorArray[8] -= 3;
			}
			else if (r1 < 30 && g1 < 30 && b1 < 30)
			{
				colorArray[1] -= 3;
				colorArray[2] -= 2;
				colorArray[3] += 2;
				colorArray[4] += 2;
				colorArray[5] += 2;
				colorArray[6] += 2;
				colorArray[7] += 3;
				colorArray[8] += 3;
			}
			else if (r1 < 40 && g1 < 40 && b1 < 40)
			{
				colorArray[1] -= 5;
				colorArray[2] -= 4;
				colorArray[3] -= 2;
				colorArray[4] -= 2;
				colorArray[5] += 2;
				colorArray[6] += 2;
				colorArray[7] += 4;
				colorArray[8] += 4;
			}
			else
			{
				colorArray[1] -= 8;
				colorArray[2] -= 6;
				colorArray[3] -= 4;
				colorArray[4] -= 2;
				colorArray[5] += 2;
				colorArray[6] += 4;
				colorArray[7] += 6;
				colorArray[8] += 8;
			}
		}
		
		/// <summary>
		/// Computes a saturation-like percentage: max minus min over their midpoint, times 100. For
		/// 200,100,50 the midpoint is 125 and sat is 120, so the last band applies. A sum of at
		/// least 5 forces max to be at least 2, so the midpoint is at least 1.
		/// </summary>
		protected void  step14_15_16_B(int r, int g, int b)
		{
			int max, min, ave, sat;
			if (r + g + b < 5)
				return ;
			max = System.Math.Max(r, System.Math.Max(g, b));
			min = System.Math.Min(r, System.Math.Min(g, b));
			ave = (max + min) / 2;
			sat = (max - min) * 100 / ave;
			
			if (sat < 5)
			{
				colorArray[1] += 5;
				colorArray[2] += 4;
				colorArray[3] -= 1;
				colorArray[4] -= 1;
				colorArray[5] -= 2;
				colorArray[6] -= 3;
				colorArray[7] -= 3;
				colorArray[8] -= 4;
				return ;
			}
			else if (sat < 10)
			{
				colorArray[1] += 4;
				colorArray[2] += 3;
				colorArray[3] -= 1;
				colorArray[4] -= 1;
				colorArray[5] -= 2;
				colorArray[6] -= 3;
				colorArray[7] -= 3;
				colorArray[8] -= 4;
			}
			else if (sat < 15)
			{
				colorArray[1] += 1;
				colorArray[2] += 2;
				colorArray[3] += 1;
				colorArray[4] += 1;
				colorArray[5] += 2;
				colorArray[6] += 2;
				colorArray[7] += 3;
				colorArray[8] += 3;
			}
			else if (sat < 30)
			{
				colorArray[1] -= 3;
				colorArray[2] -= 2;
				colorArray[3] -= 1;
				colorArray[4] -= 0;
				colorArray[5] += 1;
				colorArray[6] += 2;
				colorArray[7] += 3;
				colorArray[8] += 4;
			}
			else if (sat < 50)
			{
				colorArray[1] -= 4;
				colorArray[2] -= 3;
				colorArray[3] -= 2;
				colorArray[4] -= 1;
				colorArray[5] += 1;
				colorArray[6] += 2;
				colorArray[7] += 4;
				colorArray[8] += 6;
			}
			else
			{
				colorArray[1] -= 6;
				colorArray[2] -= 5;
				colorArray[3] -= 4;
				colorArray[4] -= 3;
				colorArray[5] += 1;
				colorArray[6] += 2;
				colorArray[7] += 4;
				colorArray[8] += 6;
			}
		}
		
		/// <summary>
		/// Changes only slots 3 and 4. A bonus block and a penalty block both run on every call,
		/// and the net effect is their sum. For c2no = 3 and c2 = 5: 5 &gt; 3 adds 4, then 5 &lt; 6
		/// subtracts 7, giving -3.
		/// </summary>
		protected void  step17_18_19(int c2, int c2grey, int c2no)
		{
			if (c2no < 5)
			{
				if (c2 > 3 * c2no)
				{
					colorArray[3] += 10;
					colorArray[4] += 10;
				}
				else if (c2 > 2 * c2no)
				{
					colorArray[3] += 7;
					colorArray[4] += 7;
				}
				else if (c2 > 1 * c2no)
				{
					colorArray[3] += 4;
					colorArray[4] += 4;
				}
				
				if (c2 < c2no)
				{
					colorArray[3] -= 3;
					colorArray[4] -= 3;
				}
				else if (c2 < 2 * c2no)
				{
					colorArray[3] -= 7;
					colorArray[4] -= 7;
				}
				else
				{
					colorArray[3] -= 10;
					colorArray[4] -= 10;
				}
			}
			else if (c2no < 10)
			{
				if (c2 > 3 * c2no)
				{
					colorArray[3] += 20;
					colorArray[4] += 20;
				}
				else if (c2 > 2 * c2no)
				{
					colorArray[3] += 10;
					colorArray[4] += 10;
				}
				else if (c2 > 1 * c2no)
				{
					colorArray[3] += 4;
					colorArray[4] += 4;
				}
				
				if (c2 < c2no)
				{
					colorArray[3] -= 4;
					colorArray[4] -= 4;
				}
				else if (c2 < 2 * c2no)
				{
					colorArray[3] -= 7;
					colorArray[4] -= 7;
				}
				else
				{
					colorArray[3] -= 10;
					colorArray[4] -= 10;
				}
			}
			else
			{
				// When c2no is 10 or more there is no triple tier, and the top bonus needs c2
				// above twice c2no.
				if (c2 > 2 * c2no)
				{
					colorArray[3] += 15;
					colorArray[4] += 15;
				}
				else if (c2 > 1 * c2no)
				{
					colorArray[3] += 10;
					colorArray[4] += 10;
				}
				
				if (c2 < c2no)
				{
					colorArray[3] -= 4;
					colorArray[4] -= 4;
				}
				else if (c2 < 2 * c2no)
				{
					colorArray[3] -= 7;
					colorArray[4] -= 7;
				}
				else
				{
					colorArray[3] -= 10;
					colorArray[4] -= 10;
				}
			}
		}
		/// <summary>
		/// A c2 of 50 or more is always true, and a c2 below 4 is always false. Between those, c2no
		/// under 5 needs c2 above twice c2no, while larger c2no needs only c2 above c2no; both
		/// inner branches test the same thing. For example, c2 = 8 with c2no = 3 is true because 8
		/// &gt; 6.
		/// </summary>
		internal bool is2Color(int c2, int c2grey, int c2no)
		{
			if (c2 >= 50)
				return true;
			
			if (c2 < 4)
			{
				return false;
			}
			
			if (c2no < 5)
			{
				if (c2 > 3 * c2no)
				{
					return true;
				}
				else if (c2 > 2 * c2no)
				{
					return true;
				}
			}
			else
			{
				if (c2no >= 10)
				{
					if (c2 > 1 * c2no)
					{
						return true;
					}
				}
				else
				{
					if (c2 > 1 * c2no)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
