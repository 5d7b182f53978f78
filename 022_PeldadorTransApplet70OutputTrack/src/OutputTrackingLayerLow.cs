/*
 * The image names live in the inherited sImageName items, and getN reads their count directly. A
 * single cursor is shared by all three getters, so the name a caller receives depends on every
 * earlier call. An empty column returns "No Data!" and leaves the cursor where it is.
 */
namespace Peldador.TransApplet70.OutputTracking70 {

using System;

/// <summary>
/// One column of the tracking table: a list of strings with a cursor.
/// getFirst resets the cursor to 0; getNext and getPrevious wrap around.
/// </summary>
class OutputTrackingLayerLow : OutputTrackingLayerData
{
    private OutputTracking70 a;
    /// <summary>
    /// Adding names never moves the cursor. clear puts it back to 0 so that a refilled column
    /// starts at its first item.
    /// </summary>
    private int pointer;

    internal OutputTrackingLayerLow(OutputTracking70 a1)
    {
        a = a1;
    }

    public void addImageName(String si)
    {
        sImageName.Items.Add(si);
    }

    public int getN()
    {
        return sImageName.Items.Count;
    }

    public String getFirstImageName()
    {
        if (getN() == 0)
        {
            return "No Data!";
        }
        pointer = 0;
        return sImageName.Items[pointer].ToString();
    }

    public String getNextImageName()
    {
        if (getN() == 0)
        {
            return "No Data!";
        }
        // Example with 3 names: from cursor 2 the next call returns item 0, so repeated calls give
        // 1, 2, 0, 1.
        if (pointer < getN() - 1)
        {
            pointer++;
        }
        else
        {
            pointer = 0;
        }
        return sImageName.Items[pointer].ToString();
    }

    public String getPreviousImageName()
    {
        if (getN() == 0)
        {
            return "No Data!";
        }
        // Example with 3 names: from cursor 0 the next call returns item 2, so repeated calls give
        // 2, 1, 0, 2.
        if (pointer > 0)
        {
            pointer--;
        }
        else
        {
            pointer = getN() - 1;
        }
        return sImageName.Items[pointer].ToString();
    }

    public void clear()
    {
        sImageName.Items.Clear();
        pointer = 0;
    }
}
}
