namespace Peldador.PolyApplet70

{

using Peldador.TransApplet70.Helper70;



internal class SymLow

{

internal Helper70 h70;

private GlobalData gd;//global constant stored here



public SymLow(Helper70 h70a, GlobalData gd) {

h70 = h70a;

this.gd = gd;

}



//Symmetry domain:

//This vector pertains to the bm_SymStart+n,...,bm_SymEnd block

//of the pixel vector.



//steps:to determine the set of pixel numbers within the symmetry domain, and ptox,. x y coordinates, mother pixel register



//(xmin,ymin),...,(xmax,ymax) in

//the symmetry domain \cu{0,1,..bm_SymxDim-1}\cp{0,1,...bm_SymyDim-1}

//that convers all sensors in the domain.



// (xmin,ymin)               *

//                           *

//                           *

//                        *******

//                        *******

//                        *******

//                           *

//                           *

//                           * (xmax,ymax)





//from xmin to xmax, ymin to ymax:

	protected  int ptox(int p) 

	{ int val = (p-gd.bm_SymStart)%gd.bm_SymxDim; 

	return val;

	}



	protected  int ptoy(int p) 

	{ int val= (p-gd.bm_SymStart)/gd.bm_SymxDim;

	return val; 

	}



	protected  int xytop(int x, int y) 

	{ int val = gd.bm_SymStart+x+y*gd.bm_SymxDim; 

	return val;

	}







	/// <summary>
	/// Returns the offset of the first '1' in the symmetry block. Cells are '0'/'1' characters, and
	/// subtracting 48 turns them into 0/1.
	/// </summary>
	protected int xmin1D(char[]temp) {

	//examine a symmetry pattern in "1D" translation

	int   i,b,s,d;

	if (temp[gd.bm_SymStart]>='1')

		return 0;

	int  iSum = 0;//\sum x[i]

	for (i=gd.bm_SymStart;i<=gd.bm_SymEnd;i++) 

		iSum+=temp[i]-48;

	// Without this, an all-'0' block would leave b=d and return d+1.
	if (iSum==0)

		return 0;

	d=(gd.bm_SymEnd)-(gd.bm_SymStart);

	b=0;

	s=0;

	// s latches at the first nonzero cell, so b stays at the last zero before it.
	for (i=0;i<=d;i++) 

	   if ((s==0) && temp[gd.bm_SymStart+i] =='0') 

		b = i;

	   else 

		s = 1;

	   return (b+1);	

	}



	/// <summary>
	/// Mirror of xmin1D: b stops at the first zero after the trailing '1', so b-1 is the last '1'.
	/// An all-'0' block returns d.
	/// </summary>
	protected  int xmax1D(char[] temp) {

	int   i,b,s,d;

	d=gd.bm_SymEnd-gd.bm_SymStart;

	if (temp[gd.bm_SymEnd]>='1')

		return d;

	int  iSum = 0;//\sum x[i]

	for (i=gd.bm_SymStart;i<=gd.bm_SymEnd;i++) 

		iSum+=temp[i]-48;

	if (iSum==0)

		return d;

	b=d;

	s=0;

	 for (i=d;i>=0;i--)

	   if ((s==0) && temp[gd.bm_SymStart+i] =='0') 

		 b = i;

	   else

		 s = 1;	

	return (b-1);

	}







	//columns in "2D" translation

	protected  int columnsum(char[] temp, int x) 

	{

	int i, sum=0;

	for (i=0;i<gd.bm_SymyDim;i++) 

	{int k= xytop(x,i); sum+=temp[k]-48;}

	return sum;

	}



	//rows in "2D" translation

	protected  int rowsum(char[] temp, int y) 

	{ int i,k,sum=0;

	for (i=0;i<gd.bm_SymxDim;i++)  

	   { k=xytop(i,y); sum+=temp[k]-48; }

	return sum;

	}



	/// <summary>
	/// First column containing a '1'. An empty domain returns 0, and xmax2D then returns SymxDim-1,
	/// which gives a single shift position.
	/// </summary>
	public int xmin2D(char[] temp) {

	int   i,b,s;

	//if the first column sum is not zero, then bound is left	

	if (columnsum(temp,0)>0) 

	   return 0;

		

	int      iSum= 0;//\sum x[i]

	for (i=gd.bm_SymStart;i<=gd.bm_SymEnd;i++) 

		iSum+=temp[i]-48;//\sum x[i]

	if (iSum==0)

	   return 0;

		

	b=0;

	s=0;

	for (i=0;i<gd.bm_SymxDim;i++)

	   if ((s==0) && columnsum(temp,i)==0) 

				b = i;

	   else 

				s = 1;

	   return (b+1);	

	}



	/// <summary>
	/// Last column containing a '1', found by scanning from the right.
	/// </summary>
	public int xmax2D(char[] temp) {

	int   i,b,s;

	if (columnsum(temp,gd.bm_SymxDim-1)>0)

	   return gd.bm_SymxDim-1;

		

	int   iSum= 0;//\sum x[i]

	for (i=gd.bm_SymStart;i<=gd.bm_SymEnd;i++) 

		iSum+= temp[i]-48;



	if (iSum ==0)

	   return gd.bm_SymxDim-1;



	b=gd.bm_SymxDim-1;

	s=0;

	 for (i=gd.bm_SymxDim-1;i>=0;i--)

	   if ((s==0) && columnsum(temp,i)==0) 

		 b = i;

	   else

		 s = 1;	

	return (b-1);

	}



