/*
 * Finds a crop box from the column and row projection arrays of a normalized image. Each edge
 * moves inward until the running share of the total reaches the scale percentage, then steps back
 * one index. autoSegment must run before the getters, which otherwise return zeros. A total of
 * zero gives the full width and height.
 */
namespace Peldador.TransApplet70.NeuralNet70
{
	//*--------------------------------------------------
	//* autoSegmentation
	//*--------------------------------------------------
	  
	internal class abmNeuralLayerAutoSeg
	{
		private int autoSeg_x1;
		private int autoSeg_x2;
		private int autoSeg_y1;
		private int autoSeg_y2;
		private int autoSeg_scale = 7;
        private bool canPrint;

		public abmNeuralLayerAutoSeg()
		{
		}

		internal void setScale(int i)
		{
		  autoSeg_scale = i;
		}

		internal int getX1()
		{
		  return autoSeg_x1;
		}

		internal int getX2()
		{
		  return autoSeg_x2;
		}

		internal int getY1()
		{
		  return autoSeg_y1;
		}

		internal int getY2()
		{
		  return autoSeg_y2;
		}

		internal void autoSegment(int[] sx, int[] sy, int new_w, int new_h, int sum)
		{
            if (sum == 0)
            {
                autoSeg_x1 = 0;
                autoSeg_x2 = new_w;
                autoSeg_y1 = 0;
                autoSeg_y2 = new_h;
                return;
            }

			int seg = autoSeg_scale;

			int x1 = autoSeg_1_n1(sx, new_w, sum, seg);
			int x2 = autoSeg_2_n2(sx, new_w, sum, seg);
			int y1 = autoSeg_1_n1(sy, new_h, sum, seg);
			int y2 = autoSeg_2_n2(sy, new_h, sum, seg);

            autoSeg_x1 = x1;
            autoSeg_x2 = x2;
            autoSeg_y1 = y1;
            autoSeg_y2 = y2;
		}
  
		/// <summary>
		/// Stops at the first index where the running share reaches n1 percent and returns one
		/// index before it, floored at 0. Example: sy {0,0,10,50,40}, sum 100, n1 10 crosses at
		/// index 2; the loop leaves i at 3, and minus 2 gives 1.
		/// </summary>
		private int autoSeg_1_n1(int[] sy, int N, int sum, int n1)
		{
		  int i, y;
  
		  int acc = 0;
  
		  int t = 0;
  
		  bool flag = true;
  
		  for (i = 0; i < N && flag != false; i++)
		  {
			 y = sy[i];
			 acc += y;
			 t = (acc * 100) / sum;
             if (t >= n1) flag = false;
		  }

          if (t >= n1) 
		  {
			  i -= 2;
          }
		  else
		  {
			  i--;
          }
  
		  if (i < 0) i = 0;
  
		  return i;
		}
  
		/// <summary>
		/// Mirror scan from the end that returns one index past the crossing, capped at N-1. With
		/// the same array, the share reaches 40 at index 4, i ends at 3, plus 2 gives 5, capped to
		/// 4.
		/// </summary>
		private int autoSeg_2_n2(int[] sy, int N, int sum, int n2)
		{
          int i, y;

          int acc = 0;

          int t = 0;

          bool flag = true;

          for (i = N - 1; i >= 0 && flag != false; i--)
          {
              y = sy[i];
              acc += y;
              t = (acc * 100) / sum;
              if (t >= n2) flag = false;
          }

          if (t >= n2) 
		  {
			  i += 2;
          }
		  else
		  {
			  i++;
          }


		  if (i > (N-1)) i = N-1;
  
		  return i;		  

		}
  }
}
