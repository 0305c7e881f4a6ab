namespace 意思表示
{
    partial class Form4
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.back = new System.Windows.Forms.Button();
            this.end = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.back.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.back.Location = new System.Drawing.Point(40, 40);
            this.back.Size = new System.Drawing.Size(200, 150);
            this.back.Text = "もどる";
            this.back.Click += new System.EventHandler(this.back_click);
            this.end.Font = new System.Drawing.Font("MS UI Gothic", 14F);
            this.end.Location = new System.Drawing.Point(280, 40);
            this.end.Size = new System.Drawing.Size(200, 150);
            this.end.Text = "おわる";
            this.end.Click += new System.EventHandler(this.end_click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 230);
            this.ControlBox = false;
            this.Controls.Add(this.back);
            this.Controls.Add(this.end);
            this.Name = "Form4";
            this.Text = "せんせい";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button back;
        private System.Windows.Forms.Button end;
    }
}
