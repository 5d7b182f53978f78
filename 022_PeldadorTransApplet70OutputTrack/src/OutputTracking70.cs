/*
 * Keeps per-frame tracking results as parallel columns of strings (path, name, weight, normalized
 * sizes, box edges, centre, area, length, width, height), each held in its own
 * OutputTrackingLayerLow. OutputTracking70 is the public facade: every
 * add/getFirst/getNext/getPrevious call forwards to OutputTrackingLayer, which forwards to the
 * matching column object. Columns are filled independently, so nothing keeps them the same length;
 * the record count and the status flag come from the center_x column alone. Both facade
 * constructors also set up a MessageWindow over a RichTextBox for text output.
 */
namespace Peldador.TransApplet70.OutputTracking70 {

using System;
using Peldador.TransApplet70.Helper70;
using System.Windows.Forms;

/// <summary>
/// Owns the fifteen column objects and maps each named accessor onto the shared
/// OutputTrackingLayerLow methods (addImageName, getFirstImageName, getNextImageName,
/// getPreviousImageName).
/// </summary>
class OutputTrackingLayer
{
    /// <summary>
    /// Every column is a separate OutputTrackingLayerLow instance, so adding to or stepping through
    /// one column is a call on that column's object only.
    /// </summary>
    private OutputTrackingLayerLow path, name, weight;
    private OutputTrackingLayerLow wNormalized, hNormalized;
    /// <summary>
    /// w/h and Width/Height are four distinct columns: the facade's eight-value add fills w and h
    /// but never Width or Height.
    /// </summary>
    private OutputTrackingLayerLow left, top, w, h, center_x, center_y, area, length,Width, Height;

    /// <summary>
    /// Each column receives the owning OutputTracking70, so every column is tied to the same facade
    /// and its message window.
    /// </summary>
    internal OutputTrackingLayer(OutputTracking70 a1)
    {
        path = new OutputTrackingLayerLow(a1);
        name = new OutputTrackingLayerLow(a1);
        weight = new OutputTrackingLayerLow(a1);
        wNormalized = new OutputTrackingLayerLow(a1);
        hNormalized = new OutputTrackingLayerLow(a1);
        left = new OutputTrackingLayerLow(a1);
        top = new OutputTrackingLayerLow(a1);
        w = new OutputTrackingLayerLow(a1);
        h = new OutputTrackingLayerLow(a1);

        center_x = new OutputTrackingLayerLow(a1);
        center_y = new OutputTrackingLayerLow(a1);
        area = new OutputTrackingLayerLow(a1);
        length = new OutputTrackingLayerLow(a1);
        Width = new OutputTrackingLayerLow(a1);
        Height = new OutputTrackingLayerLow(a1);
    }

    /// <summary>
    /// Each group of four below has the same shape: add appends one string, and the three getters
    /// read from that one column through its own first/next/previous methods.
    /// </summary>
    public void addWNormalized(String si) { wNormalized.addImageName(si); }
    public String getFirstWNormalized() { return wNormalized.getFirstImageName(); }
    public String getNextWNormalized() { return wNormalized.getNextImageName(); }
    public String getPreviousWNormalized() { return wNormalized.getPreviousImageName(); }

    public void addHNormalized(String si) { hNormalized.addImageName(si); }
    public String getFirstHNormalized() { return hNormalized.getFirstImageName(); }
    public String getNextHNormalized() { return hNormalized.getNextImageName(); }
    public String getPreviousHNormalized() { return hNormalized.getPreviousImageName(); }

    public void addPath(String si) { path.addImageName(si); }
    public String getFirstPath() { return path.getFirstImageName(); }
	public String getNextPath() { return path.getNextImageName(); }
	public String getPreviousPath() { return path.getPreviousImageName(); }
	
	public void addName(String si) { name.addImageName(si); }
    public String getFirstName() { return name.getFirstImageName(); }
	public String getNextName() { return name.getNextImageName(); }
	public String getPreviousName() { return name.getPreviousImageName(); }
	
	public void addWeight(String si) { weight.addImageName(si); }
    public String getFirstWeight() { return weight.getFirstImageName(); }
	public String getNextWeight() { return weight.getNextImageName(); }
	public String getPreviousWeight() { return weight.getPreviousImageName(); }
	
	/// <summary>
	/// The lowercase names (addleft, addtop, addw, addh and so on) are what the facade calls;
	/// renaming any of them means changing the matching facade method as well.
	/// </summary>
	public void addleft(String si) { left.addImageName(si); }
    public String getFirstLeft() { return left.getFirstImageName(); }
	public String getNextLeft() { return left.getNextImageName(); }
	public String getPreviousLeft() { return left.getPreviousImageName(); }
	
	public void addtop(String si) { top.addImageName(si); }
    public String getFirsttop() { return top.getFirstImageName(); }
	public String getNexttop() { return top.getNextImageName(); }
	public String getPrevioustop() { return top.getPreviousImageName(); }
	
