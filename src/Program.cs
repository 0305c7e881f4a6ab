using System;
using System.Linq;
using System.Windows.Forms;

namespace 意思表示
{
    static class Program
    {
        // 意思表示 <card folder ending with a path separator> <caption> ...
        [STAThread]
        static void Main(string[] args)
        {
            Form1 form = new Form1();
            form.name = args[0];
            form.imgname = args.Skip(1).ToArray();
            form.count = form.imgname.Length;
            Application.Run(form);
        }
    }
}
