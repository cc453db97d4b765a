/*
 * Stand-in for the CABDevExpress dock-manager workspace (CABDevExpress.Workspaces): shows each smart
 * part in a modeless floating window, titled, sized and placed by the DockManagerSmartPartInfo that the
 * smart part gives. Docking to a side is not done: every smart part floats.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CABDevExpress.SmartPartInfos;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace CABDevExpress.Workspaces
{
    /// <summary>A workspace of floating windows over an owner form.</summary>
    public class DockManagerWorkspace : IWorkspace
    {
        private readonly Form _owner;
        private readonly Dictionary<object, Form> _windows = new Dictionary<object, Form>();

        /// <summary>Makes the workspace; its windows float over the owner (which may be null).</summary>
        public DockManagerWorkspace(Form owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Shows the smart part (a Control) in a floating window, or brings its window forward. A window
        /// closed by the user disposes the smart part with it.
        /// </summary>
        public void Show(object smartPart)
        {
            Form window;
            if (!_windows.TryGetValue(smartPart, out window))
            {
                window = new Form { Owner = _owner, ShowInTaskbar = false, FormBorderStyle = FormBorderStyle.SizableToolWindow };
                var provider = smartPart as ISmartPartInfoProvider;
                var info = provider == null ? null : provider.GetSmartPartInfo(typeof(DockManagerSmartPartInfo)) as DockManagerSmartPartInfo;
                if (info != null)
                {
                    window.Text = info.Title;
                    window.StartPosition = FormStartPosition.Manual;
                    window.Size = info.FloatSize;
                    window.Location = info.FloatLocation;
                }
                var control = (Control)smartPart;
                control.Dock = DockStyle.Fill;
                window.Controls.Add(control);
                window.FormClosed += delegate { _windows.Remove(smartPart); };
                _windows.Add(smartPart, window);
            }
            window.Show();
            window.Activate();
        }

        /// <summary>Closes the window of the smart part, which disposes it.</summary>
        public void Close(object smartPart)
        {
            Form window;
            if (_windows.TryGetValue(smartPart, out window))
                window.Close();
        }
    }
}