	/// <summary>
	/// Same scan as xmin2D, over rows.
	/// </summary>
	public int ymin2D(char[] temp) {//detect the first non-zero row

	int   i,b,s;

	//if the first row sum is not zero, then bound is left	

	if (rowsum(temp,0)>0) 

	   return 0;

		

	int   iSum= 0;//\sum x[i]

	for (i=gd.bm_SymStart;i<=gd.bm_SymEnd;i++) 

		iSum+=temp[i]-48;//\sum x[i]

	if (iSum ==0)

	   return 0;

		

	b=0;

	s=0;

	for (i=0;i<gd.bm_SymyDim;i++)

	   if ((s==0) && rowsum(temp,i)==0) 

		 b = i;

	   else 

		 s = 1;

	return (b+1);	

	}



	public  int ymax2D(char[] temp) { //detect the last non-zero row

	int   i,b,s;

	if (rowsum(temp,gd.bm_SymyDim-1)>0)

	   return gd.bm_SymyDim-1;

		

	int  iSum= 0;//\sum x[i]

	for (i=gd.bm_SymStart;i<=gd.bm_SymEnd;i++)  

		iSum+=temp[i]-48;

	if (iSum==0)

	   return gd.bm_SymyDim-1;

		

	b=gd.bm_SymyDim-1;

	s=0;

	for (i=gd.bm_SymyDim-1;i>=0;i--)

	   if ((s==0) && rowsum(temp,i) ==0) 

		 b = i;

	   else

		 s = 1;	

	return (b-1);

	}	





	protected int xtranslation1D(char[]position) {

	char[] pos1, pos3;

	int BM_MAX =65000;

	pos1=new char[BM_MAX];

	pos3=new char[BM_MAX];



	int		xmin=xmin1D(position), xmax=xmax1D(position);

	int 	i, j, N;



	int  j1=gd.bm_SymxDim -xmax + xmin;

	pos1=new char[BM_MAX];

	pos3=new char[BM_MAX];

	// vector translation in the +X direction



	N = gd.N;

	 for (i=0; i<N; i++) {

	    pos1[i]=pos3[i]=(char)48;

	    if (i< gd.bm_SymStart) {//set leading non-symmetry pattern

		pos1[i] = pos3[i] = position[i];

		continue;

	    }

	    if (i> gd.bm_SymEnd) {//set lagging non-symmetry pattern

		pos1[i] = pos3[i] = position[i];

		continue;

	    }

	    if (i>= (gd.bm_SymStart + xmin)) {//set translation non-symmetry pattern

		pos1[i-xmin] = position[i];

	    }

	}



	for (j=0; j<j1; j++) {// j steps before translation

	    for (i=gd.bm_SymStart;i<=gd.bm_SymEnd; i++)

		   pos3[i]='0';

	    for (i=gd.bm_SymStart;i<=gd.bm_SymEnd-j1+1; i++)//note here -j1+1

		   pos3[i+j] = pos1[i];

	    for (i=0;i<N;i++) {//cloning

	    }

	    }

		return 0;

	}







	protected int xtranslation2D(char[]position) {

	char[] pos1, pos3;

	// pos1 and pos3 are indexed up to N, so gd.N must not exceed 65000.
	int BM_MAX = 65000;

	pos1=new char[BM_MAX];

	pos3=new char[BM_MAX];

	int xmin=xmin2D(position);

	int xmax=xmax2D(position);

	int i, j, N, ptox1,ptoy1,j1;



	N = gd.N;

	 for (i=0; i<N; i++) {

	     // 48 is '0'. Cells outside the symmetry block keep the input, and the block starts empty.
	     pos1[i]=pos3[i]=(char)48;

	     if (i< gd.bm_SymStart){//set leading non-symmetry pattern

		pos1[i] = pos3[i] = position[i];

		continue;

	    }

	    if (i> gd.bm_SymEnd) {//set lagging non-symmetry pattern

		pos1[i] = pos3[i] = position[i];

		continue;

	    }

	    // Pattern cells are moved left by xmin so the occupied columns start at column 0 of pos1.
	    if (i>= (gd.bm_SymStart + xmin)) {//set translation non-symmetry pattern

		ptox1= ptox(i);

		ptoy1= ptoy(i);

		ptox1-=xmin;

		j1=xytop(ptox1,ptoy1);

		pos1[j1] = position[i];

	    }



	}



	 N = gd.N;

	 // Shift count: pattern width is xmax-xmin+1, so it fits at offsets 0..SymxDim-width. E.g.
	 // SymxDim=8, xmin=2, xmax=5 gives j1=5 (offsets 0..4).
	 j1 = gd.bm_SymxDim-xmax+xmin;

	   for (j=0;j < j1; j++) {

		// j steps before translation

		for (i=gd.bm_SymStart;i<=gd.bm_SymEnd;i++) 

		   pos3[i]='0';

		// i runs to SymxDim-j1, which equals xmax-xmin, so exactly the pattern width is copied and
		// i+j never passes SymxDim-1.
		for (i=0;i<=gd.bm_SymxDim-j1;i++) {

		int k;

		for (k=0;k<(gd.bm_SymyDim);k++) {

		int ptox2= i+j;

		int j2=xytop(ptox2,k);

		pos3[j2]= pos1[xytop(i,k)];

		}}

	      }

	return 0;

	}







