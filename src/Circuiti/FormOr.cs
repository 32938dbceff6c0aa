/*
 * A Windows Forms window where four car images can be dragged over a board. Dropping a car on
 * either of two "Stop!" rectangles asks a yes/no question and sets a switch and a lamp in a small
 * circuit panel. The lamp ends up lit when either switch is on. The constructor builds the drop
 * regions, shuffles the car slots and calls ResetBoard; after that, the mouse handlers drive a
 * drag that shares selectedIndex and the initCar flag. Any key press rebuilds the board.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Circuiti
{
	public class FormOr : System.Windows.Forms.Form
	{
		private System.Random myRandom = new Random();
		/// <summary>
		/// Index into chessPieces of the car being dragged; -1 means none, and MouseMove and
		/// MouseUp check for that before touching a piece.
		/// </summary>
		private int selectedIndex = -1;
		/// <summary>
		/// Holds the ChessPiece objects; ResetBoard always fills it with four, and pieceBox_Paint
		/// reads indices 0–3 directly.
		/// </summary>
		private ArrayList chessPieces = new ArrayList();
		private string MyDir = Application.StartupPath; 
		private System.ComponentModel.IContainer components;


		#region Codice generato dal Progettista Windows Form


		#region Archi Ulteriori
		private System.Windows.Forms.PictureBox pieceBox;

		private System.Windows.Forms.Panel panelOR;
		private System.Windows.Forms.PictureBox picPila;
		private System.Windows.Forms.PictureBox picLamp;
		private System.Windows.Forms.PictureBox picInt1;
		private System.Windows.Forms.PictureBox picInt2;

		#endregion

		private class picCollection   
		{
			internal Image myImage;
			internal Image   myImage2;         
			internal float myX;
			internal float myY;
			internal float myScale;
			internal float myDepth;
		}
		public FormOr()
		{
			// Richiesto per il supporto del designer di Windows Form
			InitializeComponent();

			// These rectangles are in form coordinates; pieceBox is docked Fill at (0,0), so its
			// mouse coordinates line up with them. The regions built from them are the hit tests
			// used in MouseUp.
			stop0 = new Rectangle(580, 450, 200, 100);
			regione0 = new Region(stop0);
			stop1 = new Rectangle(600, 250, 200, 100);
			regione1 = new Region(stop1);
			// The strip covers the top 200 pixels across the form's width; dropping a car there
			// clears initCar.
			finale = new Rectangle(new Point(0,0), new Size(this.Width,200));
			regione2 = new Region(finale);

			// carSlots starts as the identity 0,1,2,3 and Shuffle then permutes it.
			carSlots = new int[4];

			for(int m=0; m<4; m++){ carSlots[m] = m; }

			// ResetBoard reads carSlots, so the slots must be shuffled before it runs.
			Shuffle(4);

			ResetBoard();
			
			// Kept in fields so every later assignment reuses the same instances.
			lampAccesa = global::Circuiti.Properties.Resources.accesa;
			lampSpenta = global::Circuiti.Properties.Resources.spenta;

			intAcceso = global::Circuiti.Properties.Resources.acceso;
			intSpento = global::Circuiti.Properties.Resources.spento;

			// Start with the lamp and both switches off, overriding the designer's images.
			picLamp.Image = lampSpenta;
			picInt1.Image = intSpento;
			picInt2.Image = intSpento;
			
			this.Invalidate();

		}


		private Image lampAccesa;
		private Image lampSpenta;
		private Image intAcceso;
		private Image intSpento;
        private int[] carSlots;
		private Rectangle stop0;
		private Rectangle stop1;
		private Rectangle finale;
		private Region regione0;
		private Region regione1;
		private Region regione2;


		/// <summary>
		/// For each i below num, swaps carSlots[i] with a random index in [0,num), so the first num
		/// entries stay a permutation of themselves; num must not exceed carSlots.Length. Example:
		/// {0,1,2,3} with i=0, r=2 becomes {2,1,0,3}.
		/// </summary>
		public void Shuffle(int num)
		{
			Random random = new Random();
			for(int i = 0; i < num; i++)
			{
				int r = random.Next(num);				
				int temp = carSlots[i];
				carSlots[i] = carSlots[r];
				carSlots[r] = temp;
				
			}
		}
		
		/// <summary>
		/// Rebuilds all four pieces at y = Height-150. All four share one picture, MyCars0 to
		/// MyCars3.png under the startup folder, chosen by rand.Next(4).
		/// </summary>
		void ResetBoard() {

			ChessPiece thePiece;
			Random rand = new Random();

			chessPieces.Clear();

			Image myImage = Image.FromFile(string.Format(@"{0}/Files/Images/auto/MyCars{1}.png",Application.StartupPath,rand.Next(4)));
				
			for (int i=0; i < 4; i++) 
			{
				// Each car takes a shuffled slot 0–3 in carSlots, giving x positions of 0, 190, 380
				// or 570.
				thePiece = new ChessPiece(i, 190*(carSlots[i]), this.Height-150, (Bitmap)myImage);
				chessPieces.Add(thePiece);

			}
			myImage.Dispose();
		}

		/// <summary> 
		/// Pulire le risorse in uso.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Codice generato da Progettazione Win Form
		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOr));
            this.pieceBox = new System.Windows.Forms.PictureBox();
            this.panelOR = new System.Windows.Forms.Panel();
            this.picInt1 = new System.Windows.Forms.PictureBox();
            this.picInt2 = new System.Windows.Forms.PictureBox();
            this.picPila = new System.Windows.Forms.PictureBox();
            this.picLamp = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pieceBox)).BeginInit();
            this.panelOR.SuspendLayout();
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
            this.pieceBox.Size = new System.Drawing.Size(1005, 734);
            this.pieceBox.TabIndex = 9;
            this.pieceBox.TabStop = false;
            this.pieceBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pieceBox_MouseMove);
            this.pieceBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pieceBox_MouseDown);
            this.pieceBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pieceBox_Paint);
            this.pieceBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pieceBox_MouseUp);
            // 
            // panelOR
            // 
            this.panelOR.BackColor = System.Drawing.Color.Black;
            this.panelOR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelOR.Controls.Add(this.picInt1);
            this.panelOR.Controls.Add(this.picInt2);
            this.panelOR.Controls.Add(this.picPila);
            this.panelOR.Controls.Add(this.picLamp);
            this.panelOR.Location = new System.Drawing.Point(12, 318);
            this.panelOR.Name = "panelOR";
            this.panelOR.Size = new System.Drawing.Size(153, 179);
            this.panelOR.TabIndex = 10;
            this.panelOR.Paint += new System.Windows.Forms.PaintEventHandler(this.panelOR_Paint);
            // 
            // picInt1
            // 
            this.picInt1.Image = ((System.Drawing.Image)(resources.GetObject("picInt1.Image")));
            this.picInt1.Location = new System.Drawing.Point(20, 63);
            this.picInt1.Name = "picInt1";
            this.picInt1.Size = new System.Drawing.Size(22, 33);
            this.picInt1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picInt1.TabIndex = 12;
            this.picInt1.TabStop = false;
            // 
            // picInt2
            // 
            this.picInt2.Image = ((System.Drawing.Image)(resources.GetObject("picInt2.Image")));
            this.picInt2.Location = new System.Drawing.Point(62, 63);
            this.picInt2.Name = "picInt2";
            this.picInt2.Size = new System.Drawing.Size(22, 33);
            this.picInt2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picInt2.TabIndex = 11;
            this.picInt2.TabStop = false;
            // 
            // picPila
            // 
            this.picPila.Image = global::Circuiti.Properties.Resources.pila;
            this.picPila.Location = new System.Drawing.Point(113, 123);
            this.picPila.Name = "picPila";
            this.picPila.Size = new System.Drawing.Size(30, 39);
            this.picPila.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picPila.TabIndex = 11;
            this.picPila.TabStop = false;
            // 
            // picLamp
            // 
            this.picLamp.Image = global::Circuiti.Properties.Resources.accesa;
            this.picLamp.Location = new System.Drawing.Point(116, 17);
            this.picLamp.Name = "picLamp";
            this.picLamp.Size = new System.Drawing.Size(25, 31);
            this.picLamp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLamp.TabIndex = 11;
            this.picLamp.TabStop = false;
            // 
            // FormOr
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ClientSize = new System.Drawing.Size(1005, 734);
            this.Controls.Add(this.panelOR);
            this.Controls.Add(this.pieceBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FormOr";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Circuito \"OR\"";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormOr_Paint);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormOr_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormOr_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pieceBox)).EndInit();
            this.panelOR.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picInt1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInt2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPila)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLamp)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion


		#endregion
        
		/// <summary>
		/// Stop0 is outlined in red with blue text, and stop1 in green with red text.
		/// </summary>
		private void FormOr_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{			
			Graphics g = e.Graphics;

			Pen pen = new Pen(Brushes.Red, 2);
			
			g.DrawRectangle(pen, stop0);

			Font myFont = new Font("Arial",24);
			g.DrawString("Stop!",myFont,Brushes.Blue,stop0);

			pen.Dispose();
			pen = new Pen(Brushes.Green, 2);

			g.DrawRectangle(pen, stop1);

			g.DrawString("Stop!",myFont,Brushes.Red,stop1);
			pen.Dispose();
			myFont.Dispose();

		}
				
		private void pieceBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e) 
		{
			ChessPiece chessPiece;

			// Assumes exactly four pieces, as ResetBoard guarantees.
			for (int i=0; i < 4; ++i) {
				chessPiece = GetPiece(i);
				chessPiece.Draw(e.Graphics);
			}
		}

		private ChessPiece GetPiece(int i) 
		{
			return (ChessPiece) chessPieces[i]; 
		}

		/// <summary>
		/// Returns the lowest index whose bounds contain the point, skipping exclude, or -1 if
		/// none; where cars overlap, the lower index wins.
		/// </summary>
		private int CheckBounds(Point point, int exclude) 
		{
			Rectangle checkBounds;

			for (int i=0; i < chessPieces.Count; ++i) 
			{
				checkBounds = GetPiece(i).GetBounds();

				if (checkBounds.Contains(point) && (i != exclude)) 
				{
					return i;
				}
			}
			return -1;
		}

		private void pieceBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) 
		{

			// A press on empty space yields -1, so the drag handlers then do nothing.
			selectedIndex = CheckBounds(new Point(e.X, e.Y), -1);
			pieceBox.Cursor = Cursors.Hand;

			// The first press after start, or after a car reached the top strip, turns both
			// switches and the lamp off; later presses keep the circuit as the stops left it.
			if(initCar == false)
			{
				picInt1.Image = intSpento;
				picInt2.Image = intSpento;
				picLamp.Image = lampSpenta;	

				initCar = true;

			}


		}

		/// <summary>
		/// False means the next mouse press resets the circuit images.
		/// </summary>
		private bool initCar = false;

		private void pieceBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) 
		{

			if (selectedIndex > -1) 
			{ 

				// The piece is placed 90,60 up-left of the cursor; Refresh repaints immediately
				// rather than waiting.
				GetPiece(selectedIndex).SetLocation(e.X-90,e.Y-60);
				pieceBox.Refresh();

			}
		}

		private void pieceBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) 
		{			
			
			pieceBox.Cursor = Cursors.Default;

			if (selectedIndex > -1) 
			{ 
				Rectangle bounds;

				bounds = GetPiece(selectedIndex).GetBounds();

				int myX = bounds.X;
				int myY = bounds.Y;

				// The test point is (X+25, Y+30) from the piece's top-left, not the cursor.
				// Example: bounds at (570,430) test (595,460), which is inside stop0 (x 580–780, y
				// 450–550).
				if(regione0.IsVisible(new Point(myX+25, myY+30)) == true)
				{
					string message = "C'è almeno un bambino a bordo?";
					string caption = "1° STOP";
					MessageBoxButtons buttons = MessageBoxButtons.YesNo;
					DialogResult result;

					// Displays the MessageBox.
					result = MessageBox.Show(this, message, caption, buttons);
					string finalMessage;
			
					// Yes turns switch 1 and the lamp on; No turns both off.
					if(result == DialogResult.Yes) 
					{
						picInt1.Image = intAcceso;
						picLamp.Image = lampAccesa;
						panelOR.Invalidate();
						finalMessage = "Puoi parcheggiare nel BOSCO";
					}
					else 
					{
						picInt1.Image = intSpento;
						picLamp.Image = lampSpenta;
						finalMessage = "Vai verso il PARCHEGGIO";

					}

				

					MessageBox.Show(finalMessage);
				}

				
				// Stop1 spans y 250–350 and stop0 spans 450–550, so one drop can trigger at most
				// one of the two questions.
				if(regione1.IsVisible(new Point(myX+25, myY+30)) == true)
				{
					string message = "Motore ecologico?";
					string caption = "2° STOP";
					MessageBoxButtons buttons = MessageBoxButtons.YesNo;
					DialogResult result;

					// Displays the MessageBox.
					result = MessageBox.Show(this, message, caption, buttons);

					string finalMessage;

					// Yes lights switch 2 and the lamp; No turns them off unless switch 1 is still
					// on.
					if(result == DialogResult.Yes) 
					{
						picInt2.Image = intAcceso;
						picLamp.Image = lampAccesa;
						finalMessage = "Puoi parcheggiare nel BOSCO";
					}
					else 
					{
						picInt2.Image = intSpento;
						picLamp.Image = lampSpenta;

						// This compares Image references, so it relies on the exact intAcceso
						// instance assigned at the first stop. Either switch being on is enough to
						// light the lamp and park in the woods.
						if(picInt1.Image == intAcceso)
						{
							picLamp.Image = lampAccesa;
							finalMessage = "Puoi comunque parcheggiare nel BOSCO";
						}
						else
						{
							finalMessage = "Fermati nel PARCHEGGIO\ne vai a piedi nel BOSCO";
						}
					}

					MessageBox.Show(finalMessage);


				}

				// Reaching the top strip re-arms the circuit reset for the next press.
				if(regione2.IsVisible(new Point(myX+25, myY+30)) == true)
				{
					initCar = false;					
				}
	

				// Ends the drag so further mouse moves leave the piece alone.
				selectedIndex = -1; 
				pieceBox.Invalidate();
			
			}
		}

		private void panelOR_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			Pen pen = new Pen(Brushes.Red, 3);
			g.DrawLine(pen,new Point(picLamp.Left+picLamp.Width/2, picLamp.Top+picLamp.Height), new Point(picPila.Left+picPila.Width/2,picPila.Top));

			pen.Dispose();
			pen = new Pen(Brushes.Blue, 3);
			g.DrawLine(pen, new Point(picLamp.Left,picLamp.Top+picLamp.Height-6), new Point(picInt1.Left+picInt1.Width/2, picLamp.Top+picLamp.Height-6));
			g.DrawLine(pen, new Point(picInt1.Left+picInt1.Width/2,picLamp.Top+picLamp.Height-6), new Point(picInt1.Left+picInt1.Width/2, picInt1.Top));
			g.DrawLine(pen, new Point(picInt2.Left+picInt2.Width/2,picLamp.Top+picLamp.Height-6), new Point(picInt2.Left+picInt2.Width/2, picInt1.Top));

			g.DrawLine(pen, new Point(picInt1.Left+picInt1.Width/2, picInt2.Top+picInt2.Height), new Point(picInt1.Left+picInt1.Width/2, picPila.Top+picPila.Height));
			g.DrawLine(pen, new Point(picInt2.Left+picInt2.Width/2, picInt2.Top+picInt2.Height), new Point(picInt2.Left+picInt2.Width/2, picPila.Top+picPila.Height));
			g.DrawLine(pen, new Point(picPila.Left+picPila.Width/2,picPila.Top+picPila.Height), new Point(picInt1.Left+picInt1.Width/2, picPila.Top+picPila.Height));
			pen.Dispose();

		}

		private void FormOr_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
                        
			// F10 also shows a message, and then it falls through to the same reset as every other
			// key.
			if(e.KeyCode == Keys.F10)
			{
				MessageBox.Show("Brave!");
			}

			// Any key resets and repaints the board. carSlots is not reshuffled, so the cars return
			// to the same slots, though the image may change.
			ResetBoard();
			pieceBox.Invalidate();
		}

		private void FormOr_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
            if (e.Equals(Keys.F10))
            {
                MessageBox.Show("Brave!");
            }

        }

	}
}
