// abmBioLayerBioTemplate
// one library record: M features, dir, file name, ID and the image segment X, Y, W, H
// built on Analysis70.abmBioLayerBioTemplate
namespace Peldador.TransApplet70.ImageLibrary70
{
    /// <summary>
    /// One library record: M integer features plus text fields. ID, X, Y, W and H start as "0",
    /// while dir and filename start as null.
    /// </summary>
    public class abmBioLayerBioTemplate
    {
        public int[] t;
        private int M;
        public string dir;
        public string filename;
        public string ID = "0";
        public string imageX = "0";
        public string imageY = "0";
        public string imageW = "0";
        public string imageH = "0";
        /// <summary>
        /// M fixes the length of t for the life of the record. getData returns t itself, so callers
        /// that change it change the record.
        /// </summary>
        public abmBioLayerBioTemplate(int m) { M = m; t = new int[M]; }

        public string getDir() { return dir; }
        public void setDir(string s) { dir = s; }

        public string getFileName() { return filename; }
        public void setFileName(string s) { filename = s; }

        public string getID() { return ID; }
        public void setID(string s) { ID = s; }

        public string getImageX() { return imageX; }
        public void setImageX(string s) { imageX = s; }
        public string getImageY() { return imageY; }
        public void setImageY(string s) { imageY = s; }
        public string getImageW() { return imageW; }
        public void setImageW(string s) { imageW = s; }
        public string getImageH() { return imageH; }
        public void setImageH(string s) { imageH = s; }

        /// <summary>
        /// An index outside 0..M-1 returns -1 instead of throwing. SignatureList counts a record as
        /// in use only when get(0) &gt; 0, so a record with M = 0 always reads as not in use.
        /// </summary>
        public int get(int i)
        {
            if (i >= 0 && i < M)
                return t[i];
            return -1;
        }
        public int getM() { return M; }
        public int[] getData() { return t; }

        // copy functions
        public void set(int x, int i)
        {
            // An index outside 0..M-1 is ignored, with no error reported.
            if (i >= 0 && i < M)
                t[i] = x;
        }
        public bool set(int[] x)
        {
            // Copies x.Length values. If x is longer than M, the index fault is caught and false
            // is returned, with the first M values already written. A null x also returns false,
            // and nothing is changed.
            try
            {
                for (int i = 0; i < x.Length; i++)
                    t[i] = x[i];
            }
            catch { return false; }
            return true;
        }
        public bool set(abmBioLayerBioTemplate x)
        {
            try
            {
                // The text fields are copied first, and a null x fails here before anything
                // changes. The features go through x.get, so if x has a smaller M its missing
                // features become -1 rather than causing a failure.
                dir = x.getDir();
                filename = x.getFileName();
                ID = x.getID();
                imageX = x.getImageX();
                imageY = x.getImageY();
                imageW = x.getImageW();
                imageH = x.getImageH();
                for (int i = 0; i < M; i++)
                    t[i] = x.get(i);
            }
            catch { return false; }
            return true;
        }

        // one line of a library file:
        // f0 ... f(M-1) dir file ID X Y W H, tab separated, no tab at the end
        public string toString()
        {
            // Example: with M = 2, t = {5, 7}, dir "d", filename "f" and the other fields at
            // default, the result is 5, 7, d, f, 0, 0, 0, 0, 0 joined by tabs. A null dir or
            // filename gives an empty field.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < M; i++)
                sb.Append(t[i] + "\t");
            sb.Append(dir + "\t");
            sb.Append(filename + "\t");
            sb.Append(ID + "\t");
            sb.Append(imageX + "\t");
            sb.Append(imageY + "\t");
            sb.Append(imageW + "\t");
            sb.Append(imageH);
            return sb.ToString();
        }
    }
}