	public void addw(String si) { w.addImageName(si); }
    public String getFirstw() { return w.getFirstImageName(); }
	public String getNextw() { return w.getNextImageName(); }
	public String getPreviousw() { return w.getPreviousImageName(); }
	
	public void addh(String si) { h.addImageName(si); }
    public String getFirsth() { return h.getFirstImageName(); }
	public String getNexth() { return h.getNextImageName(); }
	public String getPrevioush() { return h.getPreviousImageName(); }
	
	public void addcenter_x(String si) { center_x.addImageName(si); }
    public String getFirstcenter_x() { return center_x.getFirstImageName(); }
	public String getNextcenter_x() { return center_x.getNextImageName(); }
	public String getPreviouscenter_x() { return center_x.getPreviousImageName(); }
	
	public void addcenter_y(String si) { center_y.addImageName(si); }
    public String getFirstcenter_y() { return center_y.getFirstImageName(); }
	public String getNextcenter_y() { return center_y.getNextImageName(); }
	public String getPreviouscenter_y() { return center_y.getPreviousImageName(); }
	
	public void addarea(String si) { area.addImageName(si); }
    public String getFirstarea() { return area.getFirstImageName(); }
	public String getNextarea() { return area.getNextImageName(); }
	public String getPreviousarea() { return area.getPreviousImageName(); }

	public void addlength(String si) { length.addImageName(si); }
    public String getFirstlength() { return length.getFirstImageName(); }
	public String getNextlength() { return length.getNextImageName(); }
	public String getPreviouslength() { return length.getPreviousImageName(); }

	public void addWidth(String si) { Width.addImageName(si); }
    public String getFirstWidth() { return Width.getFirstImageName(); }
	public String getNextWidth() { return Width.getNextImageName(); }
	public String getPreviousWidth() { return Width.getPreviousImageName(); }
	
	public void addHeight(String si) { Height.addImageName(si); }
    public String getFirstHeight() { return Height.getFirstImageName(); }
	public String getNextHeight() { return Height.getNextImageName(); }
	public String getPreviousHeight() { return Height.getPreviousImageName(); }

    /// <summary>
    /// The count is taken only from center_x; a record built from path, name or weight alone,
    /// without a center_x entry, is not counted here.
    /// </summary>
    public int getN() { return center_x.getN(); }
    /// <summary>
    /// Clears all fifteen columns so they start empty together; it returns true unconditionally and
    /// reports no failure.
    /// </summary>
    public bool clear()
    {
        path.clear(); name.clear(); weight.clear();
        wNormalized.clear(); hNormalized.clear();
        left.clear(); top.clear(); w.clear(); h.clear(); 
        center_x.clear(); center_y.clear(); area.clear(); length.clear(); Width.clear(); Height.clear();
        return true;
    }
}

/// <summary>
/// Holds one WinForms ListBox, created together with the object.
/// </summary>
class OutputTrackingLayerData
{
    internal ListBox sImageName = new ListBox();
};

/// <summary>
/// Public entry point: owns the column layer and the message window, and exposes one
/// add/getFirst/getNext/getPrevious group per column plus count, status and clear.
/// </summary>
public class OutputTracking70
{
    OutputTrackingLayer abmol;
    MessageWindow msg;
    /// <summary>
    /// Sends messages to the caller's RichTextBox, so appendText and setText show up in a control
    /// the caller has placed on a form.
    /// </summary>
    public OutputTracking70(RichTextBox richTextBox1a)
    {
        abmol = new OutputTrackingLayer(this);
        msg = new MessageWindow(richTextBox1a);
    }

    /// <summary>
    /// Builds its own RichTextBox, which this code never puts on a form, so text passed to
    /// appendText or setText goes into that private control.
    /// </summary>
    public OutputTracking70()
    {
        abmol = new OutputTrackingLayer(this);
        msg = new MessageWindow(new RichTextBox());
    }

    /// <summary>
    /// Adds one detection row across eight columns in this order: left, top, w, h, center_x,
    /// center_y, area, length. For example, add("10","20","5","8","12.5","24","40","26") puts "10"
    /// in left and "12.5" in center_x, which raises getN by the center_x count. Path, name, weight,
    /// the normalized sizes, Width and Height are left untouched and need their own add calls.
    /// </summary>
    public void add(String s1,String s2, String s3, String s4, 
        String s5, String s6, String s7, String s8)
    {
        addLeft(s1);
        addTop(s2);
        addW(s3);
        addH(s4);
        addCenter_x(s5);
        addCenter_y(s6);
        addArea(s7);
        addLength(s8);
    }

    /// <summary>
    /// The forwarding groups below match the layer's groups one for one; only the casing of the
    /// names changes, as in addLeft calling addleft.
    /// </summary>
    public void addWNormalized(String si) { abmol.addWNormalized(si); }
    public String getFirstWNormalized() { return abmol.getFirstWNormalized(); }
    public String getNextWNormalized() { return abmol.getNextWNormalized(); }
    public String getPreviousWNormalized() { return abmol.getPreviousWNormalized(); }

