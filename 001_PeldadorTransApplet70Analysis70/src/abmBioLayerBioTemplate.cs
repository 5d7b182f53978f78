// abmBioLayerBioTemplate
namespace Peldador.TransApplet70.Analysis70
{
    class abmBioLayerBioTemplate
    {
        public int[] t;
        private int M;
        public string dir;
        public string filename;
        public string ID = "0";
        public abmBioLayerBioTemplate(int m) { M = m; t = new int[M]; }

        public string getDir() { return dir; }
        public void setDir(string s) { dir = s; }

        public string getFileName() { return filename; }
        public void setFileName(string s) { filename = s; }

        public string getID() { return ID; }
        public void setID(string s) { ID = s; }   
        /// <summary>
        /// Out-of-range reads return -1, which cannot be told apart from a stored -1.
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
            if (i >= 0 && i < M)
                t[i] = x;
        }
        /// <summary>
        /// Sets M to x.Length + 2, grows t only when it is too short, and copies x into the first M
        /// - 2 slots. Example: x of length 3 gives M=5, so a t of length 4 grows to 5 and t[3] and
        /// t[4] keep their old or zero values. A null x throws and returns false.
        /// </summary>
        public bool set(int[] x)
        {
            try
            {
                M = x.Length + 2;
                if (t.Length < M)
                    System.Array.Resize(ref t, M);
                for (int i = 0; i < M - 2; i++)
                    t[i] = x[i];
            }
            catch { return false; }
            return true;
        }
        /// <summary>
        /// Copies M entries using this object's M, so if x is smaller, the slots beyond its size
        /// receive -1 from x.get.
        /// </summary>
        public void set(abmBioLayerBioTemplate x)
        {
            dir = x.getDir();
            filename = x.getFileName();
            ID = x.getID();
            for (int i = 0; i < M; i++)
                t[i] = x.get(i);
        }
    }
}
