/*
 * Switches one Form1 window between two fixed layouts by writing hard-coded pixel positions and
 * sizes onto the form and its controls. A SmallLarge instance keeps the form given to its
 * constructor, and small() and large() both change that same form directly, so whichever ran last
 * decides the layout. Neither method reads the current layout or checks anything first, and both
 * end by returning true. The controls are reached as fields on Form1, so they must be visible to
 * this class.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ImageFinder70
{
   public class SmallLarge
    {
      /// <summary>
      /// The form whose controls get moved. It is set once in the constructor and never changed. It
      /// is not checked for null, so a null form makes the first property write in either method
      /// throw.
      /// </summary>
      private Form1 f;
      public SmallLarge(Form1 f1)
      {
        f = f1; 
      }

      /// <summary>
      /// Uses the 649x509 layout. Each Location is in the coordinates of that control's parent
      /// container, not of the screen.
      /// </summary>
      internal bool  small()
      {
       
        // Form.Size is the outer window size, borders and title bar included. tabControl1 ends at
        // x=15+613=628, inside the 649-pixel width.
        f.Size = new Size(649, 509);
       
        // Top row at y=17. textBox1 starts at 87 (button1 ends at 8+71=79, plus an 8-pixel gap).
        // button4 sits at 483 (87+384+12), and button5 at 550 (483+59+8).
        f.button1.Location = new Point(8, 17);
        f.button1.Size = new System.Drawing.Size(71, 20);
        
        f.textBox1.Location = new Point(87, 17);
        f.textBox1.Size = new System.Drawing.Size(384, 20);

        // The second row at y=48 repeats the first row's x positions and widths, so each button
        // and text box lines up under the one above it.
        f.button2.Location = new System.Drawing.Point(8, 48);
        f.button2.Size = new System.Drawing.Size(71, 20);

        f.textBox2.Location = new System.Drawing.Point(87, 48);
        f.textBox2.Size = new System.Drawing.Size(384, 20);

        f.button3.Location = new System.Drawing.Point(483, 48);
        f.button3.Size = new System.Drawing.Size(59, 20);

        f.button4.Location = new System.Drawing.Point(483, 17);
        f.button4.Size = new System.Drawing.Size(59, 20);

        f.button5.Location = new System.Drawing.Point(550, 17);
        f.button5.Size = new System.Drawing.Size(58, 20);

        f.button6.Location = new System.Drawing.Point(550, 48);
        f.button6.Size = new System.Drawing.Size(58, 20);

        // The action-button row sits at y=243, just below the 208-pixel-tall picture boxes, which
        // end at 17+208=225.
        f.button7.Location = new System.Drawing.Point(8, 243);
        f.button7.Size = new System.Drawing.Size(59, 20);

        // label1 at y=430 lies below tabControl1, which spans y=85 to 85+329=414.
        f.label1.Location = new System.Drawing.Point(15, 430);
        f.label1.Size = new System.Drawing.Size(583, 20);

        f.button10.Location =new System.Drawing.Point(208, 243);
        f.button10.Size = new System.Drawing.Size(59, 20);

        f.button11.Location =new System.Drawing.Point(342, 243);
        f.button11.Size = new System.Drawing.Size(58, 20);
        // The small buttons come in three groups of three, about 21 pixels apart: 408/429/450,
        // 475/496/517 and 542/562/583. label2, label3 and label4 sit at y=277 under the start of
        // each group.
        f.button12.Location = new System.Drawing.Point(408, 243);
        f.button12.Size = new System.Drawing.Size(17, 20);
        f.button13.Location = new System.Drawing.Point(429, 243);
        f.button13.Size = new System.Drawing.Size(17, 20);
        f.button14.Location = new System.Drawing.Point(450, 243);
        f.button14.Size = new System.Drawing.Size(17, 20);

        f.label2.Location = new System.Drawing.Point(407, 277);
        f.label2.Size = new System.Drawing.Size(53, 20);

        f.button15.Location = new System.Drawing.Point(475, 243);
        f.button15.Size = new System.Drawing.Size(17, 20);
        f.button16.Location = new System.Drawing.Point(496, 243);
        f.button16.Size = new System.Drawing.Size(16, 20);
        f.button17.Location = new System.Drawing.Point(517, 243);
        f.button17.Size = new System.Drawing.Size(16, 20);

        f.label3.Location = new System.Drawing.Point(473, 277);
        f.label3.Size = new System.Drawing.Size(47, 22);

        f.button18.Location = new System.Drawing.Point(542, 243);
        f.button18.Size = new System.Drawing.Size(16, 20);
        f.button19.Location = new System.Drawing.Point(562,243);
        f.button19.Size = new System.Drawing.Size(17, 20);
        f.button20.Location = new System.Drawing.Point(583, 243);
        f.button20.Size = new System.Drawing.Size(17, 20);

        f.label4.Location= new System.Drawing.Point(540, 277);
        f.label4.Size = new System.Drawing.Size(60, 20);

        // tabControl1 holds tabPage1 and tabPage2. Its 613x329 size sets the room both pages have.
        f.tabControl1.Location = new System.Drawing.Point(15, 85);
        f.tabControl1.Size = new System.Drawing.Size(613, 329);

        // The 605x303 page size is the tab control less 4-pixel side borders (4+605+4=613) and a
        // 22-pixel header plus 4 below (22+303+4=329). Keep this arithmetic if tabControl1's size
        // changes.
        f.tabPage1.Location = new System.Drawing.Point(4, 22);
        f.tabPage1.Size = new System.Drawing.Size(605, 303);
        
        // textBox3 to textBox6 form one row at y=277 with x=47, 87, 127 and 167, 40 pixels apart.
        // label5 comes first at x=7.
        f.textBox6.Location = new System.Drawing.Point(167, 277);
        f.textBox6.Size = new System.Drawing.Size(33, 20);
        
        f.textBox5.Location = new System.Drawing.Point(127,277);
        f.textBox5.Size = new System.Drawing.Size(33, 20);

        f.textBox4.Location = new System.Drawing.Point(87, 277);
        f.textBox4.Size = new System.Drawing.Size(33, 20);

        f.textBox3.Location = new System.Drawing.Point(47,277);
        f.textBox3.Size = new System.Drawing.Size(33, 20);

        f.label5.Location = new System.Drawing.Point(7, 277);
        f.label5.Size = new System.Drawing.Size(33, 20);

        // panel1 is 47 pixels tall, so it runs from y=243 down to 290, beside the button row.
        f.panel1.Location = new System.Drawing.Point(275, 243);
        f.panel1.Size = new System.Drawing.Size(58, 47);

        f.button9.Location = new System.Drawing.Point(142, 243);
        f.button9.Size = new System.Drawing.Size(58, 20);

        f.button8.Location = new System.Drawing.Point(75, 243);
        f.button8.Size = new System.Drawing.Size(58, 20);
        // Three 192x208 slots sit side by side at x=8, 208 and 408 with 8-pixel gaps. pictureBox1,
        // richTextBox1 and pictureBox2 fill them from left to right.
        f.pictureBox2.Location = new System.Drawing.Point(408, 17);
        f.pictureBox2.Size = new System.Drawing.Size(192, 208);

        f.richTextBox1.Location = new System.Drawing.Point(208, 17);
        f.richTextBox1.Size = new System.Drawing.Size(192, 208);

        f.pictureBox1.Location = new System.Drawing.Point(8, 17);
        f.pictureBox1.Size = new System.Drawing.Size(192, 208);

        f.tabPage2.Location = new System.Drawing.Point(4, 22);
        f.tabPage2.Size = new System.Drawing.Size(605, 303);

        // button21 at x=533 is to the right of richTextBox2, which ends at 13+507=520.
        f.button21.Location = new System.Drawing.Point(533, 28);
        f.button21.Size = new System.Drawing.Size(63, 20);

        f.richTextBox2.Location = new System.Drawing.Point(13, 14);
        f.richTextBox2.Size = new System.Drawing.Size(507, 277);

        f.button25.Location = new System.Drawing.Point(416, 248);
        f.button25.Size = new System.Drawing.Size(112, 23);

        f.button23.Location = new System.Drawing.Point(216, 248);
        f.button23.Size = new System.Drawing.Size(112, 23);

        f.button22.Location = new System.Drawing.Point(16, 248);
        f.button22.Size = new System.Drawing.Size(112, 23);

        // pictureBox3, pictureBox4 and pictureBox5 reuse the three 192x208 slots of pictureBox1,
        // richTextBox1 and pictureBox2.
        f.pictureBox5.Location = new System.Drawing.Point(408, 17);
        f.pictureBox5.Size = new System.Drawing.Size(192, 208);

        f.pictureBox4.Location = new System.Drawing.Point(208, 17);
        f.pictureBox4.Size = new System.Drawing.Size(192, 208);

        f.pictureBox3.Location = new System.Drawing.Point(8, 17);
        f.pictureBox3.Size = new System.Drawing.Size(192, 208);


        // The result is always true, so callers learn nothing from it.
        return true;
      }

      /// <summary>
      /// Uses the 840x600 layout. The values are not a uniform scaling of small(): the form grows
      /// by about 1.29 in width, but the small buttons only go from 17 to 20 and button22/23/25
      /// stay 112x23. Any layout change must be made in both methods by hand.
      /// </summary>
      internal bool large()
      {


        // tabControl1 ends at x=15+805=820, inside the 840-pixel width.
        f.Size = new System.Drawing.Size(840, 600);
       
        // Top row: textBox1 starts at 110 (8+90+12), button4 at 670 (110+545+15) and button5 at
        // 750 (670+70+10).
        f.button1.Location = new System.Drawing.Point(8, 17);
        f.button1.Size = new System.Drawing.Size(90, 20);
        
        f.textBox1.Location = new System.Drawing.Point(110, 17);
        f.textBox1.Size = new System.Drawing.Size(545, 20);

        f.button2.Location = new System.Drawing.Point(8, 48);
        f.button2.Size = new System.Drawing.Size(90, 20);

        f.textBox2.Location = new System.Drawing.Point(110, 48);
        f.textBox2.Size = new System.Drawing.Size(545, 20);

        f.button3.Location = new System.Drawing.Point(670, 48);
        f.button3.Size = new System.Drawing.Size(70, 20);

        f.button4.Location = new System.Drawing.Point(670, 17);
        f.button4.Size = new System.Drawing.Size(70, 20);

        f.button5.Location = new System.Drawing.Point(750, 17);
        f.button5.Size = new System.Drawing.Size(70, 20);

        f.button6.Location = new System.Drawing.Point(750, 48);
        f.button6.Size = new System.Drawing.Size(70, 20);

        // The button row moves to y=305, below the picture boxes, which end at 20+270=290.
        f.button7.Location = new System.Drawing.Point(10, 305);
        f.button7.Size = new System.Drawing.Size(80, 20);

        // label1 at y=512 is below tabControl1, which ends at 85+410=495.
        f.label1.Location = new System.Drawing.Point(16, 512);
        f.label1.Size = new System.Drawing.Size(800, 20);

        f.button10.Location =new System.Drawing.Point(280, 305);
        f.button10.Size = new System.Drawing.Size(75, 20);

        f.button11.Location =new System.Drawing.Point(430, 305);
        f.button11.Size = new System.Drawing.Size(75, 20);
        // Here the small buttons are 20 pixels wide and spaced every 30 pixels, from x=520 to 760.
        // The group labels sit at y=345 under x=520, 610 and 700.
        f.button12.Location = new System.Drawing.Point(520, 305);
        f.button12.Size = new System.Drawing.Size(20, 20);
        f.button13.Location = new System.Drawing.Point(550, 305);
        f.button13.Size = new System.Drawing.Size(20, 20);
        f.button14.Location = new System.Drawing.Point(580, 305);
        f.button14.Size = new System.Drawing.Size(20, 20);

        f.label2.Location = new System.Drawing.Point(520, 345);
        f.label2.Size = new System.Drawing.Size(53, 20);

        f.button15.Location = new System.Drawing.Point(610, 305);
        f.button15.Size = new System.Drawing.Size(20, 20);
        f.button16.Location = new System.Drawing.Point(640, 305);
        f.button16.Size = new System.Drawing.Size(20, 20);
        f.button17.Location = new System.Drawing.Point(670, 305);
        f.button17.Size = new System.Drawing.Size(20, 20);

        f.label3.Location = new System.Drawing.Point(610, 345);
        f.label3.Size = new System.Drawing.Size(60, 23);

        f.button18.Location = new System.Drawing.Point(700, 305);
        f.button18.Size = new System.Drawing.Size(20, 20);
        f.button19.Location = new System.Drawing.Point(730,305);
        f.button19.Size = new System.Drawing.Size(20, 20);
        f.button20.Location = new System.Drawing.Point(760, 305);
        f.button20.Size = new System.Drawing.Size(20, 20);

        f.label4.Location= new System.Drawing.Point(700, 345);
        f.label4.Size = new System.Drawing.Size(60, 20);

        f.tabControl1.Location = new System.Drawing.Point(15, 85);
        f.tabControl1.Size = new System.Drawing.Size(805, 410);

        // 797x384 keeps the same border offsets as small(): 805-8 wide and 410-26 high.
        f.tabPage1.Location = new System.Drawing.Point(4, 22);
        f.tabPage1.Size = new System.Drawing.Size(797, 384);
        
        // The text-box row sits at y=344 with x=56, 112, 168 and 216, so the last gap is 48
        // pixels, not 56.
        f.textBox6.Location = new System.Drawing.Point(216, 344);
        f.textBox6.Size = new System.Drawing.Size(40, 20);
        
        f.textBox5.Location = new System.Drawing.Point(168,344);
        f.textBox5.Size = new System.Drawing.Size(40, 20);

        f.textBox4.Location = new System.Drawing.Point(112, 344);
        f.textBox4.Size = new System.Drawing.Size(40, 20);

        f.textBox3.Location = new System.Drawing.Point(56,344);
        f.textBox3.Size = new System.Drawing.Size(40, 20);

        f.label5.Location = new System.Drawing.Point(10, 344);
        f.label5.Size = new System.Drawing.Size(40, 20);

        f.panel1.Location = new System.Drawing.Point(360, 305);
        f.panel1.Size = new System.Drawing.Size(65, 70);

        f.button9.Location = new System.Drawing.Point(190, 305);
        f.button9.Size = new System.Drawing.Size(80, 20);

        f.button8.Location = new System.Drawing.Point(100, 305);
        f.button8.Size = new System.Drawing.Size(80, 20);
        // pictureBox1 covers x=10 to 270, richTextBox1 covers 280 to 510 (narrower, 230), and
        // pictureBox2 covers 520 to 780, all 270 tall.
        f.pictureBox2.Location = new System.Drawing.Point(520, 20);
        f.pictureBox2.Size = new System.Drawing.Size(260, 270);

        f.richTextBox1.Location = new System.Drawing.Point(280, 20);
        f.richTextBox1.Size = new System.Drawing.Size(230, 270);

        f.pictureBox1.Location = new System.Drawing.Point(10, 20);
        f.pictureBox1.Size = new System.Drawing.Size(260, 270);

        f.tabPage2.Location = new System.Drawing.Point(4, 22);
        f.tabPage2.Size = new System.Drawing.Size(797, 384);

        // button21 at x=696 is right of richTextBox2, which ends at 13+667=680.
        f.button21.Location = new System.Drawing.Point(696, 40);
        f.button21.Size = new System.Drawing.Size(80, 20);

        f.richTextBox2.Location = new System.Drawing.Point(13, 14);
        f.richTextBox2.Size = new System.Drawing.Size(667, 346);

        // These three buttons keep their 112x23 size from small() and only move.
        f.button25.Location = new System.Drawing.Point(540, 300);
        f.button25.Size = new System.Drawing.Size(112, 23);

        f.button23.Location = new System.Drawing.Point(300, 300);
        f.button23.Size = new System.Drawing.Size(112, 23);

        f.button22.Location = new System.Drawing.Point(30, 300);
        f.button22.Size = new System.Drawing.Size(112, 23);

        // Unlike the first page, pictureBox3 to pictureBox5 are square 250x250 slots at x=10, 270
        // and 530.
        f.pictureBox5.Location = new System.Drawing.Point(530, 20);
        f.pictureBox5.Size = new System.Drawing.Size(250, 250);

        f.pictureBox4.Location = new System.Drawing.Point(270, 20);
        f.pictureBox4.Size = new System.Drawing.Size(250, 250);

        f.pictureBox3.Location = new System.Drawing.Point(10, 20);
        f.pictureBox3.Size = new System.Drawing.Size(250, 250);


        
        // Always true, as in small().
        return true;


      }
        
    }
}
