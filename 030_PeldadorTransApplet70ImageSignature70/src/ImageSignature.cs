namespace Peldador.TransApplet70.ImageSignature70
{
	///<summary>
	///The signature of one image: a status, the integer signature and
	///where the image comes from (path, name, ID, and the segment X, Y, W, H).
	///Status: > 0 ok; <= 0 error code (-2 no image, -3 processing failed, -4 reduction failed).
	///</summary>
	public class ImageSignature
	{
		int status=0;
		int[] signature;
		string imagePath="NA";
		string imageName="NA";
		string ID="NA";
		string imageX="0";
		string imageY="0";
		string imageW="0";
		string imageH="0";

		public ImageSignature()
		{
		}

		public void setStatus(int x) { status=x; }
		public int getStatus() { return status; }

		public void setSignature(int[] x) { signature=x; }
		public int[] getSignatureAttributes() { return signature; }

		public void setImagePath(string s) { imagePath=s; }
		public string getImagePath() { return imagePath; }
		public void setImageName(string s) { imageName=s; }
		public string getImageName() { return imageName; }
		public void setID(string s) { ID=s; }
		public string getID() { return ID; }

		public string getImageX() { return imageX; }
		public string getImageY() { return imageY; }
		public string getImageW() { return imageW; }
		public string getImageH() { return imageH; }

		/// <summary>
		/// The signature as one library line:
		/// f0 ... f(M-1) dir file ID X Y W H, tab separated.
		/// </summary>
		public string toString()
		{
			string s="";
			if(signature!=null)
				for(int i=0;i<signature.Length;i++)
					s=s+signature[i]+"\t";
			s=s+imagePath+"\t"+imageName+"\t"+ID+"\t";
			s=s+imageX+"\t"+imageY+"\t"+imageW+"\t"+imageH;
			return s;
		}
	}
}
