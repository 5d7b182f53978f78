/*
 * Small dialog that edits the SQL query kept by GUIRelated. The constructor fills the text box,
 * and OK writes the text back with setSQL and closes the form. Closing the window any other way
 * leaves the stored query unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImageFinder70
{
    /// <summary>
    /// Takes the SQL query of the Database (mode 0: path, ID) or D Segment (mode 1: path, ID, x, y, w, h) source.
    /// </summary>
    internal class Parameter_DbmsInput : Form
    {
        GUIRelated gui;
        internal TextBox textBox1 = new TextBox();
        internal Button button1 = new Button();

        internal Parameter_DbmsInput(GUIRelated gui1, int mode)
        {
            gui = gui1;
            Text = mode == 0 ? "SQL: path, ID" : "SQL: path, ID, x, y, w, h";
            Size = new Size(460, 130);
            textBox1.Location = new Point(10, 15);
            textBox1.Size = new Size(420, 20);
            // A stored query of "NA" counts as none, so the box falls back to a default. Mode 0
            // gives the two-column query and any other mode gives the six-column segment query.
            textBox1.Text = gui.getSQL() != "NA" ? gui.getSQL()
                : (mode == 0 ? "SELECT path, ID FROM images" : "SELECT path, ID, x, y, w, h FROM segments");
            button1.Location = new Point(350, 50);
            button1.Size = new Size(80, 24);
            button1.Text = "OK";
            button1.Click += new EventHandler(button1_Click);
            Controls.Add(textBox1);
            Controls.Add(button1);
            // With AcceptButton set, pressing Enter runs button1_Click, so the query is saved
            // exactly as it is when OK is clicked.
            AcceptButton = button1;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            gui.setSQL(textBox1.Text);
            Close();
        }
    }
}
