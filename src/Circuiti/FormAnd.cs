/*
 * Runs a drag-and-drop lesson on AND circuits: the user drags one of four car pictures onto two
 * "Stop!" boxes, and at each box a yes/no question sets one switch picture on or off. The lamp
 * picture lights only when the second answer is yes while the first switch is still on. The
 * constructor builds the box rectangles and regions, shuffles carSlots to choose start positions,
 * creates the pieces, then shows all switches and the lamp as off. MouseDown picks a piece with
 * CheckBounds, MouseMove drags it, and MouseUp tests one reference point against the three
 * regions. The shared fields selectedIndex and initCar carry state between these handlers.
 */
using System;

using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Circuiti
{
    public class FormAnd : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.PictureBox pieceBox;
        private System.Windows.Forms.Panel panelAND;
        private System.Windows.Forms.PictureBox picInt1;
        private System.Windows.Forms.PictureBox picInt2;
        private System.Windows.Forms.PictureBox picPila;
        private System.Windows.Forms.PictureBox picLamp;
        Image lampAccesa ;
        Image lampSpenta ;
        Image intAcceso ;
        Image intSpento ;
        private Random myRandom = new Random();
        /// <summary>
        /// Index into chessPieces of the piece being dragged, or -1 when none; MouseDown sets it,
        /// MouseUp clears it.
        /// </summary>
        private int selectedIndex = -1;
        /// <summary>
        /// Holds ChessPiece objects, read back through GetPiece's cast; paint code expects four
        /// entries here.
        /// </summary>
        private ArrayList chessPieces = new ArrayList();
        private string MyDir = Application.StartupPath;
        /// <summary>
        /// Permutation of 0..3; entry i times 190 gives the starting x of piece i.
        /// </summary>
        int[] carSlots;
        /// <summary>
        /// pieceBox fills the client area from (0,0), so these rectangles share coordinates with
        /// piece bounds. The form paints them, and their regions are used for hit tests.
        /// </summary>
        Rectangle stop0;
        Rectangle stop1;
        /// <summary>
        /// Strip across the full form width and the top 200 pixels; a car dropped here ends a run.
        /// </summary>
        Rectangle finale;
        Region regione0;
        Region regione1;
        Region regione2;


        private class picCollection
        {
            internal Image myImage;
            internal Image myImage2;
            internal float myX;
            internal float myY;
            internal float myScale;
            internal float myDepth;
            public picCollection() { }

        }
        /// <summary>
        /// False at start and after a car reaches the top strip; the next mouse press then sets
        /// both switches and the lamp back to off.
        /// </summary>
        bool initCar = false;


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAnd));
            this.pieceBox = new System.Windows.Forms.PictureBox();
            this.panelAND = new System.Windows.Forms.Panel();
            this.picInt1 = new System.Windows.Forms.PictureBox();
            this.picInt2 = new System.Windows.Forms.PictureBox();
            this.picPila = new System.Windows.Forms.PictureBox();
            this.picLamp = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pieceBox)).BeginInit();
            this.panelAND.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInt1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInt2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPila)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLamp)).BeginInit();
            this.SuspendLayout();
            // 
            // pieceBox
            // 
            this.pieceBox.BackColor = System.Drawing.Color.Transparent;
            this.pieceBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pieceBox.Location = new System.Drawing.Point(0, 0);
            this.pieceBox.Name = "pieceBox";
            this.pieceBox.Size = new System.Drawing.Size(910, 664);
            this.pieceBox.TabIndex = 10;
            this.pieceBox.TabStop = false;
            this.pieceBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pieceBox_MouseMove);
            this.pieceBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pieceBox_MouseDown);
            this.pieceBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pieceBox_Paint);
            this.pieceBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pieceBox_MouseUp);
            // 
            // panelAND
            // 
            this.panelAND.BackColor = System.Drawing.Color.Black;
            this.panelAND.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelAND.Controls.Add(this.picInt1);
            this.panelAND.Controls.Add(this.picInt2);
            this.panelAND.Controls.Add(this.picPila);
            this.panelAND.Controls.Add(this.picLamp);
            this.panelAND.Location = new System.Drawing.Point(32, 292);
            this.panelAND.Name = "panelAND";
            this.panelAND.Size = new System.Drawing.Size(148, 172);
            this.panelAND.TabIndex = 14;
            this.panelAND.Paint += new System.Windows.Forms.PaintEventHandler(this.panelAND_Paint);
            // 
            // picInt1
            // 
            this.picInt1.Image = ((System.Drawing.Image)(resources.GetObject("picInt1.Image")));
            this.picInt1.Location = new System.Drawing.Point(24, 97);
            this.picInt1.Name = "picInt1";
            this.picInt1.Size = new System.Drawing.Size(20, 30);
            this.picInt1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picInt1.TabIndex = 12;
            this.picInt1.TabStop = false;
            // 
            // picInt2
            // 
            this.picInt2.Image = ((System.Drawing.Image)(resources.GetObject("picInt2.Image")));
            this.picInt2.Location = new System.Drawing.Point(24, 46);
            this.picInt2.Name = "picInt2";
            this.picInt2.Size = new System.Drawing.Size(20, 30);
            this.picInt2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picInt2.TabIndex = 11;
            this.picInt2.TabStop = false;
            // 
            // picPila
            // 
            this.picPila.Image = global::Circuiti.Properties.Resources.pila;
            this.picPila.Location = new System.Drawing.Point(99, 106);
            this.picPila.Name = "picPila";
            this.picPila.Size = new System.Drawing.Size(30, 39);
            this.picPila.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picPila.TabIndex = 11;
            this.picPila.TabStop = false;
            // 
            // picLamp
            // 
            this.picLamp.Image = global::Circuiti.Properties.Resources.accesa;
            this.picLamp.Location = new System.Drawing.Point(102, 3);
            this.picLamp.Name = "picLamp";
            this.picLamp.Size = new System.Drawing.Size(25, 31);
            this.picLamp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLamp.TabIndex = 11;
            this.picLamp.TabStop = false;
            // 
            // FormAnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Circuiti.Properties.Resources.img103;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ClientSize = new System.Drawing.Size(910, 664);
            this.Controls.Add(this.panelAND);
            this.Controls.Add(this.pieceBox);
            this.Name = "FormAnd";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Circuito \"AND\"";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormAnd_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pieceBox)).EndInit();
            this.panelAND.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picInt1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInt2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPila)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLamp)).EndInit();
            this.ResumeLayout(false);

        }


        public FormAnd()
        {
            this.InitializeComponent();
            stop0 = new Rectangle(450, 410, 200, 100);
            regione0 = new Region(stop0);
            stop1 = new Rectangle(232, 280, 200, 100);
            regione1 = new Region(stop1);
            // Uses this.Width, the outer width, so it is read after InitializeComponent has sized
            // the form.
            finale = new Rectangle(new Point(0, 0), new Size(this.Width, 200));
            regione2 = new Region(finale);
            carSlots = new int[4];

            // Starting from 0..3 and only swapping keeps a permutation, so no two pieces share a
            // slot; e.g. {2,0,3,1} places pieces at x 380, 0, 570, 190.
            for (int j = 0; j < 4; j++) carSlots[j] = j;
            Shuffle(4);
            // Must follow Shuffle, because ResetBoard reads carSlots for positions.
            ResetBoard();
            lampAccesa = Circuiti.Properties.Resources.accesa;
            lampSpenta = Circuiti.Properties.Resources.spenta;
            intAcceso = Circuiti.Properties.Resources.acceso;
            intSpento = Circuiti.Properties.Resources.spento;
            // Replaces the designer images so the circuit starts with everything off.
            picLamp.Image = lampSpenta;
            picInt1.Image=intSpento;
            picInt2.Image=intSpento;
            Invalidate();

        }

        /// <summary>
        /// Swaps each of the first num entries with a random one, so num must not exceed
        /// carSlots.Length, which is 4.
        /// </summary>
        public void Shuffle(int num)
        // Shuffles the array into a random order.
        {
            // Next(num) returns 0..num-1, so each swap stays inside the first num slots.
            Random rnd = new Random();
            for (int i = 0; i < num; i++)
            {
                int rndNum = rnd.Next(num);
                int tempVal = carSlots[i];
                carSlots[i] = carSlots[rndNum];
                carSlots[rndNum] = tempVal;
            }
        }
        private void ResetBoard()
        // Clear the list of ChessPiece graphic objects and initialize a new
        // collection of ChessPieces.
        {
            ChessPiece p;
            Random myOtherRandom = new Random();
            chessPieces.Clear();
            // Loads one of MyCars0..MyCars3 from the Files/Images/auto folder under the start
            // directory, picked at random; all four pieces get the same bitmap.
            Bitmap bm = (Bitmap)Image.FromFile(string.Format("{0}/Files/Images/auto/MyCars{1}.png", Application.StartupPath, myOtherRandom.Next(4)));

            for (int i = 0; i < 4; i++)

            {
                // Pieces sit 150 pixels above the form's bottom edge, at x 0, 190, 380 or 570
                // depending on the slot.
                p = new ChessPiece(i, 190 * carSlots[i], this.Height - 150, bm);
                chessPieces.Add(p);

            }
            bm.Dispose();

        }


        private void DrawPicture(Graphics gLeft, picCollection myP)
        {
            // Draws at (myX, myY) scaled by myScale; a 100x50 image with scale 0.5 is drawn 50x25.
            gLeft.DrawImage(myP.myImage, myP.myX, myP.myY, myP.myImage.Width * myP.myScale, myP.myImage.Height * myP.myScale);
        }
        private void FormAnd_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics formGraphics = e.Graphics;
            // Redraws both stop boxes and their labels on each form repaint, and disposes the pens
            // and font afterwards.
            Pen myPen = new Pen(Brushes.Red, 2);
            formGraphics.DrawRectangle(myPen, stop0);
            Font drawFont = new Font("Arial", 24);
            formGraphics.DrawString("Stop!", drawFont, Brushes.Blue, stop0);
            myPen.Dispose();
            myPen = new Pen(Brushes.Green, 2);

            formGraphics.DrawRectangle(myPen, stop1);
            formGraphics.DrawString("Stop!", drawFont, Brushes.Red, stop1);
            myPen.Dispose();
            drawFont.Dispose();
        }


        private void pieceBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws pieces in list order, so higher indexes paint over lower ones.
            for (int i = 0; i < 4; i++)
                GetPiece(i).Draw(e.Graphics);
        }
        private ChessPiece GetPiece(int i)
        {
            return (ChessPiece)chessPieces[i];
        }

        private int CheckBounds(Point point, int exclude)
        // returns the index of the piece containing point.  If exclude is zero
        // or greater, we don't choose exclude so that illegal moves can be
        // undone.
        {
            for (int i = 0; i < chessPieces.Count; i++)
            {
                Rectangle r = GetPiece(i).GetBounds();
                // The first piece in list order whose bounds hold the point wins; passing -1 as
                // exclude skips nothing.
                if (r.Contains(point) && i != exclude)
                    return i;
            }
            return -1;
        }

        private void pieceBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        // This method allows the users to select the chess piece that they
        // want to move by clicking on it.
        {
            if (!initCar)
            {
                picInt1.Image = intSpento;
                picInt2.Image = intSpento;
                picLamp.Image = lampSpenta;
                initCar = true;
            }

            // A press that misses every piece leaves -1, so MouseMove and MouseUp ignore the drag.
            selectedIndex = CheckBounds(new Point(e.X, e.Y), -1);

            pieceBox.Cursor = System.Windows.Forms.Cursors.Hand;
        }
        private void pieceBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (selectedIndex > -1)
            {
                // Pointer position minus (90, 60); a pointer at (300, 400) passes (210, 340).
                // Refresh repaints at once so the car follows the mouse.
                GetPiece(selectedIndex).SetLocation(e.X - 90, e.Y - 60);

                pieceBox.Refresh();
            }
        }
        private void pieceBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pieceBox.Cursor = System.Windows.Forms.Cursors.Default;
            if (selectedIndex > -1)
            {
                // The hit point is the piece's top-left plus (25, 30). Bounds at (440, 390) give
                // (465, 420), which lies inside stop0 (x 450..650, y 410..510).
                Rectangle bounds = GetPiece(selectedIndex).GetBounds();

                int xRef = bounds.X;
                int yRef = bounds.Y;

                // The three regions do not overlap, so at most one of these blocks runs for a
                // given drop.
                if (regione0.IsVisible(new Point(xRef + 25, yRef + 30)))
                {
                    string message = "C'è almeno un bambino a bordo?";
                    string caption = "1° STOP";
                    System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.YesNo;
                    DialogResult result;
                    result = System.Windows.Forms.MessageBox.Show(this, message, caption, buttons);
                    string finalMessage = "Puoi parcheggiare nel BOSCO";
                    // The first stop only sets switch 1; the lamp stays off whichever answer is
                    // given.
                    if (result == DialogResult.Yes)
                    {
                        picInt1.Image = intAcceso;
                        picLamp.Image = lampSpenta;
                        finalMessage = "Puoi andare verso il BOSCO";

                    }
                    else
                    {
                        picInt1.Image = intSpento;
                        picLamp.Image = lampSpenta;
                        finalMessage = "Fermati nel PARCHEGGIO\ne vai a piedi nel BOSCO";
                    }
                    MessageBox.Show(finalMessage);

                }
                if (regione1.IsVisible(new Point(xRef + 25, yRef + 30)))
                {
                    string message = "Motore ecologico?";
                    string caption = "2° STOP";
                    System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.YesNo;
                    DialogResult result;
                    result = System.Windows.Forms.MessageBox.Show(this, message, caption, buttons);
                    string finalMessage = "Vai verso il BOSCO";
                    if (result == DialogResult.Yes)
                    {
                        picInt2.Image = intAcceso;
                        // This is the AND: the lamp lights only if switch 1 still shows the on
                        // image from a yes at the first stop. A yes here after a no there gives
                        // the warning message.
                        if (picInt1.Image.Equals(intAcceso) && picInt2.Image.Equals(intAcceso))
                        {
                            picLamp.Image = lampAccesa;
                            finalMessage = "Puoi parcheggiare nel BOSCO";
                        }
                        else
                        {
                            picLamp.Image = lampSpenta;
                            finalMessage = "Non fare il furbo:\nVai nel Parcheggio!";
                        }
                    }
                    else
                    {
                        picInt2.Image = intSpento;
                        picLamp.Image = lampSpenta;
                        finalMessage = "Fermati nel PARCHEGGIO\ne vai a piedi nel BOSCO";
                    }
                    MessageBox.Show(finalMessage);

                }
                // Reaching the top strip ends the run; the next press resets the circuit.
                if (regione2.IsVisible(new Point(xRef + 25, yRef + 30)))
                {
                    initCar = false;
                }


                selectedIndex = -1;
                pieceBox.Invalidate();
            }
        }

        /// <summary>
        /// The wires are computed from the picture boxes' positions, so moving a box in the
        /// designer moves its wires. A red line joins the lamp's bottom centre to the battery top,
        /// and blue lines route through the two switch columns and back to the battery.
        /// </summary>
        private void panelAND_Paint(object sender, PaintEventArgs e)
        {
            Graphics formGraphics = e.Graphics;
            Pen myPen = new Pen(Brushes.Red, 3);
            formGraphics.DrawLine(myPen, new Point(picLamp.Left + picLamp.Width / 2, picLamp.Top+ picLamp.Height), new Point(picPila.Left + picPila.Width / 2, picPila.Top));
            myPen.Dispose();
            myPen = new Pen(Brushes.Blue, 3);
            formGraphics.DrawLine(myPen, new Point(picLamp.Left , picLamp.Top + picLamp.Height-6), new Point(picInt1.Left + picInt1.Width / 2, picLamp.Top + picLamp.Height-6));
            formGraphics.DrawLine(myPen, new Point(picInt1.Left + picInt1.Width / 2, picLamp.Top + picLamp.Height - 6), new Point(picInt1.Left + picInt1.Width / 2, picInt1.Top));
            formGraphics.DrawLine(myPen, new Point(picInt2.Left + picInt2.Width / 2, picLamp.Top + picLamp.Height - 6), new Point(picInt2.Left + picInt2.Width / 2, picInt1.Top));
            formGraphics.DrawLine(myPen, new Point(picInt1.Left + picInt1.Width / 2, picInt2.Top + picInt2.Height), new Point(picInt1.Left + picInt1.Width / 2, picPila.Top + picPila.Height));
            formGraphics.DrawLine(myPen, new Point(picInt2.Left + picInt2.Width / 2, picInt2.Top + picInt2.Height), new Point(picInt2.Left + picInt2.Width / 2, picPila.Top + picPila.Height));
            formGraphics.DrawLine(myPen, new Point(picPila.Left + picPila.Width / 2, picPila.Top + picPila.Height), new Point(picInt1.Left + picInt1.Width / 2, picPila.Top + picPila.Height));
            myPen.Dispose();

        }

    }

}
