/*
 * Shows a full-screen board of picture cards. The caller sets count, name and imgname before the
 * form loads. Form1_Load then lays out count cards (2 to 8) and a call button on a grid of 24 by
 * 18 cells of the client area, reading each card's image from name + caption + "/" + caption +
 * ".jpg" and its recording from the same path with ".wav". Tapping a card hides the board and
 * shows that card enlarged with its caption and a もどる button while its recording plays; もどる
 * disposes those controls and brings the board back. Every sound goes through the one player
 * field, so a new sound or もどる stops the one before it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;

namespace 意思表示
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Number of cards to show. It must be set before the form loads, because Form1_Load reads
        /// it once and only 2 to 8 get a layout; any other value leaves only the call button. It
        /// also bounds the hide and show loops over the card arrays.
        /// </summary>
        public int count = 0;
        /// <summary>
        /// Path prefix that is joined directly to a caption with no separator added, so it must end
        /// with one for the folder paths to resolve.
        /// </summary>
        public string name;
        /// <summary>
        /// Captions for up to eight cards. Each entry is the label text, the card's Name, and both
        /// the folder and the file stem of its picture and recording. Entries at index count and
        /// above are not read.
        /// </summary>
        public string[] imgname = new string[8];
        public bool b_flg;

        /// <summary>
        /// Rebuilt by the caseN method on load. Each array has at least count slots, and slots 0 to
        /// count-1 are filled in order, which the hide and show loops rely on.
        /// </summary>
        private PictureBox[] pictureBox;
        private Label[] label;
        private Button button;
        /// <summary>
        /// k_picture, k_label and back are created anew on each card tap and disposed by
        /// back_click, so they only ever hold the current enlarged view.
        /// </summary>
        private PictureBox k_picture;
        private Label k_label;
        private Button back;
        /// <summary>
        /// Holds the sound now playing, or null; only PlaySound and StopSound change it.
        /// </summary>
        private SoundPlayer player = null;

        public Form1()
        {
            InitializeComponent();
            // With KeyPreview the form's KeyDown runs before the focused control's, so Ctrl+C
            // works whichever card or button has focus.
            KeyPreview = true;
            KeyDown += new KeyEventHandler(comand);
            WindowState = FormWindowState.Maximized;
            MinimizeBox = false;
            MaximizeBox = false;
            // Manual start position is needed for Location to take effect, so the window sits at
            // the top-left while it fills the screen.
            StartPosition = FormStartPosition.Manual;
            Location = new Point(0, 0);

        }
        public void comand(Object sender,KeyEventArgs e) 
        {
            // Ctrl+C hides this form rather than closing it, so the board and its fields stay as
            // they were while Form4 is shown.
            if (e.KeyCode == Keys.C && e.Control)
            {
                Form4 f = new Form4();
                Hide();
                f.Show();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                //誤作動防止のため閉じるボタンを無効にする
                CreateParams cp = base.CreateParams;
                // The OR keeps the base class style bits and only adds this one.
                cp.ClassStyle = cp.ClassStyle | 0x200;
                return cp;
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Splits the client area into 24 columns and 18 rows of whole pixels; for a 1920 by
            // 1080 client area a cell is 80 by 60, and every position and size below is a multiple
            // of these. Integer division drops the remainder, so the grid can leave a thin margin
            // at the right and bottom.
            int f_wight=this.ClientSize.Width/24;
            int f_height=this.ClientSize.Height/18;

            button = new Button();
            button.Size = new Size(f_wight * 4, f_height * 4);
            // The call button takes columns 17 to 21 and rows 2 to 6, the top-right area that the
            // layouts for 5, 7 and 8 cards leave empty.
            button.Location = new Point(f_wight * 17, f_height * 2);
            button.Text = "せんせいをよぶ";
            button.Font = new Font("MS UI Gothic", 14);

            button.Click += new EventHandler(button_Click);

            Controls.Add(button);


            // Each case builds the card arrays for exactly that many cards; there is no default
            // branch.
            switch (count)
            {
                case 2:
                    case2(f_wight, f_height);
                    break;
                case 3:
                    case3(f_wight, f_height);
                    break;
                case 4:
                    case4(f_wight, f_height);
                    break;
                case 5:
                    case5(f_wight, f_height);
                    break;
                case 6:
                    case6(f_wight, f_height);
                    break;
                case 7:
                    case7(f_wight, f_height);
                    break;
                case 8:
                    case8(f_wight, f_height);
                    break;

            }
            
        }
        /// <summary>
        /// Two large cards of 8 by 8 cells side by side in row 7, at columns 2 and 12, with
        /// captions under them at row 15.2. The arrays have four slots but only two are filled.
        /// </summary>
        private void case2(int f_wight,int f_height)
        {
            pictureBox = new PictureBox[4];
            label=new Label[4];
            for (int k = 0,j=0; j < 2 && k<count; j++)
            {
                pictureBox[k] = new PictureBox();
                pictureBox[k].Size = new Size(f_wight * 8, f_height * 8);
                pictureBox[k].Location = new Point(f_wight * 2 + f_wight * 10 * j, f_height * 7);
                pictureBox[k].SizeMode = PictureBoxSizeMode.StretchImage;
                // Image.FromFile throws if the file is missing, which would stop the load partway
                // through the layout.
                pictureBox[k].Image = Image.FromFile(name + imgname[k] + "/" + imgname[k] + ".jpg");
                pictureBox[k].Name = imgname[k];
                pictureBox[k].Click += new EventHandler(pictureBox_Click);

                Controls.Add(pictureBox[k]);

                label[k] = new Label();
                label[k].Location = new Point((int)(f_wight * 4.7 + f_wight * 10 * j), (int)(f_height * 15.2));
                label[k].Size = new Size(f_wight * 3, (int)(f_height * 0.6));
                label[k].Font = new System.Drawing.Font("MS UI Gothic", 18);
                label[k].Text = imgname[k];
                Controls.Add(label[k]);

                k++;
            }
        }
        /// <summary>
        /// Three cards: on the first pass the extra i++ ends the first row after one card, so card
        /// 0 sits at column 4, row 2, and cards 1 and 2 sit at columns 4 and 14, row 10.
        /// </summary>
        private void case3(int f_wight,int f_height)
        {
            pictureBox = new PictureBox[4];
            label = new Label[4];
            for (int k = 0, j = 0; j < 2 ; j++)
            {
                for (int i = 0; i < 2 && k < count; i++)
                {
                    pictureBox[k] = new PictureBox();
                    pictureBox[k].Size = new Size(f_wight * 6, f_height * 6);
                    pictureBox[k].Location = new Point(f_wight * 4 + f_wight * 10 * i, f_height * 2 + f_height * 8 * j);
                    pictureBox[k].SizeMode = PictureBoxSizeMode.StretchImage;
                    pictureBox[k].Image = Image.FromFile(name + imgname[k] + "/" + imgname[k] + ".jpg");
                    pictureBox[k].Name = imgname[k];
                    pictureBox[k].Click += new EventHandler(pictureBox_Click);

                    Controls.Add(pictureBox[k]);

                    label[k] = new Label();
                    label[k].Location = new Point((int)(f_wight * 5.2 + f_wight * 10 * i), (int)(f_height * 8.2+ f_height * 8 * j));
                    label[k].Size = new Size(f_wight * 3, (int)(f_height * 0.6));
                    label[k].Font = new System.Drawing.Font("MS UI Gothic", 18);
                    label[k].Text = imgname[k];
                    Controls.Add(label[k]);

                    k++;
                    if (j == 0 && i == 0) i++;
                }
            }
        }
        /// <summary>
        /// Four cards in two rows of two, at columns 1.5 and 9 and rows 2 and 10. Fractional cell
        /// offsets are computed in double and truncated to pixels; with an 80-pixel cell, column 9
        /// is 120 + 600 = 720 pixels.
        /// </summary>
        private void case4(int f_wight,int f_height)
        {
            pictureBox = new PictureBox[4];
            label = new Label[4];
            for (int k = 0, j = 0; j < 2; j++)
            {
                for (int i = 0; i < 2 && k < count; i++)
                {
                    pictureBox[k] = new PictureBox();
                    pictureBox[k].Size = new Size(f_wight * 6, f_height * 6);
                    pictureBox[k].Location = new Point((int)(f_wight * 1.5 + f_wight * 7.5 * i), f_height * 2 + f_height * 8 * j);
                    pictureBox[k].SizeMode = PictureBoxSizeMode.StretchImage;
                    pictureBox[k].Image = Image.FromFile(name + imgname[k] + "/" + imgname[k] + ".jpg");
                    pictureBox[k].Name = imgname[k];
                    pictureBox[k].Click += new EventHandler(pictureBox_Click);

                    Controls.Add(pictureBox[k]);

                    label[k] = new Label();
                    label[k].Location = new Point((int)(f_wight * 3.2 + f_wight * 7.5 * i), (int)(f_height * 8.2 + f_height * 8 * j));
                    label[k].Size = new Size(f_wight * 3, (int)(f_height * 0.6));
                    label[k].Font = new System.Drawing.Font("MS UI Gothic", 18);
                    label[k].Text = imgname[k];
                    Controls.Add(label[k]);

                    k++;
                    if (j == 0 && i == 1) i++;
                }
            }
        }
        /// <summary>
        /// Five cards: the extra i++ after i == 1 ends the first row at two cards, at columns 1.5
        /// and 9, which leaves the third column free for the call button. The second row, at row
        /// 10, has three cards at columns 1.5, 9 and 16.5.
        /// </summary>
        private void case5(int f_wight, int f_height)
        {
            pictureBox = new PictureBox[5];
            label = new Label[5];
            for (int k = 0, j = 0; j < 2; j++)
            {
                for (int i = 0; i < 3 && k < count; i++)
                {
                    pictureBox[k] = new PictureBox();
                    pictureBox[k].Size = new Size(f_wight * 6, f_height * 6);
                    pictureBox[k].Location = new Point((int)(f_wight * 1.5 + f_wight * 7.5 * i), f_height * 2 + f_height * 8 * j);
                    pictureBox[k].SizeMode = PictureBoxSizeMode.StretchImage;
                    pictureBox[k].Image = Image.FromFile(name + imgname[k] + "/" + imgname[k] + ".jpg");
                    pictureBox[k].Name = imgname[k];
                    pictureBox[k].Click += new EventHandler(pictureBox_Click);

                    Controls.Add(pictureBox[k]);

                    label[k] = new Label();
                    label[k].Location = new Point((int)(f_wight * 3.2 + f_wight * 7.5 * i), (int)(f_height * 8.2 + f_height * 8 * j));
                    label[k].Size = new Size(f_wight * 3, (int)(f_height * 0.6));
                    label[k].Font = new System.Drawing.Font("MS UI Gothic", 18);
                    label[k].Text = imgname[k];
                    Controls.Add(label[k]);

                    k++;
                    if (j == 0 && i == 1) i++;
                }
            }
        }
        /// <summary>
        /// Six smaller cards of 4 by 4 cells in three rows of two, at columns 3 and 10 and rows 2,
        /// 7 and 12, each with a 12-point caption below it.
        /// </summary>
        private void case6(int f_wight,int f_height)
        {
            pictureBox = new PictureBox[6];
            label = new Label[6];
            for (int k = 0, j = 0; j < 3; j++)
            {
                for (int i = 0; i < 2 && k < count; i++)
                {
                    pictureBox[k] = new PictureBox();
                    pictureBox[k].Size = new Size(f_wight * 4, f_height * 4);
                    pictureBox[k].Location = new Point(f_wight * 3 + f_wight * 7 * i, f_height * 2 + f_height * 5 * j);
                    pictureBox[k].SizeMode = PictureBoxSizeMode.StretchImage;
                    pictureBox[k].Image = Image.FromFile(name + imgname[k] + "/" + imgname[k] + ".jpg");
                    pictureBox[k].Name = imgname[k];
                    pictureBox[k].Click += new EventHandler(pictureBox_Click);

                    Controls.Add(pictureBox[k]);

                    label[k] = new Label();
                    label[k].Location = new Point(f_wight * 4 + f_wight * 7 * i, (int)(f_height * 6.3 + f_height * 5 * j));
                    label[k].Size = new Size(f_wight * 3, (int)(f_height * 0.6));
                    label[k].Font = new System.Drawing.Font("MS UI Gothic", 12);
                    label[k].Text = imgname[k];
                    Controls.Add(label[k]);

                    k++;
                    if (j == 0 && i == 1) i++;
                }
            }

        }
        /// <summary>
        /// Seven cards on a 3 by 3 grid at columns 3, 10 and 17. The first row stops after two so
        /// the call button keeps the top-right slot, the second row has three, and k &lt; count
        /// ends the third row after two.
        /// </summary>
        private void case7(int f_wight,int f_height)
        {
            pictureBox = new PictureBox[7];
            label = new Label[7];
            for (int k = 0, j = 0; j < 3; j++)
            {
                for (int i = 0; i < 3 && k < count; i++)
                {
                    pictureBox[k] = new PictureBox();
                    pictureBox[k].Size = new Size(f_wight * 4, f_height * 4);
                    pictureBox[k].Location = new Point(f_wight * 3 + f_wight * 7 * i, f_height * 2 + f_height * 5 * j);
                    pictureBox[k].SizeMode = PictureBoxSizeMode.StretchImage;
                    pictureBox[k].Image = Image.FromFile(name + imgname[k] + "/" + imgname[k] + ".jpg");
                    pictureBox[k].Name = imgname[k];
                    pictureBox[k].Click += new EventHandler(pictureBox_Click);

                    Controls.Add(pictureBox[k]);

                    label[k] = new Label();
                    label[k].Location = new Point(f_wight * 4 + f_wight * 7 * i, (int)(f_height * 6.3 + f_height * 5 * j));
                    label[k].Size = new Size(f_wight * 3, (int)(f_height * 0.6));
                    label[k].Font = new System.Drawing.Font("MS UI Gothic", 12);
                    label[k].Text = imgname[k];
                    Controls.Add(label[k]);

                    k++;
                    if (j == 0 && i == 1) i++;
                }
            }
        }
        /// <summary>
        /// Eight cards: the inner loop has no k &lt; count test, so the layout fills exactly the 2
        /// + 3 + 3 slots, which matches the array length of eight.
        /// </summary>
        private void case8(int f_wight, int f_height)
        {
            pictureBox = new PictureBox[8];
            label = new Label[8];
            for (int k = 0, j = 0; j < 3; j++)
            {
                for (int i = 0; i < 3 ; i++)
                {
                    pictureBox[k] = new PictureBox();
                    pictureBox[k].Size = new Size(f_wight * 4, f_height * 4);
                    pictureBox[k].Location = new Point(f_wight * 3 + f_wight * 7 * i, f_height * 2 + f_height * 5 * j);
                    pictureBox[k].SizeMode = PictureBoxSizeMode.StretchImage;
                    pictureBox[k].Image = Image.FromFile(name + imgname[k] + "/" + imgname[k] + ".jpg");
                    pictureBox[k].Name = imgname[k];
                    pictureBox[k].Click += new EventHandler(pictureBox_Click);

                    Controls.Add(pictureBox[k]);

                    label[k] = new Label();
                    label[k].Location = new Point(f_wight * 4 + f_wight * 7 * i, (int)(f_height * 6.3 + f_height * 5 * j));
                    label[k].Size = new Size(f_wight * 3, (int)(f_height * 0.6));
                    label[k].Font = new System.Drawing.Font("MS UI Gothic", 12);
                    label[k].Text = imgname[k];
                    Controls.Add(label[k]);

                    k++;
                    if (j == 0 && i == 1) i++;
                }
            }
        }
        /// <summary>
        /// Swaps the board for one enlarged card. The sender's Image object is shared, not copied,
        /// and its Name supplies both the caption and the recording path.
        /// </summary>
        private void pictureBox_Click(object sender, EventArgs e)
        {
            
            k_picture = new PictureBox();
            k_label = new Label();
            int f_wight = this.ClientSize.Width / 24;
            int f_height = this.ClientSize.Height / 18;
            k_picture.Image = ((PictureBox)sender).Image;
            // The enlarged card is 12 by 12 cells at column 2, row 2, with its caption at row
            // 14.5. もどる takes columns 17 to 21 and rows 10 to 14, below the call button.
            k_picture.Size = new Size(f_wight * 12, f_height * 12);
            k_picture.Location = new Point(f_wight * 2, f_height * 2);
            k_picture.SizeMode = PictureBoxSizeMode.StretchImage;
            k_picture.Name = ((PictureBox)sender).Name;
            k_picture.Click += new EventHandler(sound);

            k_label.Text = ((PictureBox)sender).Name;
            k_label.Size = new Size(f_wight * 10, f_height * 1);
            k_label.Location = new Point(f_wight * 5, (int)(f_height * 14.5));
            k_label.Font = new System.Drawing.Font("MS UI Gothic", 25);

            back = new Button();
            back.Size = new Size(f_wight * 4, f_height * 4);
            back.Location = new Point(f_wight * 17, f_height * 10);
            back.Text = "もどる";
            back.Font = new Font("MS UI Gothic", 14);
            
            back.Click += new EventHandler(back_click);

            // Hides exactly the count cards that the caseN method filled.
            for (int j = 0; j < count; j++)
            {
                pictureBox[j].Hide();
                label[j].Hide();
            }

            this.Controls.Add(k_picture);
            this.Controls.Add(k_label);
            this.Controls.Add(back);

            // The recording sits next to the picture: name + caption + "/" + caption + ".wav".
            PlaySound(name + ((PictureBox)sender).Name + "/" + ((PictureBox)sender).Name+".wav");

        }
        /// <summary>
        /// The enlarged picture's Name was copied from the card, so this path matches the one
        /// pictureBox_Click played.
        /// </summary>
        private void sound(object sender,EventArgs e)
        {
            // Each tap on the enlarged picture replays the recording through the shared player,
            // so もどる and the next touch cut it off.
            PlaySound(name + ((PictureBox)sender).Name + "/" + ((PictureBox)sender).Name + ".wav");
        }

        /// <summary>
        /// This path is built from the working directory, not from name, so it depends on where the
        /// program was started. Playing it stops any card recording.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            string f_name = System.IO.Directory.GetCurrentDirectory();
            PlaySound(f_name+ "/System/ボタン/せんせい.wav");
        }
        private void back_click(object sender, EventArgs e)
        {
            k_picture.Hide();
            k_label.Hide();
            back.Hide();
            // The focus leaves もどる for the call button, so that Ctrl+C still reaches the board,
            // and this touch's controls are disposed so that they do not pile up on the form. The
            // card keeps the shared Image.
            button.Focus();
            k_picture.Dispose();
            k_label.Dispose();
            back.Dispose();
            // Ends the card's recording so it does not go on playing over the board.
            StopSound();

            // Shows again the same count cards that pictureBox_Click hid.
            for (int j = 0; j < count; j++)
            {
                pictureBox[j].Show();
                label[j].Show();
            }

        }

        /// <summary>
        /// Stops and releases the previous player before making a new one, so at most one sound
        /// plays at a time. Play returns at once and the sound plays in the background.
        /// </summary>
        private void PlaySound(string wavfile)
        {
            if (player != null) StopSound();
            player = new SoundPlayer(wavfile);
            player.Play();
        }
        private void StopSound()
        {
            // With no player this does nothing. Setting the field to null lets PlaySound and any
            // later call skip the stop.
            if (player != null)
            {
                player.Stop();
                player.Dispose();
                player = null;
            }
        }
    }
}
