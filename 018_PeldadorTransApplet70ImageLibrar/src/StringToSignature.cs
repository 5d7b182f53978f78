/*
 * Parses one tab-separated line of a library file into a reusable signature made of M integers
 * followed by seven text fields. check then confirms that the four image-geometry fields are
 * integers. createSignature fills the single template held in x, so every call returns the same
 * object with new contents. Diagnostic text is collected in message and is not shown.
 */
using System;
namespace Peldador.TransApplet70.ImageLibrary70
{
	internal class StringToSignature
	{  // create a temporary signature from a String
		private int M;
		private abmBioLayerBioTemplate x;
		private string message = "";
		public StringToSignature(int m)
		{
			M = m;
			x = new abmBioLayerBioTemplate(M);
		}

		public abmBioLayerBioTemplate createSignature(string s)
		{  // s should have "space" separations. One Line for one Line of Signature File
		   // ends with fileName
			message = "";
			try
			{
				string ssix;
				int firstOne = 0;
				int nextOne ;
				// Each pass cuts the text before the next tab, then drops that text and the tab,
				// so firstOne stays 0. For "5\t7\tdir..." with M = 2, the values 5 and 7 go to
				// slots 0 and 1.
				for( int i = 0; i < M; i++ )
				{
					nextOne = s.IndexOf("\t");
					ssix = s.Substring(firstOne, (nextOne - firstOne) );
					s = s.Substring(nextOne + 1);
					appendText(ssix + "\n");
					int j = Int32.Parse(ssix);
					x.set(j, i);
				}
			// Now to the Dir, etc.
				nextOne = s.IndexOf("\t");
				x.setDir(s.Substring(firstOne, (nextOne - firstOne) ));
				s = s.Substring(nextOne + 1);

				nextOne = s.IndexOf("\t");
				x.setFileName(s.Substring(firstOne, (nextOne - firstOne) ));
				s = s.Substring(nextOne + 1);

				nextOne = s.IndexOf("\t");
				x.setID(s.Substring(firstOne, (nextOne - firstOne) ));
				s = s.Substring(nextOne + 1);
				
				nextOne = s.IndexOf("\t");
				x.setImageX(s.Substring(firstOne, (nextOne - firstOne) ));
				s = s.Substring(nextOne + 1);

				nextOne = s.IndexOf("\t");
				x.setImageY(s.Substring(firstOne, (nextOne - firstOne) ));
				s = s.Substring(nextOne + 1);

				nextOne = s.IndexOf("\t");
				x.setImageW(s.Substring(firstOne, (nextOne - firstOne) ));
				// H takes whatever remains after the last tab, so the line needs no trailing tab.
				x.setImageH(s.Substring(nextOne + 1));
			}
			catch
			{
				appendText("Reading signature file: Records do not have enough fields!\n");
				// A missing tab or a non-integer value lands here. Slot 0 is set to -10000 so that
				// checks treating a non-positive first value as invalid will reject the record.
				x.set(-10000, 0); // a wrong signature!
				return x ;
			}
			return x ;

		}
		/// <summary>
		/// If any geometry field is not an integer, all four are reset to "0" and the method
		/// returns false.
		/// </summary>
		internal bool check(abmBioLayerBioTemplate tp)
		{
			try
			{
				int hsx = Int32.Parse(tp.getImageX());
			}
			catch
			{
				tp.setImageX("0");
				tp.setImageY("0");
				tp.setImageW("0");
				tp.setImageH("0");
				return false;
			}
			try 
			{
				int hsy = Int32.Parse(tp.getImageY());
			}
			catch
			{
				tp.setImageX("0");
				tp.setImageY("0");
				tp.setImageW("0");
				tp.setImageH("0");
				return false;
			}
			try
			{
				int hsw = Int32.Parse(tp.getImageW());
			}
			catch 
			{
				tp.setImageX("0");
				tp.setImageY("0");
				tp.setImageW("0");
				tp.setImageH("0");
				return false;
			}
			try
			{ 
				int hsh = Int32.Parse(tp.getImageH());
			}
			catch
			{
				tp.setImageX("0");
				tp.setImageY("0");
				tp.setImageW("0");
				tp.setImageH("0");
				return false;
			}
			return true;   
		}

		internal void appendText(string s)
		{
			message += s;
		}

	}
}
