/*
 * Stand-in for DevExpress WinForms tabs (DevExpress.XtraTab): a tab control and its pages, on the WinForms ones.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class XtraTabPage : TabPage
    {
    }
}
