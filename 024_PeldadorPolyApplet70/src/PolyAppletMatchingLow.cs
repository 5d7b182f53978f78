/*
 * Passes the owner through to PolyAppletMatchingData and adds no members.
 */
using Peldador.TransApplet70.Helper70;

namespace Peldador.PolyApplet70
{
	class PolyAppletMatchingLow : PolyAppletMatchingData
	{

		internal PolyAppletMatchingLow(PolyAppletMatching70 a1) : base(a1)
		{
		}
	}
}
