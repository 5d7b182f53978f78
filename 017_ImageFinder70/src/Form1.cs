/*
 * Builds the ImageFinder70 window entirely in code: three tabs, twenty-five buttons, six text
 * boxes, five picture boxes, two rich text boxes and a menu bar. The constructor creates the
 * controls, then MainMenuToAPI, GUIRelated and SmallLarge (each given this form), applies the
 * small layout, and only then wires clicks, the Enter key and the timer tick and adds the job
 * menus. Each job menu item runs one MainMenuToAPI method and discards its bool result. The View
 * menu, built during InitializeComponent, reaches sl through closures, so it works once the
 * constructor has assigned sl.
 */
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
        /// <summary>
        /// These fields are internal because GUIRelated, SmallLarge and MainMenuToAPI read the
        /// controls directly, for example textBox1 as the key and richTextBox1 as the message box.
        /// </summary>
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
        internal MainMenuToAPI mainMenuToAPI;
        internal GUIRelated gui;

        public Form1()
        {
            // This must run first, because every later step uses the controls it creates.
            InitializeComponent();
            // When running, the timer fires once a second, and each tick steps to the next source
            // image, just like button14.
            timer1.Interval = 1000;
            // mainMenuToAPI must exist before addJobMenus, which binds method groups on it right
            // away; gui and sl must exist before the layout calls below.
            mainMenuToAPI = new MainMenuToAPI(this);
            gui = new GUIRelated(this);
            sl = new SmallLarge(this);
            // Lays out the small view, then brings the buttons in line with the current mode.
            sl.small();
            gui.Button_Mode_consistent();
            joinControls();
            addJobMenus();
        }

        /// The window's buttons and timer drive GUIRelated.
        private void joinControls()
        {
            // Each delegate reads gui or mainMenuToAPI when it fires, not when it is attached.
            button1.Click += delegate { gui.Button_Key(); };
            // Only Enter runs TextBox_Key; every other key edits the text as usual.
            textBox1.KeyDown += delegate(object o, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) gui.TextBox_Key(); };
            // gui.iMode is read at click time, so the mode current at that moment is passed.
            button2.Click += delegate { gui.Button_SearachSource(gui.iMode); };
            button3.Click += delegate { gui.Button_Mode(); };
            button4.Click += delegate { gui.Button_Key_displayOnly(); };
            button5.Click += delegate { gui.Button_Play(); };
            button6.Click += delegate { gui.Button_Live(); };
            timer1.Tick += delegate { gui.Button_Next_source(); };
            button7.Click += delegate { mainMenuToAPI.keySignature(); };
            button8.Click += delegate { mainMenuToAPI.unsupervised11(); };
            button9.Click += delegate { mainMenuToAPI.unsupervised1N(); };
            button10.Click += delegate { mainMenuToAPI.neuralNetTrain(false); };
            button11.Click += delegate { mainMenuToAPI.neuralNet1N(); };
            // The source, results and tracking rows each have first, previous and next buttons;
            // the true passed here goes to GUIRelated unchanged.
            button12.Click += delegate { gui.Button_First_source(true); };
            button13.Click += delegate { gui.Button_Previous_source(); };
            button14.Click += delegate { gui.Button_Next_source(); };
            button15.Click += delegate { gui.Button_First_Results(true); };
            button16.Click += delegate { gui.Button_Previous_Results(true); };
            button17.Click += delegate { gui.Button_Next_Results(true); };
            // showTrack takes 0 for the first tracking result, -1 for the previous and 1 for the
            // next.
            button18.Click += delegate { mainMenuToAPI.showTrack(0); };
            button19.Click += delegate { mainMenuToAPI.showTrack(-1); };
            button20.Click += delegate { mainMenuToAPI.showTrack(1); };
            button21.Click += delegate { gui.Button_Filtered(); };
            button22.Click += delegate { gui.Button_OriginalImage(); };
            button23.Click += delegate { gui.Button_ImagePreprocessing1(); };
            button24.Click += delegate { gui.Button_ImagePreprocessing2(); };
            button25.Click += delegate { gui.Button_ImageProcessing(); };
        }

        /// A menu item that runs one job.
        private void item(MenuItem menu, string text, Func<bool> job)
        {
            // Wrapping the call discards the job's bool, since a menu handler returns nothing.
            menu.MenuItems.Add(text, delegate { job(); });
        }

        /// The number of a batch job (abm70_i.txt; 0 is abm70.txt).
        private int askJobNumber()
        {
            // Builds a small modal dialog holding a number box and an OK button. Enter presses OK
            // because it is the AcceptButton.
            Form d = new Form();
            d.Text = "Batch job";
            d.Size = new Size(220, 110);
            NumericUpDown n = new NumericUpDown();
            // The minimum stays at its default of 0, so the number box allows 0 to 999.
            n.Maximum = 999;
            n.Location = new Point(10, 15);
            Button ok = new Button();
            ok.Text = "OK";
            ok.Location = new Point(120, 14);
            ok.DialogResult = DialogResult.OK;
            d.Controls.Add(n);
            d.Controls.Add(ok);
            d.AcceptButton = ok;
            d.Shown += delegate { n.Select(0, n.Text.Length); }; // a typed number replaces the 0
            int i; // the typed text: under Mono, Enter closes the dialog before Value takes it
            // Typing 12 and pressing Enter gives 12; closing the dialog gives -1 without parsing,
            // and text that is not an integer also gives -1.
            return d.ShowDialog() == DialogResult.OK && int.TryParse(n.Text, out i) ? i : -1;
        }

        private void addJobMenus()
        {
            // Method groups such as m.keySignature bind to this object immediately, so
            // mainMenuToAPI must be set before this runs.
            MainMenuToAPI m = mainMenuToAPI;
            MenuItem sig = mainMenu1.MenuItems.Add("Signature");
            item(sig, "Key Signature", m.keySignature);
            item(sig, "Source To Library (a1)", m.sourceToLibrary);

            MenuItem lib = mainMenu1.MenuItems.Add("Library");
            item(lib, "Load (a1)", m.libraryLoad);
            item(lib, "Save (a1)", m.librarySave);
            item(lib, "Print", m.libraryPrint);
            item(lib, "Add Key", m.libraryAdd);
            item(lib, "Delete Key", m.libraryDelete);
            item(lib, "Replace Key", m.libraryReplace);
            item(lib, "Merge (a1 + a2 = a3)", m.libraryMerge);

            MenuItem us = mainMenu1.MenuItems.Add("Unsupervised");
            item(us, "1:1", m.unsupervised11);
            item(us, "1:N", m.unsupervised1N);
            item(us, "N:N", m.unsupervisedNN);
            item(us, "N:M", m.unsupervisedNM);

            MenuItem bf = mainMenu1.MenuItems.Add("BioFilter");
            item(bf, "Train (a1, match)", m.bioFilterTrain);
            item(bf, "1:1", m.bioFilter11);
            item(bf, "1:N", m.bioFilter1N);
            item(bf, "N:N", m.bioFilterNN);
            item(bf, "N:M", m.bioFilterNM);

            MenuItem nf = mainMenu1.MenuItems.Add("NeuralFilter");
            item(nf, "Train (a1, match)", m.neuralFilterTrain);
            item(nf, "1:1", m.neuralFilter11);
            item(nf, "1:N", m.neuralFilter1N);
            item(nf, "N:N", m.neuralFilterNN);
            item(nf, "N:M", m.neuralFilterNM);

            MenuItem nn = mainMenu1.MenuItems.Add("NeuralNet");
            // Train and Retrain wrap neuralNetTrain with a fixed flag, because item takes a method
            // with no arguments.
            item(nn, "Train", delegate { return m.neuralNetTrain(false); });
            item(nn, "Retrain", delegate { return m.neuralNetTrain(true); });
            item(nn, "1:1", m.neuralNet11);
            item(nn, "1:N", m.neuralNet1N);
            item(nn, "N:N", m.neuralNetNN);
            item(nn, "N:M", m.neuralNetNM);

            MenuItem other = mainMenu1.MenuItems.Add("Counting");
            item(other, "Count Key", m.countKey);
            other = mainMenu1.MenuItems.Add("Tracking");
            item(other, "Track Source", m.trackSource);
            other = mainMenu1.MenuItems.Add("Color");
            // colorOfKey returns an int, and a value above 0 counts as success so it fits
            // Func<bool>.
            item(other, "Color Of Key", delegate { return m.colorOfKey() > 0; });

            MenuItem an = mainMenu1.MenuItems.Add("Analysis");
            item(an, "Check (b1, match)", m.analysisCheck);
            item(an, "Report", m.analysisReport);
            item(an, "Threshold", m.analysisThreshold);
            item(an, "Identification", m.analysisIdentification);

            MenuItem ut = mainMenu1.MenuItems.Add("Utility");
            // 1000 becomes CheckMatch.DelayTime for this run.
            item(ut, "Show Match Pairs", delegate { return m.checkMatchShow(1000); });
            item(ut, "Threshold", m.checkMatchThreshold);

            MenuItem ba = mainMenu1.MenuItems.Add("Batch");
            // A -1 from the dialog skips the job, because && stops before batchOpen or batchSave
            // is called.
            item(ba, "Open", delegate { int i = askJobNumber(); return i >= 0 && m.batchOpen(i); });
            item(ba, "Save", delegate { int i = askJobNumber(); return i >= 0 && m.batchSave(i); });
            item(ba, "Load", m.batchLoad);
            item(ba, "Run", m.batchRun);

            MenuItem pa = mainMenu1.MenuItems.Add("Parameters");
            item(pa, "Scanned Magazine", m.presetScannedMagazine);
            item(pa, "Document Duplication", m.presetDocumentDuplication);
            item(pa, "Push Into Filters", m.parametersToFilters);
            item(pa, "Read From Filters", m.parametersFromFilters);
        }

        /// <summary>
        /// Adds the button to the given parent right away, so the order of creation is the order
        /// within that parent's controls.
        /// </summary>
        private Button newButton(string text, Control parent)
        {
            Button b = new Button();
            b.Text = text;
            b.Font = new Font(b.Font.FontFamily, 7F); // fits the 20-pixel buttons SmallLarge lays out
            parent.Controls.Add(b);
            return b;
        }

        /// <summary>
        /// Creates the controls and their fixed text; apart from button24, their sizes and
        /// positions are left to SmallLarge.
        /// </summary>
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
            button4 = newButton("Show", this);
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
            button7 = newButton("Signature", tabPage1);
            button8 = newButton("1:1", tabPage1);
            button9 = newButton("1:N", tabPage1);
            button10 = newButton("NN Train", tabPage1);
            button11 = newButton("NN 1:N", tabPage1);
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
            button24.Location = new Point(150, 275); // below the small layout's buttons, above the large one's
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
