namespace Peldador.PolyApplet70
{
    /// <summary>
    /// an interface that the polyAppletTrain70 class implements
    /// </summary>
    public interface I_PolyAppletTrain70
    {
        /// <summary>
        /// train with int array
        /// </summary>
        /// <param name="trainArray"></param>
        /// <returns></returns>
        bool train(int[] trainArray);
        /// <summary>
        /// retrain with an a int array
        /// </summary>
        /// <param name="reTrainArray"></param>
        /// <returns></returns>
        bool retrain(int[] reTrainArray);

        /// <summary>
        /// train with an a char array
        /// </summary>
        /// <param name="trainArray"></param>
        /// <returns></returns>
        bool train(char[] trainArray);
        /// <summary>
        /// retrain with an a char array
        /// </summary>
        /// <param name="reTrainArray"></param>
        /// <returns></returns>
        bool retrain(char[] reTrainArray);
    }
}
