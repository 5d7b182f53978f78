using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace ImageFinder70
{
    /// <summary>
    /// The ImageFinder70 window. SmallLarge lays its controls out;
    /// GUIRelated and MainMenuToAPI drive them.
    /// </summary>
    public class Form1 : Form
    {
        internal Button button1, button2, button3, button4, button5, button6, button7, button8, button9, button10,
            button11, button12, button13, button14, button15, button16, button17, button18, button19, button20,
            button21, button22, button23, button24, button25;
        internal TextBox textBox1, textBox2, textBox3, textBox4, textBox5, textBox6;
        internal Label label1, label2, label3, label4, label5;
        internal PictureBox pictureBox1, pictureBox2, pictureBox3, pictureBox4, pictureBox5;
        internal RichTextBox richTextBox1, richTextBox2;
        internal OpenFileDialog openFileDialog1;
        internal Timer timer1;
        internal TabControl tabControl1;
        internal TabPage tabPage1, tabPage2, tabPage3;
        internal Panel panel1;
        internal MainMenu mainMenu1;

        /// The data folder: a1, b1, c1, match and the batch files.
        internal string softwareDir = Application.StartupPath + Path.DirectorySeparatorChar + "data" + Path.DirectorySeparatorChar;

        internal SmallLarge sl;

        public Form1()
        {
            InitializeComponent();
            timer1.Interval = 1000;
            sl = new SmallLarge(this);
            sl.small();
        }

        private Button newButton(string text, Control parent)
        {
            Button b = new Button();
            b.Text = text;
            b.Font = new Font(b.Font.FontFamily, 7F); // fits the 20-pixel buttons SmallLarge lays out
            parent.Controls.Add(b);
            return b;
        }

        private void InitializeComponent()
        {
            Text = "ImageFinder70";
            tabControl1 = new TabControl();
            tabPage1 = new TabPage("Search");
            tabPage2 = new TabPage("Filters");
            tabPage3 = new TabPage("Text");
            tabControl1.TabPages.AddRange(new TabPage[] { tabPage1, tabPage2, tabPage3 });
            Controls.Add(tabControl1);

            button1 = newButton("Key", this);
            button2 = newButton("Source", this);
            button3 = newButton("Dir", this);
            button4 = newButton("Clear", this);
            button5 = newButton("Play", this);
            button6 = newButton("Live Start", this);
            textBox1 = new TextBox();
            textBox2 = new TextBox();
            label1 = new Label();
            Controls.AddRange(new Control[] { textBox1, textBox2, label1 });

            pictureBox1 = new PictureBox();
            pictureBox2 = new PictureBox();
            richTextBox1 = new RichTextBox();
            panel1 = new Panel();
            textBox3 = new TextBox(); textBox3.Text = "0";
            textBox4 = new TextBox(); textBox4.Text = "0";
            textBox5 = new TextBox(); textBox5.Text = "0";
            textBox6 = new TextBox(); textBox6.Text = "0";
            label2 = new Label(); label2.Text = "Source";
            label3 = new Label(); label3.Text = "Results";
            label4 = new Label(); label4.Text = "Tracking";
            label5 = new Label(); label5.Text = "Seg";
            pictureBox1.SizeMode = pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.BorderStyle = pictureBox2.BorderStyle = BorderStyle.FixedSingle;
            panel1.BorderStyle = BorderStyle.FixedSingle;
            tabPage1.Controls.AddRange(new Control[] { pictureBox1, pictureBox2, richTextBox1, panel1,
                textBox3, textBox4, textBox5, textBox6, label2, label3, label4, label5 });
            button7 = newButton("1:1", tabPage1);
            button8 = newButton("1:N", tabPage1);
            button9 = newButton("N:N", tabPage1);
            button10 = newButton("Count", tabPage1);
            button11 = newButton("Track", tabPage1);
            button12 = newButton("|<", tabPage1);
            button13 = newButton("<", tabPage1);
            button14 = newButton(">", tabPage1);
            button15 = newButton("|<", tabPage1);
            button16 = newButton("<", tabPage1);
            button17 = newButton(">", tabPage1);
            button18 = newButton("|<", tabPage1);
            button19 = newButton("<", tabPage1);
            button20 = newButton(">", tabPage1);

            pictureBox3 = new PictureBox();
            pictureBox4 = new PictureBox();
            pictureBox5 = new PictureBox();
            pictureBox3.SizeMode = pictureBox4.SizeMode = pictureBox5.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox3.BorderStyle = pictureBox4.BorderStyle = pictureBox5.BorderStyle = BorderStyle.FixedSingle;
            tabPage2.Controls.AddRange(new Control[] { pictureBox3, pictureBox4, pictureBox5 });
            button21 = newButton("Filtered", tabPage2);
            button22 = newButton("Original", tabPage2);
            button23 = newButton("Preprocess BW", tabPage2);
            button24 = newButton("Preprocess Color", tabPage2);
            button24.Location = new Point(150, 330);
            button24.Size = new Size(112, 23);
            button25 = newButton("Process", tabPage2);
            button21.BringToFront();

            richTextBox2 = new RichTextBox();
            tabPage3.Controls.Add(richTextBox2);

            openFileDialog1 = new OpenFileDialog();
            timer1 = new Timer();

            mainMenu1 = new MainMenu();
            MenuItem view = mainMenu1.MenuItems.Add("View");
            view.MenuItems.Add("Small", delegate { sl.small(); });
            view.MenuItems.Add("Large", delegate { sl.large(); });
            Menu = mainMenu1;
        }
    }
}
