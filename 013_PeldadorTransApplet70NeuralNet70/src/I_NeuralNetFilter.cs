/*
 * Declares the contract for a neural-network filter. Training and retraining take a bitmap or a
 * file path, either whole or limited to the rectangle x, y, w, h, and report success as a bool.
 * One-to-one and one-to-many searches return Results_1N, while the list-based N-to-N and N-to-M
 * matches take a c1File name and return a bool.
 */
using System;

using Peldador.TransApplet70.Results_1N;
using System.Drawing;

namespace Peldador.TransApplet70.NeuralNet70
{
    public interface I_NeuralNetFilter
    {
        #region region 
        bool train(Bitmap img);
        bool train(String sPath);

        bool train(Bitmap img, int x, int y, int w, int h);
        bool train(String sPath, int x, int y, int w, int h);


        bool retrain(Bitmap img);
        bool retrain(String sPath);

        bool retrain(Bitmap img, int x, int y, int w, int h);
        bool retrain(String sPath, int x, int y, int w, int h);

        #endregion

        #region  searching function

        Peldador.TransApplet70.Results_1N.Results_1N findMatch11(Bitmap img1);

        Peldador.TransApplet70.Results_1N.Results_1N findMatch11(String path1);

        Peldador.TransApplet70.Results_1N.Results_1N findMatch1N(String[] fileList);

        bool findMatchNN(String[] fileList, String c1File);

#endregion
#region N+M match
        bool findMatchNM(String[] keyList, String[] libraryList, String c1File);

#endregion
    }
}
