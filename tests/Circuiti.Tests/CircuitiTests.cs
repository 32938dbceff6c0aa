/*
 * Tests drive the Intro, FormOr and FormAnd windows directly. Open creates and shows a form; Field
 * reads its private members through reflection; Raise invokes a control's protected On... handlers
 * to feed it mouse and key input. During a drag, a timer answers each modal box that the
 * synchronous mouse handlers open, and Drag counts those boxes. AssertPanel compares the panel
 * pictures with the form's image fields by reference, and CloseForms disposes the open forms after
 * each test so that the Application.OpenForms lookups in one test never see forms left over from
 * an earlier one.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace Circuiti.Tests
{
    /// <summary>
    /// Drives the program's real forms under Xvfb. Input goes through the controls' own On...
    /// methods, and each question box is answered by a timer while it is open.
    /// </summary>
    [TestFixture]
    public class CircuitiTests
    {
        /// <summary>
        /// Including NonPublic lets Field read private fields and lets Raise reach protected
        /// handlers such as OnMouseDown.
        /// </summary>
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Runs NUnit in this process, so Application.StartupPath is this folder, where the build
        // copies the car pictures.
        public static int Main()
        {
            // The runner's return value becomes the process exit code.
            return NUnit.ConsoleRunner.Runner.Main(new string[] { typeof(CircuitiTests).Assembly.Location, "-domain:None", "-noresult", "-nologo" });
        }

        [TearDown]
        public void CloseForms()
        {
            // The forms are copied into an ArrayList first, because disposing a form removes it
            // from Application.OpenForms while that collection is being enumerated.
            foreach (Form form in new ArrayList(Application.OpenForms))
                form.Dispose();
        }

        static Form Open(Type type)
        {
            Form form = (Form)Activator.CreateInstance(type);
            // Show followed by DoEvents lets the form finish loading and process its pending
            // messages before a test reads its fields.
            form.Show();
            Application.DoEvents();
            return form;
        }

        static object Field(object owner, string name)
        {
            // GetField returns null for an unknown name, so a misspelled field fails here with a
            // NullReferenceException rather than a clear message.
            return owner.GetType().GetField(name, Members).GetValue(owner);
        }

        static void Raise(Control control, string method, EventArgs e)
        {
            // The handler runs synchronously, so any modal box it opens blocks this call until
            // Drag's timer closes that box.
            control.GetType().GetMethod(method, Members).Invoke(control, new object[] { e });
        }

        static Point CarCenter(Form form, int index)
        {
            object car = ((ArrayList)Field(form, "chessPieces"))[index];
            Rectangle bounds = (Rectangle)car.GetType().GetMethod("GetBounds").Invoke(car, null);
            // For bounds (10, 20, 80, 40) the centre is (10 + 40, 20 + 20) = (50, 40).
            return new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
        }

        /// <summary>The point a drop must reach so that the car's test point is the middle of the zone.</summary>
        static Point DropOn(Form form, string zone)
        {
            Rectangle r = (Rectangle)Field(form, zone);
            // For a zone at (100, 200) sized 40 by 20, the drop point is (100 + 20 + 65, 200 + 10
            // + 30) = (185, 240).
            return new Point(r.X + r.Width / 2 + 65, r.Y + r.Height / 2 + 30);
        }

        static void Press(Form form, Point at)
        {
            // Press sends only the mouse-down, and TopBandDropEndsTheRound uses it on its own to
            // start a new round.
            Raise(form.Controls["pieceBox"], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
        }

        /// <summary>
        /// Presses at from, drags to to and drops there, giving each box that opens the next answer
        /// (OK once they run out). Returns how many boxes opened.
        /// </summary>
        static int Drag(Form form, Point from, Point to, params DialogResult[] answers)
        {
            Control board = form.Controls["pieceBox"];
            Queue queue = new Queue(answers);
            int boxes = 0;
            Timer timer = new Timer();
            timer.Interval = 50;
            // The tick runs on the UI thread inside the modal box's own message loop, and setting
            // DialogResult on that box closes it. The break means each tick closes at most one
            // box.
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                    if (open.Modal)
                    {
                        // Queue is non-generic, so the dequeued object is cast back; once the
                        // answers run out, every further box gets OK.
                        open.DialogResult = queue.Count > 0 ? (DialogResult)queue.Dequeue() : DialogResult.OK;
                        boxes++;
                        break;
                    }
            };
            // The timer starts before Press so that boxes opened by the mouse-down are answered
            // too.
            timer.Start();
            Press(form, from);
            Raise(board, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
            Raise(board, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            // Boxes opened after this point would no longer be answered; DoEvents then flushes
            // pending repaints before the test asserts.
            timer.Dispose();
            Application.DoEvents();
            return boxes;
        }

        static void AssertPanel(Form form, string switch1, string switch2, string lamp)
        {
            // FormOr keeps its switches in panelOR, and every other form is assumed to use
            // panelAND.
            Control panel = form.Controls[form is FormOr ? "panelOR" : "panelAND"];
            // AreSame checks identity, so the picture box must hold the exact Image object stored
            // in the field.
            Assert.AreSame(Field(form, switch1), ((PictureBox)panel.Controls["picInt1"]).Image, "switch 1");
            Assert.AreSame(Field(form, switch2), ((PictureBox)panel.Controls["picInt2"]).Image, "switch 2");
            Assert.AreSame(Field(form, lamp), ((PictureBox)panel.Controls["picLamp"]).Image, "lamp");
        }

        [Test]
        public void IntroButtonsOpenTheCircuits()
        {
            Form intro = Open(typeof(Intro));
            ((Button)intro.Controls["button1"]).PerformClick();
            ((Button)intro.Controls["button2"]).PerformClick();
            // OpenForms is indexed by form Name, so each button must have opened its circuit form.
            Assert.IsInstanceOf<FormOr>(Application.OpenForms["FormOr"]);
            Assert.IsInstanceOf<FormAnd>(Application.OpenForms["FormAnd"]);
        }

        [Test]
        public void OrLampStaysLitWhileSwitch1IsOn()
        {
            Form form = Open(typeof(FormOr));
            // Two boxes are expected: the first is answered Yes and the second gets the default
            // OK.
            Assert.AreEqual(2, Drag(form, CarCenter(form, 0), DropOn(form, "stop0"), DialogResult.Yes));
            AssertPanel(form, "intAcceso", "intSpento", "lampAccesa");
            // Answering No for switch 2 leaves the lamp lit, because switch 1 is still on.
            Assert.AreEqual(2, Drag(form, CarCenter(form, 1), DropOn(form, "stop1"), DialogResult.No));
            AssertPanel(form, "intAcceso", "intSpento", "lampAccesa");
        }

        [Test]
        public void OrLampOffWhenBothSwitchesAreOff()
        {
            Form form = Open(typeof(FormOr));
            Drag(form, CarCenter(form, 0), DropOn(form, "stop0"), DialogResult.No);
            AssertPanel(form, "intSpento", "intSpento", "lampSpenta");
            Drag(form, CarCenter(form, 1), DropOn(form, "stop1"), DialogResult.No);
            AssertPanel(form, "intSpento", "intSpento", "lampSpenta");
        }

        [Test]
        public void AndLampNeedsBothSwitches()
        {
            Form form = Open(typeof(FormAnd));
            Assert.AreEqual(2, Drag(form, CarCenter(form, 0), DropOn(form, "stop0"), DialogResult.Yes));
            AssertPanel(form, "intAcceso", "intSpento", "lampSpenta");
            Assert.AreEqual(2, Drag(form, CarCenter(form, 1), DropOn(form, "stop1"), DialogResult.Yes));
            AssertPanel(form, "intAcceso", "intAcceso", "lampAccesa");
        }

        [Test]
        public void AndSecondStopAloneLeavesLampOff()
        {
            Form form = Open(typeof(FormAnd));
            // Car 0 is dropped on the second stop, which shows that any car can turn on either
            // switch.
            Drag(form, CarCenter(form, 0), DropOn(form, "stop1"), DialogResult.Yes);
            AssertPanel(form, "intSpento", "intAcceso", "lampSpenta");
        }

        [TestCase(typeof(FormOr))]
        [TestCase(typeof(FormAnd))]
        public void TopBandDropEndsTheRound(Type type)
        {
            Form form = Open(type);
            Drag(form, CarCenter(form, 0), DropOn(form, "stop0"), DialogResult.Yes);
            // A drop on the finale zone opens no box and leaves the panel as it was.
            Assert.AreEqual(0, Drag(form, CarCenter(form, 1), DropOn(form, "finale")));
            AssertPanel(form, "intAcceso", "intSpento", type == typeof(FormOr) ? "lampAccesa" : "lampSpenta");
            // Pressing another car after the round has ended resets both switches and the lamp to
            // off.
            Press(form, CarCenter(form, 2));
            AssertPanel(form, "intSpento", "intSpento", "lampSpenta");
        }

        [TestCase(typeof(FormOr))]
        [TestCase(typeof(FormAnd))]
        public void PressOnEmptyGroundDragsNothing(Type type)
        {
            Form form = Open(type);
            Assert.AreEqual(0, Drag(form, new Point(5, 5), DropOn(form, "stop0")));
        }

        [Test]
        public void OrKeyPutsDraggedCarBackAndRepaints()
        {
            Form form = Open(typeof(FormOr));
            Point slot = CarCenter(form, 0);
            Drag(form, slot, new Point(400, 300));
            Assert.AreNotEqual(slot, CarCenter(form, 0));
            int paints = 0;
            // The counter is attached after the drag, so it counts only the repaints caused by the
            // key press.
            form.Controls["pieceBox"].Paint += delegate { paints++; };
            Raise(form, "OnKeyDown", new KeyEventArgs(Keys.A));
            Application.DoEvents();
            Assert.AreEqual(slot, CarCenter(form, 0));
            Assert.Greater(paints, 0, "the board is repainted");
        }

        [Test]
        public void IntroResizeEndKeepsMinimumSize()
        {
            Form intro = Open(typeof(Intro));
            intro.Size = new Size(300, 200);
            // Setting Size in code does not raise ResizeEnd, so the handler is invoked directly.
            Raise(intro, "OnResizeEnd", EventArgs.Empty);
            Assert.GreaterOrEqual(intro.Width, 916);
            Assert.GreaterOrEqual(intro.Height, 692);
        }
    }
}
