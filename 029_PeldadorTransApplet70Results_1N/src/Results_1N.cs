using System;
using System.Collections;
using System.Windows.Forms;

namespace Peldador.TransApplet70.Results_1N
{
	///<summary>
	///The output of a 1:1 or 1:N match: one entry per matched image,
	///kept as parallel lists of strings (path, name, ID, score, X, Y, W, H, R).
	///<code>
	///	clear()
	///	addImagePath/addImageName/addImageID/addScore/addX/addY/addW/addH/addR
	///	Results_1N sort()
	///	getStatus(), getNumberOfMatches(), getN()
	///	getImagePath(i), getImageName(i), getImageID(i), getScore(i), getX(i) ...
	///	getImagePath(), getImageName(), ... the whole lists for the result browser
	///</code>
	///</summary>
	public class Results_1N
	{
		RichTextBox richTextBox1;

		ArrayList imagePath=new ArrayList();
		ArrayList imageName=new ArrayList();
		ArrayList imageID=new ArrayList();
		ArrayList score=new ArrayList();
		ArrayList imageX=new ArrayList();
		ArrayList imageY=new ArrayList();
		ArrayList imageW=new ArrayList();
		ArrayList imageH=new ArrayList();
		ArrayList imageR=new ArrayList();

		public Results_1N()
		{
		}
		public Results_1N(RichTextBox richTextBox1a)
		{
			richTextBox1=richTextBox1a;
		}

		public void clear()
		{
			imagePath.Clear();
			imageName.Clear();
			imageID.Clear();
			score.Clear();
			imageX.Clear();
			imageY.Clear();
			imageW.Clear();
			imageH.Clear();
			imageR.Clear();
		}

		public void addImagePath(string s) { imagePath.Add(s); }
		public void addImageName(string s) { imageName.Add(s); }
		public void addImageID(string s) { imageID.Add(s); }
		public void addScore(string s) { score.Add(s); }
		public void addX(string s) { imageX.Add(s); }
		public void addY(string s) { imageY.Add(s); }
		public void addW(string s) { imageW.Add(s); }
		public void addH(string s) { imageH.Add(s); }
		public void addR(string s) { imageR.Add(s); }

		/// <summary>
		/// true if there is at least one match.
		/// </summary>
		public bool getStatus()
		{
			return getNumberOfMatches()>0;
		}
		public int getNumberOfMatches()
		{
			return score.Count;
		}
		public int getN()
		{
			return getNumberOfMatches();
		}

		public string getImagePath(int i) { return get(imagePath,i); }
		public string getImageName(int i) { return get(imageName,i); }
		public string getImageID(int i) { return get(imageID,i); }
		public string getScore(int i) { return get(score,i); }
		public string getX(int i) { return get(imageX,i); }
		public string getY(int i) { return get(imageY,i); }
		public string getW(int i) { return get(imageW,i); }
		public string getH(int i) { return get(imageH,i); }
		public string getR(int i) { return get(imageR,i); }

		//whole lists, null when there is no match (GUIRelated outputImage* arrays)
		public string[] getImagePath() { return toArray(imagePath); }
		public string[] getImageName() { return toArray(imageName); }
		public string[] getImageID() { return toArray(imageID); }
		public string[] getScore() { return toArray(score); }
		public string[] getX() { return toArray(imageX); }
		public string[] getY() { return toArray(imageY); }
		public string[] getW() { return toArray(imageW); }
		public string[] getH() { return toArray(imageH); }

		/// <summary>
		/// A new Results_1N with the same entries, ordered by score, high to low.
		/// </summary>
		public Results_1N sort()
		{
			int n=getNumberOfMatches();
			int[] index=new int[n];
			long[] s=new long[n];
			for(int i=0;i<n;i++)
			{
				index[i]=i;
				s[i]=Int64.Parse(getScore(i));
			}
			//insertion sort, equal scores keep their order
			for(int i=1;i<n;i++)
			{
				int k=index[i];
				int j=i-1;
				while(j>=0 && s[index[j]]<s[k])
				{
					index[j+1]=index[j];
					j--;
				}
				index[j+1]=k;
			}
			Results_1N r=new Results_1N(richTextBox1);
			for(int i=0;i<n;i++)
			{
				int k=index[i];
				r.addImagePath(getImagePath(k));
				r.addImageName(getImageName(k));
				r.addImageID(getImageID(k));
				r.addScore(getScore(k));
				r.addX(getX(k));
				r.addY(getY(k));
				r.addW(getW(k));
				r.addH(getH(k));
				r.addR(getR(k));
			}
			return r;
		}

		string get(ArrayList a,int i)
		{
			if(i<0 || i>=a.Count) return null;
			return (string)a[i];
		}
		string[] toArray(ArrayList a)
		{
			if(a.Count==0) return null;
			return (string[])a.ToArray(typeof(string));
		}
	}
}
