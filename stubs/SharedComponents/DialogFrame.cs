/*
 * Part of the stand-ins for the shell's dialogs (FolderBrowserDialogEx, ExpressionEditorForm): the frame
 * that their plain dialogs share.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOLOR.Amelia.SharedComponents
{
    internal static class DialogFrame
    {
        /// <summary>
        /// Gives a dialog its title and size, and returns its button row: OK calls accept (which closes the
        /// dialog only when it sets DialogResult), Cancel closes it, and one more button of the dialog's own.
        /// </summary>
        public static FlowLayoutPanel Setup(Form form, string title, Size size, Action accept, Button extraButton)
        {
            form.Text = title;
            form.Size = size;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;

            var okButton = new Button { Text = "OK" };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            okButton.Click += (s, e) => accept();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton, extraButton });
            form.AcceptButton = okButton;
            form.CancelButton = cancelButton;
            return buttons;
        }
    }
}
