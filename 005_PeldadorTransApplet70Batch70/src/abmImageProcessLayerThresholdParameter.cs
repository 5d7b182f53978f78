/*
 * Holds nine integers, three per colour channel, for a threshold step, and clamps them into fixed
 * ranges when set is called. The fields are public, so values written to them directly are not
 * clamped.
 */
namespace Peldador.TransApplet70.Batch70
{
	internal class abmImageProcessLayerThresholdParameter
	{
		private const int Code = 74198;
		private int iCode;
		public int r1,r2,r3;
		public int g1,g2,g3;
		public int b1,b2,b3;

		public abmImageProcessLayerThresholdParameter(int i)
		{
			iCode = i;
		}
		public void set(int r10,int r20,int r30,int g10,int g20,int g30,int b10,int b20,int b30)
		{
			r1 = r10;r2 = r20; r3=r30;
			g1 = g10;g2 = g20; g3=g30;
			b1 = b10;b2 = b20; b3=b30;
			check();
		}
		private void check()
		{
			if(r1<0) r1=0;
			if(r1>254) r1=254;
			if(g1<0) g1=0;
			if(g1>254) g1=254;
			if(b1<0) b1=0;
			if(b1>254) b1=254;

			if(r2<1) r2=1;
			if(r2>255) r2=255;
			if(g2<1) g2=1;
			if(g2>255) g2=255;
			if(b2<1) b2=1;
			if(b2>255) b2=255;
			// The third values are clamped to 0..2, but a negative value becomes 2, not 0.
			if(r3<0) r3=2;
			if(r3>2) r3=2;
			if(g3<0) g3=2;
			if(g3>2) g3=2;
			if(b3<0) b3=2;
			if(b3>2) b3=2;
		}
	}
}
