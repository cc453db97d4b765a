using System.Drawing;
using CABDevExpress.SmartPartInfos;
using DevExpress.XtraBars.Docking;
using LANNOLOR.Amelia.Tools.ImportUI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Xunit;

namespace ImportUI.Tests
{
    public class PresenterSmartPartInfoTests
    {
        [Fact]
        public void PresenterBuiltByTheWorkItemGivesAFloatingWindowTitledFromResources()
        {
            var workItem = new WorkItem();
            var presenter = workItem.Items.AddNew<AdvanceImportFormPresenter>();

            var info = (DockManagerSmartPartInfo)presenter.GetSmartPartInfo(typeof(DockManagerSmartPartInfo));

            Assert.Same(workItem, presenter.WorkItem);
            Assert.Equal("Advanced import manager", info.Title);
            Assert.Equal(DockingStyle.Float, info.Dock);
            Assert.Equal(new Size(1060, 620), info.FloatSize);
            Assert.Null(presenter.GetSmartPartInfo(typeof(OtherInfo)));
        }

        private class OtherInfo : ISmartPartInfo
        {
        }
    }
}