    public void addHNormalized(String si) { abmol.addHNormalized(si); }
    public String getFirstHNormalized() { return abmol.getFirstHNormalized(); }
    public String getNextHNormalized() { return abmol.getNextHNormalized(); }
    public String getPreviousHNormalized() { return abmol.getPreviousHNormalized(); }

    public void addName(String si) { abmol.addName(si); }
    public String getFirstName() { return abmol.getFirstName(); }
    public String getNextName() { return abmol.getNextName(); }
    public String getPreviousName() { return abmol.getPreviousName(); }

    public void addPath(String si) { abmol.addPath(si); }
    public String getFirstPath() { return abmol.getFirstPath(); }
    public String getNextPath() { return abmol.getNextPath(); }
    public String getPreviousPath() { return abmol.getPreviousPath(); }

    public void addWeight(String si) { abmol.addWeight(si); }
    public String getFirstWeight() { return abmol.getFirstWeight(); }
    public String getNextWeight() { return abmol.getNextWeight(); }
    public String getPreviousWeight() { return abmol.getPreviousWeight(); }

    public void addLeft(String si) { abmol.addleft(si); }
    public String getFirstLeft() { return abmol.getFirstLeft(); }
    public String getNextLeft() { return abmol.getNextLeft(); }
    public String getPreviousLeft() { return abmol.getPreviousLeft(); }

    public void addTop(String si) { abmol.addtop(si); }
    public String getFirstTop() { return abmol.getFirsttop(); }
    public String getNextTop() { return abmol.getNexttop(); }
    public String getPreviousTop() { return abmol.getPrevioustop(); }

    public void addW(String si) { abmol.addw(si); }
    public String getFirstW() { return abmol.getFirstw(); }
    public String getNextW() { return abmol.getNextw(); }
    public String getPreviousW() { return abmol.getPreviousw(); }

    public void addH(String si) { abmol.addh(si); }
    public String getFirstH() { return abmol.getFirsth(); }
    public String getNextH() { return abmol.getNexth(); }
    public String getPreviousH() { return abmol.getPrevioush(); }

    public void addCenter_x(String si) { abmol.addcenter_x(si); }
    public String getFirstCenter_x() { return abmol.getFirstcenter_x(); }
    public String getNextCenter_x() { return abmol.getNextcenter_x(); }
    public String getPreviousCenter_x() { return abmol.getPreviouscenter_x(); }

    public void addCenter_y(String si) { abmol.addcenter_y(si); }
    public String getFirstCenter_y() { return abmol.getFirstcenter_y(); }
    public String getNextCenter_y() { return abmol.getNextcenter_y(); }
    public String getPreviousCenter_y() { return abmol.getPreviouscenter_y(); }
 
    public void addArea(String si) { abmol.addarea(si); }
    public String getFirstArea() { return abmol.getFirstarea(); }
    public String getNextArea() { return abmol.getNextarea(); }
    public String getPreviousArea() { return abmol.getPreviousarea(); }

    public void addLength(String si) { abmol.addlength(si); }
    public String getFirstLength() { return abmol.getFirstlength(); }
    /// <summary>
    /// For this column the facade keeps the lowercase names getNextlength and getPreviouslength,
    /// unlike the other columns.
    /// </summary>
    public String getNextlength() { return abmol.getNextlength(); }
    public String getPreviouslength() { return abmol.getPreviouslength(); }

    public void addWidth(String si) { abmol.addWidth(si); }
    public String getFirstWidth() { return abmol.getFirstWidth(); }
    public String getNextWidth() { return abmol.getNextWidth(); }
    public String getPreviousWidth() { return abmol.getPreviousWidth(); }

    public void addHeight(String si) { abmol.addHeight(si); }
    public String getFirstHeight() { return abmol.getFirstHeight(); }
    public String getNextHeight() { return abmol.getNextHeight(); }
    public String getPreviousHeight() { return abmol.getPreviousHeight(); }

    /// <summary>
    /// Same value as the layer's getN, which is the center_x column's count.
    /// </summary>
    public int getN() { return abmol.getN(); }
    /// <summary>
    /// True once the center_x column has at least one entry; data in other columns alone leaves it
    /// false.
    /// </summary>
    public bool getStatus() { return (abmol.getN() > 0); }
    /// <summary>
    /// Empties every column through the layer and passes on its result, which is always true.
    /// </summary>
    public bool clear()
    {
        return abmol.clear();
    }

    /// <summary>
    /// Both are internal, so only code in this assembly can write to the message window; appendText
    /// adds to the existing text and setText replaces it.
    /// </summary>
    internal void appendText(String s) { msg.appendText(s); }
    internal void setText(string s) { msg.setText(s); }

}

}
