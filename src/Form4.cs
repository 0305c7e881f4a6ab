using System;
using System.Windows.Forms;

namespace 意思表示
{
    public partial class Form4 : Form
    {
        public Form4()
        {
            InitializeComponent();
        }
        private void back_click(object sender, EventArgs e)
        {
            // Ctrl+C only hid the board, so it comes back with its cards as they were.
            Application.OpenForms["Form1"].Show();
            Close();
        }
        private void end_click(object sender, EventArgs e)
        {
            Application.Exit();
        }
    }
}
