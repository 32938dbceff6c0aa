/*
 * Opens the start window, whose two buttons each open a new OR or AND circuit window. It paints a
 * credit line over the background and enlarges the window to at least 916x692 when a resize ends.
 * Program.Main runs this window as the application's main form.
 */
using System;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Circuiti
{
    public class Intro : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private string MyDir = Application.StartupPath;



        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.Blue;
            this.button1.Location = new System.Drawing.Point(27, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(122, 75);
            this.button1.TabIndex = 0;
            this.button1.Text = "OR";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.ForeColor = System.Drawing.Color.Blue;
            this.button2.Location = new System.Drawing.Point(233, 23);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(121, 75);
            this.button2.TabIndex = 1;
            this.button2.Text = "AND";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Intro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Circuiti.Properties.Resources.BOSCO;
            this.ClientSize = new System.Drawing.Size(572, 483);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Name = "Intro";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Circuiti logici";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Intro_Paint);
            this.ResizeEnd += new System.EventHandler(this.Intro_ResizeEnd);
            this.ResumeLayout(false);

        }




        public Intro()
        {

            InitializeComponent();


        }

        private void Intro_SizeChanged(object sender, System.EventArgs e)
        {
        }

        private void Intro_ResizeEnd(object sender, System.EventArgs e)
        {
            // Runs only when a resize drag finishes, so it does not change the initial 572x483
            // client size.
            if (Width < 916)
                Width = 916;
            if (Height < 692)
                Height = 692;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Each click opens another independent, non-modal window.
            new FormOr().Show();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            new FormAnd().Show();
        }

        private void Intro_Paint(object sender, PaintEventArgs e)
        {
            Graphics formGraphics = e.Graphics;
            Font drawFont = new Font("Arial", 14);
            // The text wraps inside a 180x90 box whose top-left corner is at (100, 350).
            formGraphics.DrawString("Realizzato da Mario Rossi", drawFont, Brushes.Blue, new Rectangle(new Point(100, 350), new Size(180, 90)));
            drawFont.Dispose();
        }
    }
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Run returns when this window closes, which ends the application even if circuit
            // windows are still open.
            Application.Run(new Intro());
        }

    }
}
