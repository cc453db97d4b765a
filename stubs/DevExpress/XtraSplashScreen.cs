/*
 * Stand-in for DevExpress WinForms splash screens (DevExpress.XtraSplashScreen): the wait form shown while a
 * source file loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen
{
    public static class SplashScreenManager
    {
        private static Form _waitForm;

        /// <summary>
        /// Shows a modeless wait form with the caption ("Please wait" when null) over the description, centred on the
        /// parent form (on the screen when there is none). It is painted at once, as the caller then keeps the UI
        /// thread busy. Fading is not done.
        /// </summary>
        public static void ShowDefaultWaitForm(Form parentForm, bool useFadeIn, bool useFadeOut, string caption, string description)
        {
            CloseForm(false);
            _waitForm = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Size = new Size(240, 70)
            };
            _waitForm.Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.FixedSingle,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = (caption ?? "Please wait") + Environment.NewLine + description
            });
            Rectangle area = parentForm != null ? parentForm.Bounds : Screen.PrimaryScreen.WorkingArea;
            _waitForm.Location = new Point(area.Left + (area.Width - _waitForm.Width) / 2, area.Top + (area.Height - _waitForm.Height) / 2);
            _waitForm.Show(parentForm);
            _waitForm.Refresh();
        }

        /// <summary>Closes the wait form; when none is shown, throws only if asked to.</summary>
        public static void CloseForm(bool throwExceptionIfAlreadyClosed)
        {
            if (_waitForm == null)
            {
                if (throwExceptionIfAlreadyClosed)
                    throw new InvalidOperationException("No wait form is shown.");
                return;
            }
            _waitForm.Close();
            _waitForm.Dispose();
            _waitForm = null;
        }
    }
}
