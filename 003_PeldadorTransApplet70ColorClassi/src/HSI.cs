/*
 * Converts an RGB triple, each channel 0 to 255, into hue, saturation and intensity fields. setRGB
 * stores the channels and recomputes all three at once, so the getters reflect only the latest
 * call. Hue and saturation end on a 0 to 240 scale, and the getters truncate to integers.
 */
using System;
namespace Peldador.TransApplet70.ColorClassification70
{
	/// <summary> HSI (Hue-Saturation-Intensity) color representation</summary>
	
	public class HSI
	{
		private int r = 0; // 0.0 to 255.0
		private int g = 0; // 0.0 to 255.0
		private int b = 0; // 0.0 to 255.0
		
		private double Hue = 0;
		private double Saturation = 0;
		private double Intensity = 0; // 0.0 to 255.0
		
		public HSI()
		{
		}
	
		public void  setRGB(int r1, int g1, int b1)
		{
			r = r1;
			g = g1;
			b = b1;
			calculate();
		}
		
		private void  calculate()
		{
			if ((r < 0 && g < 0 && b < 0) || r > 255 || g > 255 || b > 255)
			{
				Intensity = Saturation = Hue = 0;
				return ;
			}
			// When green equals blue, the stored blue moves by one, so getB can differ from the
			// blue passed to setRGB.
			if (g == b)
			{
				if (b < 255)
				{
					b++;
				}
				else
				{
					b--;
				}
			}
			int max, min;
			int a, d;
			
			max = System.Math.Max(r, b);
			max = System.Math.Max(max, g);
			
			min = System.Math.Min(r, b);
			min = System.Math.Min(min, g);
			
			a = min + max;
			d = max - min;
			
			Intensity = a / 2.0;
			
			if (Intensity < 128)
			{
				Saturation = (float) (255.0f * ((float) d / (float) (a)));
			}
			else
			{
				Saturation = (float) (255.0f * ((float) d / (float) (510 - a)));
			}
			
			if (Saturation != 0)
			{
				if (max == r)
				{
					Hue = 60.0 * ((float) g - (float) b) / d;
				}
				else if (max == g)
				{
					Hue = 60.0 * ((float) b - (float) r) / d + 120.0;
				}
				else if (max == b)
				{
					Hue = 60.0 * ((float) r - (float) g) / d + 240.0;
				}
				
				if (Hue < 0)
				{
					Hue = Hue + 360.0;
				}
			}
			else
			{
				// Gray input gets hue -1, which scales to about -0.67 and truncates to 0 in
				// getHue.
				Hue = - 1.0;
			}
			// The max/min midpoint above only picks the saturation formula and is replaced here by
			// the integer channel mean. For 200,100,50: intensity becomes 116, saturation 153
			// rescales to 144, and hue 20 rescales to 13 after truncation.
			Intensity = ( r + g + b ) / 3;
			Hue = Hue * 240.0 / 360.0;
			Saturation = Saturation * 240.0 / 255.0;
		}
		
		public int getHue()
		{
			return ((int) Hue);
		}
		
		public int getSaturation()
		{
			return ((int) Saturation);
		}
		
		public int getIntensity()
		{
			return ((int) Intensity);
		}
		
		public double getR()
		{
			return (r);
		}
		
		public double getG()
		{
			return (g);
		}
		
		public double getB()
		{
			return (b);
		}
	}
}
