using System;
using Peldador.TransApplet70.Helper70;

namespace Peldador.PolyApplet70
{
	public class PolyAppletMatching70 : I_PolyAppletMatching
	{
		/// <summary>
		/// Require GlobalData class to share same global values with polyApplet and Memory
		/// </summary>
		internal GlobalData gd;
		internal PolyAppletMatchingLayer abmMatchingLayer;
		internal Helper70 h70;

		/// <summary>
		/// This class communicates with the helper class
		/// </summary>
		/// <param name="h70a"> The parent helper class.  </param>
		public PolyAppletMatching70(Helper70 h70a, GlobalData gd1)
		{
			h70 = h70a;
			gd = gd1;

			abmMatchingLayer = new PolyAppletMatchingLayer(this);
		}

		public NNResults match11(int[] matchArray)
		{
			return abmMatchingLayer.match11(matchArray);
		}

		public NNResults match11(Char[] matchArray)
		{
			return abmMatchingLayer.match11(matchArray);
		}

		public bool maxRequirement(int x)
		{
			return abmMatchingLayer.maxRequirement(x);
		}

		public bool minRequirement(int x)
		{
			return abmMatchingLayer.minRequirement(x);
		}


		/// <summary>
		/// Append Text to the gui
		/// </summary>
		/// <param name="s">The string to append</param>
		internal void appendText(String s)
		{
			h70.appendText(s);
		}

		/// <summary>
		/// Set the gui text to s
		/// </summary>
		/// <param name="s">The string to show.  </param>
		internal void setText(String s)
		{
			h70.setText(s);
		}

	} // End of Class
} // End of Polyapplet
