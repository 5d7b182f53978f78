using Peldador.TransApplet70.Helper70;

namespace Peldador.PolyApplet70
{
    /// <summary>
    /// Poly Applet works like a neural network
    /// it implements interface I_PolyAppletTrain70
    /// </summary>
    public class polyAppletTrain70:I_PolyAppletTrain70
    {
        // global variables
        internal GlobalData gd;
        internal polyAppletTrainLayer abmTrainLayer;
        // helper70 and the corresponding Text Box
        internal Helper70 h70;
        /// <summary>
        /// constructor with helper class
        /// </summary>
        /// <param name="h70a"></param>
        public polyAppletTrain70(Helper70 h70a, GlobalData gd1){
            h70 = h70a;
            gd = gd1;
            abmTrainLayer = new polyAppletTrainLayer(this);
         }
        /// <summary>
        /// train with int[] array 
        /// Use case: image training
        /// </summary>
        /// <param name="trainArray"></param>
        /// <returns></returns>
        public bool train(int[] trainArray)
        {
           return abmTrainLayer.train(trainArray);
        }
        /// <summary>
        /// re-train with int[] array 
        /// Use case: image training
        /// </summary>
        /// <param name="reTrainArray"></param>
        /// <returns></returns>
        public bool retrain(int[] reTrainArray)
        {
            return abmTrainLayer.retrain(reTrainArray);
        }
        /// <summary>
        /// train with char[] array 
        /// Use case: character training
        /// </summary>
        /// <param name="trainArray"></param>
        /// <returns></returns>
        public bool train(char[] trainArray)
        {
            return abmTrainLayer.train(trainArray);
        }

        /// <summary>
        /// re-train with char[] array 
        /// Use case: character training
        /// </summary>
        /// <param name="reTrainArray"></param>
        /// <returns></returns>
        public bool retrain(char[] reTrainArray)
        {
            return abmTrainLayer.retrain(reTrainArray);
        }
        /// <summary>
        /// check Poly Applet is trained or not
        /// </summary>
        /// <returns></returns>
        public bool isTrained()
        {
            return abmTrainLayer.trainStatus;
        }
        /// <summary>
        /// call helper70's appendText method
        /// </summary>
        /// <param name="s"></param>
        internal void appendText(string s)
        {
            h70.appendText(s);
        }
        /// <summary>
        /// a Text Box in the user interfaces and 
        /// it calls helper70's setText method that sets a a Text Box
        /// </summary>
        /// <param name="s"></param>
        internal void setText(string s)
        {
            h70.setText(s);
        }
    }
}
