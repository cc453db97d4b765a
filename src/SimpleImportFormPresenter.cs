/*
 * Presents the floating import manager window. When the view is ready, it fetches the map-view
 * accessor service from the work item's services. On close, it passes control to the base
 * presenter. It also builds the smart-part info that the shell uses to place the view as a
 * floating dock window with a fixed title, size and position.
 */
using System;
using System.Drawing;
using CABDevExpress.SmartPartInfos;
using LANNOLOR.Amelia.Tools.ImportUI.Properties;
using Microsoft.Practices.CompositeUI.SmartParts;

using LANNOLOR.Amelia.Infrastructure.Interface;
using LANNOLOR.Amelia.MapView.Interface.Services;

namespace LANNOLOR.Amelia.Tools.ImportUI
{
    ///<summary>
    /// The Presenter for the ImportForm View(UI).
    /// Any events rasied by UI will be recieved here.
    ///</summary>
    public class SimpleImportFormPresenter : Presenter<ISimpleImportForm>
    {
        /// <summary>
        /// Stays null until OnViewReady has run.
        /// </summary>
        private IMapViewAccessor _mapViewAccessor;

        ///<summary>
        /// Called by Shell/Infrastructure when the view is loading. Gets the IMapViewAccessor service.
        /// </summary>
        public override void OnViewReady()
        {
            _mapViewAccessor = WorkItem.Services.Get<IMapViewAccessor>();
            base.OnViewReady();
        }

        ///<summary>
        /// Called by Shell/Infrastructure when the view wants to close .
        /// </summary>
        public override void OnCloseView()
        {
            base.CloseView();
        }

        internal ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // The type is created through its parameterless constructor. If the type is not a
            // DockManagerSmartPartInfo or derived from it, the as-cast yields null, no settings
            // are applied and null is returned.
            var spInfo = Activator.CreateInstance(smartPartInfoType) as DockManagerSmartPartInfo;
            if (null != spInfo)
            {
                spInfo.Title = Resources.ImportManager;
                spInfo.Dock = DevExpress.XtraBars.Docking.DockingStyle.Float;
                spInfo.FloatSize = new Size(1060, 620);
                spInfo.FloatLocation = new Point(100, 100);
            }
            return spInfo;
        }
    }
}