	protected int ytranslation2D(char[]position) {

	//MAIN MOTION SET=vector translation in the +Y direction

	char[] pos1, pos3;

	int BM_MAX =65000;

	pos1=new char[BM_MAX];

	pos3=new char[BM_MAX];

	int ymin=ymin2D(position), ymax=ymax2D(position);

	int i, j, N, ptox1,ptoy1,j1;

	

	N = gd.N;

	

	 for (i=0; i<N; i++) {

	     pos1[i]=pos3[i]=(char)48;

	     if (i< gd.bm_SymStart){//set leading non-symmetry pattern

			 pos1[i] = pos3[i] = position[i];

	           continue;

			}

	     if (i> gd.bm_SymEnd) {//set lagging non-symmetry pattern

			  pos1[i] = pos3[i] = position[i];

	          continue;

		 }

		if (ptoy(i) >= ymin) {//set translation non-symmetry pattern

		ptox1= ptox(i);

		ptoy1= ptoy(i);

		ptoy1-=ymin;

		j1=xytop(ptox1,ptoy1);

		pos1[j1] = position[i];

		}

	}



	N = gd.N;

	// Same fit rule as for columns, along Y. E.g. SymyDim=6, ymin=1, ymax=3 gives j1=4 (offsets
	// 0..3).
	j1 = gd.bm_SymyDim-ymax+ymin;

	   for (j=0;j < j1; j++) {

		// j steps before translation

		for (i=gd.bm_SymStart;i<=gd.bm_SymEnd;i++) 

		   pos3[i]='0';

		for (i=0;i<=gd.bm_SymyDim-j1;i++) {

		int k;

		for (k=0;k<(gd.bm_SymxDim);k++) {

		int ptoy2= i+j;

		int j2=xytop(k,ptoy2);

		pos3[j2]= pos1[xytop(k,i)];

		}

	      }

	}

	return 0;

	}







	protected int xytranslation2D(char[]position) {

	//MAIN MOTION SET=vector translation in the +X +Y direction

	char[] pos1, pos3;

	int BM_MAX=65000;

	pos1=new char[BM_MAX];

	pos3=new char[BM_MAX];

	int xmin=xmin2D(position), xmax=xmax2D(position);

	int i, j, ii, jj, N, ptox1,ptoy1,positiontemp;

	int  k;

	int ymin=ymin2D(position), ymax=ymax2D(position);

	int j1=gd.bm_SymxDim-xmax+xmin;

	int ij1=gd.bm_SymyDim-ymax+ymin;

	N = gd.N;

	// vector translation in the +X direction



	 for (i=0; i<N; i++) {//set leading non-symmetry pattern

		    pos1[i]=pos3[i]=(char)48;

		    if (i< gd.bm_SymStart) {

				pos1[i] = pos3[i] = position[i];

				continue;

		    }

		    if (i> gd.bm_SymEnd) {//set lagging non-symmetry pattern

				pos1[i] = pos3[i] = position[i];

				continue;

		    }

		    if (ptox(i) >= xmin && ptoy(i) >= ymin) {//set symmetry

				ptox1= ptox(i);

				ptoy1= ptoy(i);

				ptox1-=xmin;ptoy1-=ymin;

				positiontemp=xytop(ptox1,ptoy1);

				pos1[positiontemp] = position[i];

		    }	

	    }



	 // Every combination of X offset ii and Y offset jj is produced, j1*ij1 placements in all.
	 for (ii=0;ii<j1;ii++) {
		for (jj=0;jj<ij1; jj++) {
			// j steps before translation
			for (k=gd.bm_SymStart;k<=gd.bm_SymEnd;k++) 
			   pos3[k]='0';//blank
			for (i=0;i<=gd.bm_SymxDim-j1;i++) {
			for (j=0;j<=gd.bm_SymyDim-ij1;j++) {
				int ptox2= i+ii;
				int ptoy2= j+jj;
				positiontemp=xytop(ptox2,ptoy2);
				pos3[positiontemp]= pos1[xytop(i,j)];
			}
			}setText("\n");
	}
	}
	setText("\n");
	return 0;
	}

	

	public string getAppletInfo() {

	return"http://peldador.com: What are you doing?";

	}



	public string toString() {

	return"http://peldador.com: What are you doing?";

	}



	internal void appendText(string s) {

	h70.appendText(s);

	}



	/// <summary>
	/// Output goes through h70.
	/// </summary>
	internal void setText(string s) {

	h70.setText(s);

	}



}

}
