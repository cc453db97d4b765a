/*
 * Presenter for the advanced import form that also decides how the form's window is hosted.
 * GetSmartPartInfo creates the requested smart part info type and, for a DockManagerSmartPartInfo,
 * makes it a floating window with the import manager title, a 1060 by 620 size and location
 * 100,100. Closing the view just calls CloseView.
 */
using DevExpress.XtraBars.Docking;
using CABDevExpress.SmartPartInfos;
using LANNOLOR.Amelia.Infrastructure.Interface;
using LANNOLOR.Amelia.Tools.ImportUI.Properties;
using System.Drawing;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANNOLOR.Amelia.Tools.ImportUI
{
    public class AdvanceImportFormPresenter : Presenter<IAdvanceImportForm>
    {
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public override void OnCloseView()
        {
            CloseView();
        }

        internal ISmartPartInfo GetSmartPartInfo(System.Type smartPartInfoType)
        {
            // The as cast yields null for any type that is not a DockManagerSmartPartInfo, and
            // that null is returned with no settings applied.
            DockManagerSmartPartInfo smartPartInfo = System.Activator.CreateInstance(smartPartInfoType) as DockManagerSmartPartInfo;

            if (smartPartInfo != null)
            {
                smartPartInfo.Title = Resources.Advanced_ImportManager;
                smartPartInfo.Dock = DockingStyle.Float;
                smartPartInfo.FloatSize = new Size(1060, 620);
                smartPartInfo.FloatLocation = new Point(100, 100);

            }

            return smartPartInfo;
        }
    }
}
