/*
 * Holds the training-side data structures and the public entry point for neural filter training. A
 * list reader loads a tab-separated file into an array of three-field records. It reads a count
 * line first, then that many record lines. Each envelope line sorts (x, y) samples into Nx bins
 * and keeps either the largest or the smallest y per bin. It then fills the empty bins and smooths
 * the result. A gap pairs a max line with a min line, and a gap array holds one gap per channel. A
 * line must have init, then set for each sample, then buildY, before getY returns useful values.
 * The public facade forwards settings and training calls to a layer object, which stores clamped
 * settings and runs training through its sliding-window member.
 */
using System;
using Peldador.TransApplet70.Helper70;
using Peldador.TransApplet70.MatchingEngineTrainingBF70;
using System.Windows.Forms;
namespace Peldador.TransApplet70.MatchingEngineTraining70
{
	/// <summary>
	/// Creates all N records up front, each with m slots, so get never returns an unset slot for a
	/// valid index.
	/// </summary>
	internal class abmBioLayerBioMatchRecordArray
	{
		public abmBioLayerBioMatchRecord[] ta;
		private int N;
		public abmBioLayerBioMatchRecordArray(int n, int m)
		{
			this.N = n;
			this.ta = new abmBioLayerBioMatchRecord[this.N];
			for (int i = 0; i < this.N; i++)
			{
				this.ta[i] = new abmBioLayerBioMatchRecord(m);
			}
		}
		/// <summary>
		/// Returns null for an index outside 0..N-1 instead of throwing.
		/// </summary>
		internal abmBioLayerBioMatchRecord get(int i)
		{
			if (i >= 0 && i < this.N)
			{
				return this.ta[i];
			}
			return null;
		}
		internal int getN()
		{
			return this.N;
		}
		/// <summary>
		/// Copies the strings of x into the record already stored at i, and never stores x itself.
		/// A caller can therefore reuse one scratch record for every row. An index out of range is
		/// ignored without any message.
		/// </summary>
		internal void set(abmBioLayerBioMatchRecord x, int i)
		{
			if (i >= 0 && i < this.N)
			{
				this.ta[i].set(x);
			}
		}
	}
	/// <summary>
	/// Reads a count line and then that many record lines. Each record has M = 3 tab-separated
	/// fields. The result is collected in y, and x is the scratch record that each line is parsed
	/// into.
	/// </summary>
	internal class abmBioLayerBioMatchList
	{
		private MessageWindow msg;
		private System.IO.StreamReader input;
		private abmFile abmf;
		private int M = 3;
		private char c = '\r';
		private bool canPrint;
		private string sFileName;
		private int N;
		private abmBioLayerBioMatchRecord x;
		private abmBioLayerBioMatchRecordArray y;
		public abmBioLayerBioMatchList(MessageWindow msg1)
		{
			this.msg = msg1;
			this.sFileName = "aout.txt";
			this.abmf = new abmFile(msg1);
		}
		/// <summary>
		/// Opens sFileName as a text reader for the read methods below. Any failure to open is
		/// reported and returns false.
		/// </summary>
		public bool setup()
		{
			try
			{
				System.IO.FileInfo fileInfo = new System.IO.FileInfo(this.sFileName);
				this.input = fileInfo.OpenText();
			}
			catch (System.Exception ex)
			{
				this.appendText("Cannot open file: " + this.sFileName + "\n");
				return false;
			}
			return true;
		}
		public bool cleanup()
		{
			try
			{
				this.input.Close();
			}
			catch (System.IO.IOException ex)
			{
				this.appendText("File not closed properly\n");
				return false;
			}
			return true;
		}
		/// <summary>
		/// The first line must contain only an integer N, with surrounding whitespace allowed. A
		/// missing line, an empty line or a parse failure returns false. Only this method allocates
		/// x and y, so readRecord and readArray depend on it running first.
		/// </summary>
		public bool readHeader()
		{
			string s = "";
			string text = "";
			try
			{
				s = this.input.ReadLine();
				if (s == null)
				{
					this.appendText("Empty file!\n");
					return false;
				}
				if (s == "")
				{
					this.appendText("Empty file!\n");
					return false;
				}
				text = s.Trim();
				this.N = System.Int32.Parse(text);
				this.x = new abmBioLayerBioMatchRecord(this.M);
				this.y = new abmBioLayerBioMatchRecordArray(this.N, this.M);
			}
			catch (Exception e)
			{
				this.appendText("Error during read from file\n");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Splits one line into M fields. The first M-1 fields end at a tab, and the last field is
		/// the trimmed rest of the line. Every field after the first gets ".jpg" appended. For
		/// example, "7\tfaceA\tfaceB " becomes "7", "faceA.jpg" and "faceB.jpg". A line with too
		/// few tabs makes Substring throw, and a null line at end of file makes IndexOf throw. Both
		/// are caught, and the method returns false.
		/// </summary>
		public bool readRecord()
		{
			string sTmp = "";
			try
			{
				sTmp = this.input.ReadLine();
			}
			catch (Exception e)
			{
				this.appendText("Error during read from file\n");
				return false;
			}
			// When M or N is zero, the line is consumed but nothing is parsed, and the result is
			// still true.
			if (this.M > 0 && this.N > 0)
			{
				string sTemp;
				try
				{
					int num = 0;
					int i;
					for (i = 0; i < this.M - 1; i++)
					{
						int num2 = sTmp.IndexOf("\t");
						// num stays 0 because sTmp is cut after each tab, so every field is read
						// from the start of the remaining text.
						sTemp = sTmp.Substring(num, num2 - num);
						sTmp = sTmp.Substring(num2 + 1);
						string x_;
						if (i > 0)
						{
							x_ = sTemp + ".jpg";
						}
						else
						{
							x_ = sTemp;
						}
						this.x.set(x_, i);
					}
					// After the loop, i equals M-1, so the last field lands in the final slot.
					sTemp = sTmp;
					if (this.canPrint)
					{
						this.appendText("s1 = " + sTemp + "\n");
					}
					sTemp = this.checkString(sTemp);
					string x_2 = sTemp + ".jpg";
					this.x.set(x_2, i);
				}
				catch (System.Exception ex)
				{
					this.appendText("abmTemplateTest:  array index out of bound!\n");
					return false;
				}
			}
			return true;
		}
		private string checkString(string sTmp)
		{
			return sTmp.Trim();
		}
		/// <summary>
		/// Reads up to N records and copies the scratch record into slot i after each read. The
		/// copy happens even when the read has just failed, and the loop then stops.
		/// </summary>
		private bool readArray()
		{
			bool result = true;
			for (int i = 0; i < this.N && result != false; i++)
			{
				result = this.readRecord();
				this.y.set(this.x, i);
			}
			return result;
		}
		private void printRecord()
		{
			for (int i = 0; i < this.M; i++)
			{
				this.appendText("\t" + this.x.get(i));
			}
			this.appendText("\n");
		}
		/// <summary>
		/// Points x at each stored record in turn. After printing, x refers to the last array entry
		/// instead of a separate scratch record.
		/// </summary>
		private void printArray()
		{
			for (int i = 0; i < this.N; i++)
			{
				this.x = this.y.get(i);
				this.appendText("" + i + ">");
				this.printRecord();
			}
		}
		/// <summary>
		/// Runs setup, readHeader and readArray in that order and returns false at the first step
		/// that fails. cleanup is reached only after every earlier step has succeeded.
		/// </summary>
		public bool getSWRead()
		{
			bool flag = this.setup();
			if (this.canPrint)
			{
				this.appendText("File opend.\n");
			}
			if (!flag)
			{
				return flag;
			}
			flag = this.readHeader();
			if (this.canPrint)
			{
				this.appendText("\nN= " + this.N + "\n");
			}
			if (!flag)
			{
				return flag;
			}
			flag = this.readArray();
			if (!flag)
			{
				return flag;
			}
			if (this.canPrint)
			{
				this.printArray();
			}
			flag = this.cleanup();
			if (!flag)
			{
				return flag;
			}
			if (this.canPrint)
			{
				this.appendText("File closed.\n");
			}
			return true;
		}
		public bool getSWCompare()
		{
			return this.getSWRead();
		}
		/// <summary>
		/// Sets the file name before reading. A newline is appended to the window whatever the
		/// result.
		/// </summary>
		public bool getSWStart(string fn)
		{
			bool result = false;
			if (this.canPrint)
			{
				this.appendText("abmMatchList \n");
			}
			this.sFileName = fn;
			result = this.getSWCompare();
			this.appendText("\n");
			return result;
		}
		/// <summary>
		/// Stays null until a readHeader call succeeds.
		/// </summary>
		public abmBioLayerBioMatchRecordArray getArray()
		{
			return this.y;
		}
		private void appendText(string s)
		{
			this.msg.appendText(s);
		}
	}
	/// <summary>
	/// Holds NArray gaps that share a bin count Nx. Each method indexed by k forwards to gap k
	/// without a range check.
	/// </summary>
	public class abmBioLayerNeuralGapArray
	{
		private int NArray;
		private MessageWindow msg;
		private bool canPrint;
		private abmBioLayerNeuralGap[] abmtg;
		public abmBioLayerNeuralGapArray(int n, int Nx, MessageWindow msg1)
		{
			this.NArray = n;
			this.msg = msg1;
			this.abmtg = new abmBioLayerNeuralGap[this.NArray];
			for (int i = 0; i < this.NArray; i++)
			{
				this.abmtg[i] = new abmBioLayerNeuralGap(Nx, msg1);
			}
		}
		/// <summary>
		/// Reads element 0, so it needs at least one gap. setSize, by contrast, applies the value
		/// to every gap.
		/// </summary>
		public int getSize()
		{
			return this.abmtg[0].getSize();
		}
		public void setSize(int i)
		{
			for (int j = 0; j < this.NArray; j++)
			{
				this.abmtg[j].setSize(i);
			}
		}
		public int getN()
		{
			return this.NArray;
		}
		public void setN(int i)
		{
			this.NArray = i;
		}
		private int getM()
		{
			return this.abmtg[0].getNX();
		}
		public int getXMax(int k)
		{
			return this.abmtg[k].getXMax();
		}
		public void setXMax(int k, int i)
		{
			this.abmtg[k].setXMax(i);
		}
		public int getXMin(int k)
		{
			return this.abmtg[k].getXMin();
		}
		public void setXMin(int k, int i)
		{
			this.abmtg[k].setXMin(i);
		}
		internal int getXIndex(int k, int x)
		{
			return this.abmtg[k].getXIndex(x);
		}
		public void init(int k, int xMax1, int xMin1)
		{
			this.abmtg[k].init(xMax1, xMin1);
		}
		public void set(int k, int xin, int yin)
		{
			this.abmtg[k].set(xin, yin);
		}
		internal bool buildY(int k)
		{
			return this.abmtg[k].buildY();
		}
		public int getYMax(int k, int xin)
		{
			return this.abmtg[k].getYMax(xin);
		}
		public int getYMin(int k, int xin)
		{
			return this.abmtg[k].getYMin(xin);
		}
		public void printXYMax(int k)
		{
			this.abmtg[k].printXYMax();
		}
		public void printXYMin(int k)
		{
			this.abmtg[k].printXYMin();
		}
		internal abmBioLayerNeuralGap getGap(int k)
		{
			return this.abmtg[k];
		}
		internal void appendText(string s)
		{
			this.msg.appendText(s);
		}
		internal void setText(string s)
		{
			this.msg.setText(s);
		}
	}
	/// <summary>
	/// One envelope line. Type 0 keeps the largest y per bin and type 1 keeps the smallest.
	/// abmTemplateLineType chooses the max-line smoothing from 0 to 4 and defaults to 2. temp marks
	/// which bins hold a value while buildY runs.
	/// </summary>
	internal class abmBioLayerNeuralLine
	{
		private const int MAX = 0;
		private const int MIN = 1;
		private const int VERYLARGE = 4;
		private const int LARGE = 3;
		private const int NORMAL = 2;
		private const int SMALL = 1;
		private const int VERYSMALL = 0;
		private int Nx;
		private int type;
		private int xMax;
		private int xMin;
		private int abmTemplateLineType = 2;
		private int[] x;
		private int[] y;
		private MessageWindow msg;
		private bool canPrint;
		private int[] temp;
		public abmBioLayerNeuralLine(int n, MessageWindow msg1)
		{
			this.Nx = n;
			this.msg = msg1;
			this.x = new int[this.Nx];
			this.y = new int[this.Nx];
			this.temp = new int[this.Nx];
		}
		public int getSize()
		{
			return this.abmTemplateLineType;
		}
		public void setSize(int i)
		{
			this.abmTemplateLineType = i;
		}
		public int getType()
		{
			return this.type;
		}
		public void setType(int i)
		{
			this.type = i;
		}
		public int getNX()
		{
			return this.Nx;
		}
		public void setNX(int i)
		{
			this.Nx = i;
		}
		public int getMax()
		{
			return this.xMax;
		}
		public void setMax(int i)
		{
			this.xMax = i;
		}
		public int getMin()
		{
			return this.xMin;
		}
		public void setMin(int i)
		{
			this.xMin = i;
		}
		public int[] getDataX()
		{
			return this.x;
		}
		public int[] getDataY()
		{
			return this.y;
		}
		/// <summary>
		/// Sets the range and the type before buildX, because buildX reads xMin and xMax.
		/// </summary>
		public void init(int xMax1, int xMin1, int type1)
		{
			this.setMax(xMax1);
			this.setMin(xMin1);
			this.setType(type1);
			this.buildX();
			if (this.canPrint)
			{
				this.printX();
			}
		}
		private void buildX()
		{
			this.x[0] = this.xMin;
			int num = this.xMax - this.xMin + 1;
			for (int i = 1; i < this.Nx; i++)
			{
				this.x[i] = this.xMin + i * num / 100;
			}
		}
		/// <summary>
		/// Maps x linearly onto bins 0..Nx-1 and clamps values outside the range. For example, with
		/// xMin=0, xMax=99 and Nx=100, num is 100 and x=50 gives bin 50*100/100=50. x=150 gives bin
		/// 99, and x=-5 gives bin 0.
		/// </summary>
		internal int getXIndex(int x)
		{
			int num = this.xMax - this.xMin + 1;
			int result = (x - this.xMin) * this.Nx / num;
			if (x <= this.xMin)
			{
				result = 0;
			}
			if (x >= this.xMax)
			{
				result = this.Nx - 1;
			}
			return result;
		}
		/// <summary>
		/// A bin starts at 0. For type 0, only a sample larger than the current value is stored, so
		/// zero or negative samples never register. For type 1, a 0 bin counts as empty, so the
		/// first sample is taken as it is and later samples replace it only when smaller.
		/// </summary>
		private void setY(int i, int yin)
		{
			if (this.type == 0 && yin > this.y[i])
			{
				this.y[i] = yin;
			}
			if (this.type == 1)
			{
				if (this.y[i] == 0)
				{
					this.y[i] = yin;
					return;
				}
				if (yin < this.y[i])
				{
					this.y[i] = yin;
				}
			}
		}
		public void set(int xin, int yin)
		{
			int i = this.getXIndex(xin);
			this.setY(i, yin);
		}
		/// <summary>
		/// Marks bins with y &gt; 0 as filled and returns false if none is filled. Leading empty
		/// bins take the first filled value, and trailing empty bins take the last filled value.
		/// Each interior gap takes the max (type 0) or the min (type 1) of the two filled bins
		/// around it. Smoothing follows. For example, type 0 with y=[0,5,0,0,9,0] becomes
		/// [5,5,9,9,9,9] before smoothing.
		/// </summary>
		internal bool buildY()
		{
			int num = 0;
			int num2;
			int i;
			for (i = 0; i < this.Nx; i++)
			{
				if (this.y[i] > 0)
				{
					this.temp[i] = 1;
				}
				else
				{
					this.temp[i] = 0;
				}
				num += this.temp[i];
				if (this.canPrint)
				{
					this.appendText(string.Concat(new object[]
					{
						"",
						i,
						" ",
						this.temp[i],
						"\n"
					}));
				}
			}
			if (num == 0)
			{
				return false;
			}
			if (this.temp[0] == 0)
			{
				num2 = 0;
				while (this.temp[num2] == 0 && num2 < this.Nx)
				{
					num2++;
				}
				if (num2 < this.Nx)
				{
					i = 0;
					while (i < num2)
					{
						this.y[i] = this.y[num2];
						this.temp[i] = 1;
						i++;
					}
				}
			}
			if (this.temp[this.Nx - 1] == 0)
			{
				num2 = this.Nx - 1;
				while (this.temp[num2] == 0 && num2 >= 0)
				{
					num2--;
				}
				if (num2 >= 0)
				{
					i = this.Nx - 1;
					while (i > num2)
					{
						this.y[i] = this.y[num2];
						this.temp[i] = 1;
						i--;
					}
				}
			}
			// num3 tracks the last filled index. Because the leading bins were filled first, an
			// interior gap always has a filled bin to its left.
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			i = 0;
			while (i < this.Nx)
			{
				if (this.temp[i] == 1)
				{
					num3 = i;
					i++;
				}
				else
				{
					num4 = i;
					while (this.temp[num4] == 0 && num4 < this.Nx)
					{
						num4++;
					}
					if (this.type == 0)
					{
						num5 = System.Math.Max(this.y[num3], this.y[num4]);
					}
					else
					{
						num5 = System.Math.Min(this.y[num3], this.y[num4]);
					}
					i = num3 + 1;
					while (i < num4)
					{
						this.y[i] = num5;
						this.temp[i] = 1;
						i++;
					}
				}
			}
			this.smoothY();
			return true;
		}
		/// <summary>
		/// Max lines use the selected smoothing size. Min lines always use the neighbour-average
		/// smoothing, and any other type is left unsmoothed.
		/// </summary>
		private void smoothY()
		{
			if (this.getType() == 0)
			{
				this.smoothYMax();
				return;
			}
			if (this.getType() == 1)
			{
				this.smoothYMin();
			}
		}
		/// <summary>
		/// Size 0 maps to verysmall, 1 to small, 2 to normal, 3 to large with a fall step of 2, and
		/// 4 to verylarge. Any other value leaves the line as buildY made it.
		/// </summary>
		private void smoothYMax()
		{
			if (this.canPrint)
			{
				this.appendText(" abmTemplateLineType = " + this.abmTemplateLineType + "\n");
			}
			if (this.abmTemplateLineType == 0)
			{
				this.smoothYMax_verysmall();
				return;
			}
			if (this.abmTemplateLineType == 1)
			{
				this.smoothYMax_small();
				return;
			}
			if (this.abmTemplateLineType == 2)
			{
				this.smoothYMax_normal();
				return;
			}
			if (this.abmTemplateLineType == 4)
			{
				this.smoothYMax_verylarge();
				return;
			}
			if (this.abmTemplateLineType == 3)
			{
				this.smoothYMax_large(2);
			}
		}
		/// <summary>
		/// Raises each inner bin to the average of its two neighbours and never lowers a bin. The
		/// pass runs in place from left to right, so a raised bin feeds the next average. For
		/// example, [8,2,6] becomes [8,7,6].
		/// </summary>
		private void smoothYMax_verysmall()
		{
			for (int i = 1; i < this.Nx - 1; i++)
			{
				int num = this.y[i - 1];
				int num2;
				int num3 = this.y[i + 1];
				num2 = (num + num3) / 2;
				if (this.y[i] < num2)
				{
					this.y[i] = num2;
				}
			}
		}
		/// <summary>
		/// Uses two neighbours on each side. The loop runs from 3 to Nx-4, so the first three and
		/// the last three bins are left unchanged.
		/// </summary>
		private void smoothYMax_small()
		{
			for (int i = 3; i < this.Nx - 3; i++)
			{
				int num = this.y[i - 1];
				int num2 = this.y[i - 2];
				int num3;
				int num4 = this.y[i + 1];
				int num5 = this.y[i + 2];
				num3 = (num + num2 + num4 + num5) / 4;
				if (this.y[i] < num3)
				{
					this.y[i] = num3;
				}
			}
		}
		/// <summary>
		/// Averages three neighbours on each side and, like the other max smoothers, only raises
		/// bins.
		/// </summary>
		private void smoothYMax_normal()
		{
			for (int i = 3; i < this.Nx - 3; i++)
			{
				int num = this.y[i - 1];
				int num2 = this.y[i - 2];
				int num3 = this.y[i - 3];
				int num4;
				int num5 = this.y[i + 1];
				int num6 = this.y[i + 2];
				int num7 = this.y[i + 3];
				num4 = (num + num2 + num3 + num5 + num6 + num7) / 6;
				if (this.y[i] < num4)
				{
					this.y[i] = num4;
				}
			}
		}
		/// <summary>
		/// Finds the first highest bin among indices 0..Nx-2. It then raises bins so the line never
		/// falls while climbing to that peak and never rises after it. For example, [3,1,7,2,5] has
		/// its peak at index 2 and becomes [3,3,7,5,5].
		/// </summary>
		private void smoothYMax_verylarge()
		{
			int i;
			if (this.canPrint)
			{
				for (i = 0; i < this.Nx - 1; i++)
				{
					this.appendText(" " + this.y[i]);
				}
			}
			if (this.canPrint)
			{
				this.appendText("\n");
			}
			int num = this.y[0];
			int i2 = 0;
			for (i = 1; i < this.Nx - 1; i++)
			{
				if (num < this.y[i])
				{
					num = this.y[i];
					i2 = i;
				}
			}
			for (i = 0; i < i2; i++)
			{
				if (i + 1 < this.Nx - 1 && this.y[i + 1] < this.y[i])
				{
					this.y[i + 1] = this.y[i];
				}
			}
			for (i = this.Nx - 1; i > i2; i--)
			{
				if (i - 1 >= 0 && this.y[i - 1] < this.y[i])
				{
					this.y[i - 1] = this.y[i];
				}
			}
			if (this.canPrint)
			{
				for (i = 0; i < this.Nx - 1; i++)
				{
					this.appendText(" " + this.y[i]);
				}
			}
			if (this.canPrint)
			{
				this.appendText("\n");
			}
		}
		/// <summary>
		/// Runs the small smoothing first, then applies the same peak shaping but lets each step
		/// away from the peak drop by up to fallstep. With fallstep 2, a bin next to a 9 is raised
		/// to at least 7.
		/// </summary>
		private void smoothYMax_large(int fallstep)
		{
			this.smoothYMax_small();
			int i;
			if (this.canPrint)
			{
				for (i = 0; i < this.Nx - 1; i++)
				{
					this.appendText(" " + this.y[i]);
				}
			}
			if (this.canPrint)
			{
				this.appendText("\n");
			}
			int num = this.y[0];
			int i2 = 0;
			for (i = 1; i < this.Nx - 1; i++)
			{
				if (num < this.y[i])
				{
					num = this.y[i];
					i2 = i;
				}
			}
			for (i = 0; i < i2; i++)
			{
				if (i + 1 < this.Nx - 1 && this.y[i + 1] < this.y[i] - fallstep)
				{
					this.y[i + 1] = this.y[i] - fallstep;
				}
			}
			for (i = this.Nx - 1; i > i2; i--)
			{
				if (i - 1 >= 0 && this.y[i - 1] < this.y[i] - fallstep)
				{
					this.y[i - 1] = this.y[i] - fallstep;
				}
			}
			if (this.canPrint)
			{
				for (i = 0; i < this.Nx - 1; i++)
				{
					this.appendText(" " + this.y[i]);
				}
			}
			if (this.canPrint)
			{
				this.appendText("\n");
			}
		}
		/// <summary>
		/// Mirrors the verysmall pass for min lines. It lowers each inner bin to the average of its
		/// neighbours and never raises a bin, so [2,8,4] becomes [2,3,4].
		/// </summary>
		private void smoothYMin()
		{
			for (int i = 1; i < this.Nx - 1; i++)
			{
				int num = this.y[i - 1];
				int num2;
				int num3 = this.y[i + 1];
				num2 = (num + num3) / 2;
				if (this.y[i] > num2)
				{
					this.y[i] = num2;
				}
			}
		}
		/// <summary>
		/// Uses the same clamped binning as set, so any x outside the range reads the edge bin.
		/// </summary>
		public int getY(int xin)
		{
			int i = this.getXIndex(xin);
			return this.y[i];
		}
		private void printX()
		{
			for (int i = 0; i < this.Nx; i++)
			{
				this.appendText(string.Concat(new object[]
				{
					"",
					i,
					" ",
					this.x[i],
					"\n"
				}));
			}
		}
		public void printXY()
		{
			for (int i = 0; i < this.Nx; i++)
			{
				this.appendText(string.Concat(new object[]
				{
					"",
					i,
					" ",
					this.x[i],
					"  ",
					this.y[i],
					"  ",
					this.temp[i],
					"\n"
				}));
			}
		}
		internal void appendText(string s)
		{
			this.msg.appendText(s);
		}
		internal void setText(string s)
		{
			this.msg.setText(s);
		}
	}
	/// <summary>
	/// Pairs a max line with a min line built on the same range and bins. Each sample goes to both
	/// lines, so the gap covers the band between the upper and lower envelopes.
	/// </summary>
	internal class abmBioLayerNeuralGap
	{
		private int Nx;
		private int xMax;
		private int xMin;
		private MessageWindow msg;
		private bool canPrint;
		private abmBioLayerNeuralLine max;
		private abmBioLayerNeuralLine min;
		public abmBioLayerNeuralGap(int n, MessageWindow msg1)
		{
			this.Nx = n;
			this.msg = msg1;
			this.max = new abmBioLayerNeuralLine(this.Nx, msg1);
			this.min = new abmBioLayerNeuralLine(this.Nx, msg1);
		}
		public int getSize()
		{
			return this.max.getSize();
		}
		public void setSize(int i)
		{
			this.max.setSize(i);
			this.min.setSize(i);
		}
		public int getNX()
		{
			return this.Nx;
		}
		public void setNX(int i)
		{
			this.Nx = i;
		}
		public int getXMax()
		{
			return this.xMax;
		}
		public void setXMax(int i)
		{
			this.xMax = i;
		}
		public int getXMin()
		{
			return this.xMin;
		}
		public void setXMin(int i)
		{
			this.xMin = i;
		}
		internal int getXIndex(int x)
		{
			return this.max.getXIndex(x);
		}
		/// <summary>
		/// Must be called before set. It sets up both lines with the same range, the max line as
		/// type 0 and the min line as type 1.
		/// </summary>
		public void init(int xMax1, int xMin1)
		{
			this.setXMax(xMax1);
			this.setXMin(xMin1);
			this.max.init(xMax1, xMin1, 0);
			this.min.init(xMax1, xMin1, 1);
		}
		public void set(int xin, int yin)
		{
			this.max.set(xin, yin);
			this.min.set(xin, yin);
		}
		/// <summary>
		/// The &amp;&amp; means the min line is built only when the max line has at least one
		/// filled bin.
		/// </summary>
		internal bool buildY()
		{
			bool result = this.max.buildY() && this.min.buildY();
			return result;
		}
		public int getYMax(int xin)
		{
			return this.max.getY(xin);
		}
		public int getYMin(int xin)
		{
			return this.min.getY(xin);
		}
		public void printXYMax()
		{
			this.max.printXY();
		}
		public void printXYMin()
		{
			this.min.printXY();
		}
		public abmBioLayerNeuralLine getMax()
		{
			return this.max;
		}
		public abmBioLayerNeuralLine getMin()
		{
			return this.min;
		}
		internal void appendText(string s)
		{
			this.msg.appendText(s);
		}
		internal void setText(string s)
		{
			this.msg.setText(s);
		}
	}
	/// <summary>
	/// Stores the filter settings, the link strings and the four gap arrays for a training object.
	/// Each clamping setter reports its new value through a.appendText.
	/// </summary>
	public class MatchingEngineTraingLayerData
	{
		internal MatchingEngineTraining70 a;
		internal MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 bf63;
		private bool canPrint = true;
		public int iNeuralFilter;
		private bool abmNeuralFilterStatus = true;
		public bool trained;
		public bool bNeuralFilterTrained;
		public int iNeuralFilterPercent = 20;
		public int iNeuralFilterMode = 2;
		public int iNeuralFilterSize = 2;
		internal const int NumberOfNeuralFilter = 6;
		internal abmBioLayerNeuralGapArray abmtga;
		internal abmBioLayerNeuralGapArray abmtga1;
		internal abmBioLayerNeuralGapArray abmtga_Scaled;
		internal abmBioLayerNeuralGapArray abmtga1_Scaled;
		internal bool useLinkLabel;
		internal string linkLabel = "linkLabel";
		internal string linkPath = "linkPath";
		internal string linkLabel1 = "linkLabel1";
		internal string linkPath1 = "linkPath1";
		internal string linkLabel2 = "Search Again";
		internal string linkPath2 = "http://peldador.com";
		internal string linkLabel3 = "Home";
		internal string linkPath3 = "http://peldador.com";
		public MatchingEngineTraingLayerData(MatchingEngineTraining70 a1)
		{
			this.a = a1;
		}
		public int getNeuralFilterID()
		{
			return this.iNeuralFilter;
		}
		/// <summary>
		/// Clamps the filter ID to 0..5, which matches NumberOfNeuralFilter of 6.
		/// </summary>
		public void setNeuralFilterID(int iCode)
		{
			if (iCode < 0)
			{
				this.iNeuralFilter = 0;
				return;
			}
			if (iCode >= 6)
			{
				this.iNeuralFilter = 5;
				return;
			}
			this.iNeuralFilter = iCode;
		}
		public void setNeuralFilterStatus(bool b)
		{
			this.abmNeuralFilterStatus = b;
		}
		public bool getNeuralFilterStatus()
		{
			return this.abmNeuralFilterStatus;
		}
		/// <summary>
		/// Accepts only 0 or 1 and turns any other value into 0. The initial value of 2 is reported
		/// as Bypass by com_mode.
		/// </summary>
		public void setNeuralFilterMode(int x)
		{
			if (x >= 0 && x <= 1)
			{
				this.iNeuralFilterMode = x;
			}
			else
			{
				this.iNeuralFilterMode = 0;
			}
			this.com_mode();
		}
		public int getNeuralFilterMode()
		{
			return this.iNeuralFilterMode;
		}
		private void com_mode()
		{
			if (this.iNeuralFilterMode == 0)
			{
				this.a.appendText("NeuralFilter Mode: Bypass\n");
				return;
			}
			if (this.iNeuralFilterMode == 1)
			{
				this.a.appendText("NeuralFilter Mode: Used\n");
				return;
			}
			this.a.appendText("NeuralFilter Mode: Bypass\n");
		}
		/// <summary>
		/// Accepts 0 to 4 and resets any other value to 2. com_size reports 0 as Very Small.
		/// </summary>
		public void setNeuralFilterSize(int x)
		{
			if (x >= 0 && x <= 4)
			{
				this.iNeuralFilterSize = x;
			}
			else
			{
				this.iNeuralFilterSize = 2;
			}
			this.com_size();
		}
		public int getNeuralFilterSize()
		{
			return this.iNeuralFilterSize;
		}
		private void com_size()
		{
			if (this.iNeuralFilterSize == 1)
			{
				this.a.appendText("NeuralFilter Opening: Small\n");
				return;
			}
			if (this.iNeuralFilterSize == 2)
			{
				this.a.appendText("NeuralFilter Opening: Normal\n");
				return;
			}
			if (this.iNeuralFilterSize == 3)
			{
				this.a.appendText("NeuralFilter Opening: Large\n");
				return;
			}
			if (this.iNeuralFilterSize == 4)
			{
				this.a.appendText("NeuralFilter Opening: Very Large\n");
				return;
			}
			this.a.appendText("NeuralFilter Opening: Very Small\n");
		}
		/// <summary>
		/// Clamps the value to 0..100. For example, 150 becomes 100 and -3 becomes 0.
		/// </summary>
		public void setNeuralFilterScale(int x)
		{
			if (x < 0)
			{
				this.iNeuralFilterPercent = 0;
			}
			else
			{
				if (x > 100)
				{
					this.iNeuralFilterPercent = 100;
				}
				else
				{
					this.iNeuralFilterPercent = x;
				}
			}
			this.com_scale();
		}
		public int getNeuralFilterScale()
		{
			return this.iNeuralFilterPercent;
		}
		private void com_scale()
		{
			this.a.appendText("NeuralFilter Fault Scale: " + this.iNeuralFilterPercent + "\n");
		}
		internal void setUseLinkLabel(bool x)
		{
			this.useLinkLabel = x;
		}
		internal bool getUseLinkLabel()
		{
			return this.useLinkLabel;
		}
		internal void setLinkLabel(string x)
		{
			this.linkLabel = x;
		}
		internal string getLinkLabel()
		{
			return this.linkLabel;
		}
		internal void setLinkPath(string x)
		{
			this.linkPath = x;
		}
		internal string getLinkPath()
		{
			return this.linkPath;
		}
		internal void setLinkLabel1(string x1)
		{
			this.linkLabel1 = x1;
		}
		internal string getLinkLabel1()
		{
			return this.linkLabel1;
		}
		internal void setLinkPath1(string x1)
		{
			this.linkPath1 = x1;
		}
		internal string getLinkPath1()
		{
			return this.linkPath1;
		}
		internal void setLinkLabel2(string x2)
		{
			this.linkLabel2 = x2;
		}
		internal string getLinkLabel2()
		{
			return this.linkLabel2;
		}
		internal void setLinkPath2(string x2)
		{
			this.linkPath2 = x2;
		}
		internal string getLinkPath2()
		{
			return this.linkPath2;
		}
		internal void setLinkLabel3(string x3)
		{
			this.linkLabel3 = x3;
		}
		internal string getLinkLabel3()
		{
			return this.linkLabel3;
		}
		internal void setLinkPath3(string x3)
		{
			this.linkPath3 = x3;
		}
		internal string getLinkPath3()
		{
			return this.linkPath3;
		}
	}
	/// <summary>
	/// Holds M string fields. Out-of-range reads return "-1" instead of throwing, and out-of-range
	/// writes are ignored.
	/// </summary>
	internal class abmBioLayerBioMatchRecord
	{
		public string[] t;
		private int M;
		public abmBioLayerBioMatchRecord(int m)
		{
			this.M = m;
			this.t = new string[this.M];
		}
		public string get(int i)
		{
			if (i >= 0 && i < this.M)
			{
				return this.t[i];
			}
			return "-1";
		}
		internal int getM()
		{
			return this.M;
		}
		internal string[] getData()
		{
			return this.t;
		}
		internal void set(string x, int i)
		{
			if (i >= 0 && i < this.M)
			{
				this.t[i] = x;
			}
		}
		/// <summary>
		/// Copies field by field through x.get. If x has fewer slots, the remaining slots receive
		/// "-1".
		/// </summary>
		internal void set(abmBioLayerBioMatchRecord x)
		{
			for (int i = 0; i < this.M; i++)
			{
				this.t[i] = x.get(i);
			}
		}
	}
	/// <summary>
	/// Public facade that forwards each call to abmbln. BYPASS (0) and USE (1) are the two values
	/// that setNeuralFilterMode accepts.
	/// </summary>
	public class MatchingEngineTraining70 : I_MatchingEnginerTraining
	{
		internal RichTextBox display;
		public int BYPASS;
		public int USE = 1;
		internal MessageWindow msg;
		public MatchingEngineTraingLayer abmbln;
		internal bool canPrint;
		public MatchingEngineTraining70(RichTextBox display1)
		{
			this.display = display1;
			this.msg = new MessageWindow(display);
			this.abmbln = new MatchingEngineTraingLayer(this);
		}
		public int getNeuralFilter()
		{
			return this.abmbln.getNeuralFilterID();
		}
		public void setNeuralFilter(int x)
		{
			this.abmbln.setNeuralFilterID(x);
		}
		public void setNeuralFilterMode(int x)
		{
			this.abmbln.setNeuralFilterMode(x);
		}
		public int getNeuralFilterMode()
		{
			return this.abmbln.getNeuralFilterMode();
		}
		public void setNeuralFilterSize(int x)
		{
			this.abmbln.setNeuralFilterSize(x);
		}
		public int getNeuralFilterSize()
		{
			return this.abmbln.getNeuralFilterSize();
		}
		public void setNeuralFilterScale(int x)
		{
			this.abmbln.setNeuralFilterScale(x);
		}
		public int getNeuralFilterScale()
		{
			return this.abmbln.getNeuralFilterScale();
		}
		public bool setBFTrain(MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 bf63_1)
		{
			return this.abmbln.setBFTrain(bf63_1);
		}
		public bool train(string templateFile, string matchFile)
		{
			return this.abmbln.train(templateFile, matchFile);
		}
		public bool isTrained()
		{
			return this.abmbln.isTrained();
		}
		public int check()
		{
			return this.abmbln.check();
		}
		/// <summary>
		/// Returns the scaled gap arrays, which stay null until something assigns them. check
		/// reports which of the two is missing.
		/// </summary>
		public abmBioLayerNeuralGapArray getAbmtga()
		{
			return this.abmbln.abmtga_Scaled;
		}
		public abmBioLayerNeuralGapArray getAbmtga1()
		{
			return this.abmbln.abmtga1_Scaled;
		}
		/// <summary>
		/// A null array is rejected with false, and the stored array is left as it was.
		/// </summary>
		public bool setParameterData1(int[][] data1)
		{
			if (data1 == null)
			{
				return false;
			}
			this.abmbln.abmgasw.advSWArray = data1;
			return true;
		}
		public bool setParameterData2(int[][] data2)
		{
			if (data2 == null)
			{
				return false;
			}
			this.abmbln.abmgasw.advSWArray_percent = data2;
			return true;
		}
		public int[][] getParameterData1()
		{
			return this.abmbln.abmgasw.advSWArray;
		}
		public int[][] getParameterData2()
		{
			return this.abmbln.abmgasw.advSWArray_percent;
		}
		public bool setParameterM(int M)
		{
			this.abmbln.abmgasw.M = M;
			return true;
		}
		public bool setParameterN(int N)
		{
			this.abmbln.abmgasw.N1 = N;
			return true;
		}
		public bool parameterTrain(int iNeurons, int iNeuralSize)
		{
			return this.abmbln.abmgasw.batchRun(iNeurons, iNeuralSize);
		}
		/// <summary>
		/// Sets the trained flag directly without running training. isTrained still requires both
		/// unscaled gap arrays.
		/// </summary>
		public bool setIsTrained(bool trained1)
		{
			this.abmbln.trained = trained1;
			return this.abmbln.trained;
		}
		public int getNeurons(int iInput)
		{
			return this.abmbln.idToNeurons(iInput);
		}
		public bool IsWindowsVersion
		{
			get
			{
				return this.msg.IsWindowsVersion;
			}
			set
			{
				this.msg.IsWindowsVersion = value;
			}
		}
		internal void appendText(string s)
		{
			this.msg.appendText(s);
		}
		internal void setText(string s)
		{
			this.msg.setText(s);
		}
	}
	/// <summary>
	/// Adds the training steps to the settings object, using the sliding-window member created in
	/// the constructor.
	/// </summary>
	public class MatchingEngineTraingLayer : MatchingEngineTraingLayerData
	{
		internal abmBioLayerNeuralGetAdvSliddingWindow abmgasw;
		public MatchingEngineTraingLayer(MatchingEngineTraining70 a1) : base(a1)
		{
			this.abmgasw = new abmBioLayerNeuralGetAdvSliddingWindow(this);
		}
		public bool setBFTrain(MatchingEngineTrainingBF70.MatchingEngineTrainingBF70 bf63_1)
		{
			if ((object)bf63_1 == null)
			{
				return false;
			}
			this.bf63 = bf63_1;
			return true;
		}
		/// <summary>
		/// Returns true only when both unscaled gap arrays exist and the trained flag is set. A
		/// missing array is reported to the window.
		/// </summary>
		internal bool isTrained()
		{
			if (this.abmtga == null)
			{
				this.a.appendText("Your setting requires Neural Filter training (Again)! \n");
				return false;
			}
			if (this.abmtga1 == null)
			{
				this.a.appendText("Your setting requires Neural Filter training (Again)! \n");
				return false;
			}
			return this.trained;
		}
		/// <summary>
		/// Returns -1 when the first scaled array is missing, -2 when only the second is missing,
		/// and 0 when both exist.
		/// </summary>
		internal int check()
		{
			if (this.abmtga_Scaled == null)
			{
				return -1;
			}
			if (this.abmtga1_Scaled == null)
			{
				return -2;
			}
			return 0;
		}
		internal bool train(string templateFile, string matchFile)
		{
			bool flag = this.training(templateFile, matchFile);
			if (!flag)
			{
				this.a.appendText("NeuralFilter: NeuralFilter Training Fail!\n");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Maps filter IDs to neuron counts: 0 to 50, 1 to 200, 2 to 100, 3 to 50, 4 to 25 and 5 to
		/// 10. Any other ID also gives 50.
		/// </summary>
		public int idToNeurons(int iInput)
		{
			if (iInput == 0)
			{
				return 50;
			}
			if (iInput == 1)
			{
				return 200;
			}
			if (iInput == 2)
			{
				return 100;
			}
			if (iInput == 3)
			{
				return 50;
			}
			if (iInput == 4)
			{
				return 25;
			}
			if (iInput == 5)
			{
				return 10;
			}
			return 50;
		}
		/// <summary>
		/// Turns the filter ID into a neuron count and passes it, with the filter size, to the
		/// sliding-window run. Any exception is written to the window and counts as a failure. The
		/// result is stored in trained.
		/// </summary>
		public bool training(string templateFile, string matchFile)
		{
			bool flag = true;
			int iNeurons = this.idToNeurons(this.getNeuralFilterID());
			int iNeuralSize = this.iNeuralFilterSize;
			try
			{
				flag = this.abmgasw.run(templateFile, matchFile, iNeurons, iNeuralSize);
			}
			catch (System.Exception e)
			{
				this.a.appendText(e.ToString() + "\n");
				this.trained = false;
				return false;
			}
			this.trained = flag;
			return flag;
		}
	}
}
