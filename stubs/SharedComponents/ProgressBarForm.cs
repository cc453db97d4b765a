/*
 * Stand-in for the shell's progress window (LANNOLOR.Amelia.SharedComponents.Forms.ProgressBarForm):
 * one modeless window at a time, driven by static calls. The work runs on the UI thread, so each step
 * repaints the window itself (at most every 100 ms).
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOLOR.Amelia.SharedComponents.Forms
{
    /// <summary>A progress bar window for work that blocks the UI thread.</summary>
    public class ProgressBarForm : Form
    {
        private const int RepaintIntervalMs = 100;

        private static ProgressBarForm _current;

        private readonly Label _label = new Label { Dock = DockStyle.Top, Height = 24, AutoEllipsis = true };
        private readonly ProgressBar _progressBar = new ProgressBar { Dock = DockStyle.Top, Height = 24 };
        private readonly Stopwatch _sinceRepaint = Stopwatch.StartNew();

        private ProgressBarForm(string caption, int maximum, int step, int start)
        {
            Text = caption;
            ClientSize = new Size(360, 60);
            Padding = new Padding(8, 6, 8, 6);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            _progressBar.Maximum = maximum < 0 ? 0 : maximum;
            _progressBar.Step = step;
            _progressBar.Value = start < 0 ? 0 : System.Math.Min(start, _progressBar.Maximum);
            Controls.Add(_label);
            Controls.Add(_progressBar);
        }

        /// <summary>Shows the progress window over the owner's form, in place of any open one.</summary>
        public static void ShowProgressFrom(Control owner, string caption, int maximum, int step, int start = 0)
        {
            CloseForm();
            _current = new ProgressBarForm(caption, maximum, step, start);
            Form ownerForm = owner == null ? null : owner.FindForm();
            if (ownerForm != null)
            {
                _current.StartPosition = FormStartPosition.Manual;
                _current.Location = new Point(
                    ownerForm.Left + (ownerForm.Width - _current.Width) / 2,
                    ownerForm.Top + (ownerForm.Height - _current.Height) / 2);
                _current.Show(ownerForm);
            }
            else
            {
                _current.StartPosition = FormStartPosition.CenterScreen;
                _current.Show();
            }
            _current._Repaint();
        }

        /// <summary>Advances the bar by one step and shows the text; does nothing when no window is open.</summary>
        public static void PerformProgressStep(string text)
        {
            if (_current == null)
                return;
            _current._progressBar.PerformStep();
            _current._label.Text = text;
            if (_current._sinceRepaint.ElapsedMilliseconds >= RepaintIntervalMs)
                _current._Repaint();
        }

        /// <summary>Closes the progress window, if one is open.</summary>
        public static void CloseForm()
        {
            if (_current == null)
                return;
            ProgressBarForm form = _current;
            _current = null;
            form.Close();
            form.Dispose();
        }

        private void _Repaint()
        {
            Refresh();
            _label.Refresh();
            _progressBar.Refresh();
            _sinceRepaint.Restart();
        }
    }
}
