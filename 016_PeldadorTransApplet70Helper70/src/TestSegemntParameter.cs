/*
 * Stores a segment rectangle and its image size, clamping the rectangle into the image when data
 * is set; the getters then return the clamped values.
 */
namespace Peldador.TransApplet70.Helper70
{
	internal class TestSegemntParameter
	{
		public TestSegemntParameter()
		{
		}
		int x;
		int y;
		int w;
		int h;
		int imageW;
		int imageH;
		public TestSegemntParameter(int x1,int y1,int w1,int h1,int imageW1,int imageH1)
		{
			setSegmentData(x1,y1,w1,h1,imageW1,imageH1);
		}
		public bool setSegmentData(int x1,int y1,int w1, int h1,int imageW1,int imageH1)
		{
			x=x1;
			y=y1;
			w=w1;
			h=h1;
			imageW=imageW1;
			imageH=imageH1;
			return process();
		}
		/// <summary>
		/// All zeros is left unchanged; otherwise x and y are clamped to [0, size-2] and w and h
		/// are trimmed so the far edge stays at most size-1, e.g. imageW=100, x=120, w=50 gives
		/// x=98, w=1. It always returns true.
		/// </summary>
		public bool process()
		{
			if(x==0 && y==0 && w==0 && h==0)
				return true;
			if(x<0) x=0;
			if(y<0) y=0;
			if(x>=imageW-1) x=imageW-2;
			if(w>imageW) w=imageW-1-x;
			if(w<=0) w=imageW-1-x;
			if(y>=imageH-1) y=imageH-2;
			if(h>imageH) h=imageH-1-y;
			if(h<=0) h=imageH-1-y;
			if(x+w>imageW-1) w=imageW-1-x;		
			if(y+h>imageH-1) h=imageH-1-y;
			return true;
		}

		public int getImageH()
		{
			return imageH;
		}
		public int getImageW()
		{
			return imageW;
		}
		public int getH()
		{
			return h;
		}
		public int getW()
		{
			return w;
		}
		public int getY()
		{
			return y;
		}
		public int getX()
		{
			return x;
		}
	}
}
