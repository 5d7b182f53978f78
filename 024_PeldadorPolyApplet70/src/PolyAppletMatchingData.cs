/*
 * Holds the owning PolyAppletMatching70 and a MatchingHigh built from its helper and shared
 * GlobalData.
 */
using Peldador.TransApplet70.Helper70;

namespace Peldador.PolyApplet70
{
	internal class PolyAppletMatchingData
	{
		internal const int SecurityRetrieval = 1347428097;
		internal PolyAppletMatching70 a;
		internal MatchingHigh rh;

		internal PolyAppletMatchingData(PolyAppletMatching70 a1)
		{
			a = a1;
			rh = new MatchingHigh(this.a.h70, this.a.gd);
		}
	}
}
