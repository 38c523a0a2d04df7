using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AT288Demo.Net;
using AT288Demo.Net.Custom;
using AT288Demo.Net.Dialog;
using AT288Reader;
using Xunit;
using static AT288.Tests.ReaderSession;

namespace AT288.Tests
{
    /// <summary>
    /// The demo program under Xvfb.
    /// </summary>
    public class DemoTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Single throws unless exactly one control anywhere below parent has that name, so a
            // renamed or duplicated control fails the test here.
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void MainWindowConnectsAndListsTheInventory()
        {
            ReaderStandIn device = StartDevice();
            MainForm form = null;
            // Set by the form's Shown event, so the test touches controls only once the handle
            // exists and Invoke can work.
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                form = new MainForm();
                form.Shown += (sender, e) => shown.Set();
                Application.Run(form);
            });
            // Windows Forms needs a single-threaded apartment for the thread that owns the form.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            try
            {
                Assert.True(shown.WaitOne(TimeSpan.FromSeconds(20)));
                // Every read and every click goes through Invoke because the controls belong to
                // the UI thread.
                Func<Func<object>, object> onUi = action => form.Invoke(action);
                onUi(() =>
                {
                    Find<TextBox>(form, "txtAddress").Text = ADDRESS;
                    Find<Button>(form, "btnConnect").PerformClick();
                    return null;
                });
                // The test expects the status to start with Activate after only the connect click.
                WaitFor(() => ((string)onUi(() => Find<Label>(form, "lblStatus").Text)).StartsWith("Activate"));

                onUi(() => { Find<Button>(form, "btnInventory").PerformClick(); return null; });
                WaitFor(() => (int)onUi(() => Find<ListBox>(form, "lstTags").Items.Count) == 3);
                onUi(() => { Find<Button>(form, "btnStop").PerformClick(); return null; });
                WaitFor(() => ((string)onUi(() => Find<Label>(form, "lblStatus").Text)).StartsWith("StopOperation"));
                Assert.Contains("3000E20000000000000000000001", (string[])onUi(() => Find<ListBox>(form, "lstTags").Items.Cast<string>().ToArray()));
            }
            finally
            {
                // Closing the form ends Application.Run, which lets Join return. form is null only
                // if the UI thread stopped before creating it.
                if (form != null) form.Invoke(new MethodInvoker(form.Close));
                ui.Join();
                device.Stop();
            }
        }

        [Fact]
        public void DialogsLetOnlyHexDigitsThroughInUpperCase()
        {
            // OnKeyPress is protected, so reflection calls it to raise KeyPress as a real key
            // would, which runs the dialogs' handlers.
            MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
            Form[] dialogs = { new SelectionMaskDialog(), new WriteMemoryDialog() };
            foreach (TextBox box in new[] { Find<TextBox>(dialogs[0], "txtMask"), Find<TextBox>(dialogs[1], "txtValue") })
            {
                // Digits, A to F and backspace pass through untouched.
                foreach (char key in "09AF\b")
                {
                    KeyPressEventArgs e = new KeyPressEventArgs(key);
                    onKeyPress.Invoke(box, new object[] { e });
                    Assert.False(e.Handled);
                    Assert.Equal(key, e.KeyChar);
                }

                // A lower-case hex digit is let through but rewritten to upper case.
                KeyPressEventArgs lower = new KeyPressEventArgs('c');
                onKeyPress.Invoke(box, new object[] { lower });
                Assert.False(lower.Handled);
                Assert.Equal('C', lower.KeyChar);

                // Non-hex letters, punctuation and space are marked handled, so the box drops
                // them.
                foreach (char key in "gZ-: ")
                {
                    KeyPressEventArgs e = new KeyPressEventArgs(key);
                    onKeyPress.Invoke(box, new object[] { e });
                    Assert.True(e.Handled);
                }
            }
            foreach (Form dialog in dialogs) dialog.Dispose();
        }

        /// <summary>
        /// Exposes the protected OnPaint so the control can paint into a bitmap without a window.
        /// </summary>
        private class PaintedProgress : ProgressControl
        {
            public void PaintOn(Graphics graphics)
            {
                OnPaint(new PaintEventArgs(graphics, ClientRectangle));
            }
        }

        [Fact]
        public void ProgressControlPaintsItsImageLeavingTheMaskColourTransparent()
        {
            Bitmap image = new Bitmap(16, 16);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.White);
                graphics.FillRectangle(Brushes.Red, 4, 4, 8, 8);
            }
            // The image is drawn centred: at (8, 8) in a 32-pixel control.
            Bitmap target = new Bitmap(32, 32);
            using (PaintedProgress progress = new PaintedProgress())
            using (Graphics graphics = Graphics.FromImage(target))
            {
                progress.ClientSize = new Size(32, 32);
                progress.Image = image;
                graphics.Clear(Color.Blue);
                progress.PaintOn(graphics);
            }

            // The red square covers image pixels 4 to 11, which land on 12 to 19 in the target, so
            // pixel 16,16 is red.
            Assert.Equal(Color.Red.ToArgb(), target.GetPixel(16, 16).ToArgb());
            // Pixel 9,9 is image pixel 1,1, which is white in the image. The blue background shows
            // through there, so white is drawn as transparent.
            Assert.Equal(Color.Blue.ToArgb(), target.GetPixel(9, 9).ToArgb());
            // Pixel 1,1 lies outside the centred image, so it keeps the background.
            Assert.Equal(Color.Blue.ToArgb(), target.GetPixel(1, 1).ToArgb());
        }
    }
}
