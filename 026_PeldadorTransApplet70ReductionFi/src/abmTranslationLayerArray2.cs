namespace Peldador.TransApplet70.ReductionFilter70
{
	/// <summary>
	/// Summary description for abmTranslationLayerArray2.
	/// </summary>
	internal class abmTranslationLayerArray2
	{

		private   int [] Imgarray;
		private   int new_w;
		private   int new_h;

		int[] sx;
		int[] sy;

		int sum;
		int avg;

		public abmTranslationLayerArray2()
		{
		}

		public void setData( int [] inputArray1, int input_w, int input_h)
		{
			Imgarray=inputArray1;
			new_w=input_w;
			new_h=input_h;

		}

		public void calculate()
		{
			sx=new int[100];
			sy=new int[100];

			int t=0;
			int tx=0;
			int ty=0;
			int i,j;

			sum=0;
			tx=0;
			for(i=0;i<new_h;i++)
			{
				//at this row
				//count how many dots in this row
				sy[i]=0;
				for(j=0;j<new_w;j++)
				{
					//at this column

					if(Imgarray[i*new_w+j]>48)
					{
						sum++;
						t=t+Imgarray[i*new_w+j]-48;

						sy[i]=sy[i]+1;
					}
				}
				//also count how many lit rows
				if(sy[i]>0)
					tx++;
			}

			if(sum>0)
				avg=t/sum;
			else
				avg=0;

			ty=0;
			//how many lit columns
			for(j=0;j<new_w;j++)
			{
				//column
				sx[j]=0;
				for(i=0;i<new_h;i++)
				{
					//row

					if(Imgarray[i*new_w+j]>48)
					{
						sx[j]=sx[j]+1;
					}
				}

				if(sx[j]>0)
					ty++;
			}

		}


		internal int [] getX()
		{
			return sx;
		}

		internal int [] getY()
		{
			return sy;
		}

		internal int getSum()
		{
			return sum;
		}

		internal int getAvg()
		{
			return avg;
		}


	}
}
