/*
 * Holds a fixed-length array of strings with bounds-checked access: reads out of range return
 * "-1", and writes out of range are ignored.
 */
namespace Peldador.TransApplet70.Analysis70
{
    class abmBioLayerBioMatchRecord
    {
        public string[] t;
        private int M;
        public abmBioLayerBioMatchRecord(int m) { M = m; t = new string[M]; }

        public string get(int i)
        {
            if (i >= 0 && i < M)
                return t[i];
            return "-1";
        }

        internal int getM() { return M; }
        internal string[] getData() { return t; }

        // copy functions
        internal void set(string x, int i)
        {
            if (i >= 0 && i < M)
                t[i] = x;
        }
        /// <summary>
        /// Copies M entries through x.get, so if x is shorter, the extra slots become "-1".
        /// </summary>
        internal void set(abmBioLayerBioMatchRecord x)
        {
            for (int i = 0; i < M; i++)
                t[i] = x.get(i);
        }
    }
}
