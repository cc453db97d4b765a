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
        public void PresentersBuiltByTheWorkItemGiveFloatingWindowsTitledFromResources()
        {
            var workItem = new WorkItem();
            var simple = workItem.Items.AddNew<SimpleImportFormPresenter>();
            var advanced = workItem.Items.AddNew<AdvanceImportFormPresenter>();

            var simpleInfo = (DockManagerSmartPartInfo)simple.GetSmartPartInfo(typeof(DockManagerSmartPartInfo));
            var advancedInfo = (DockManagerSmartPartInfo)advanced.GetSmartPartInfo(typeof(DockManagerSmartPartInfo));

            Assert.Same(workItem, simple.WorkItem);
            Assert.Same(workItem, advanced.WorkItem);
            Assert.Equal("Import Manager", simpleInfo.Title);
            Assert.Equal("Advanced import manager", advancedInfo.Title);
            Assert.Equal(DockingStyle.Float, simpleInfo.Dock);
            Assert.Equal(new Size(1060, 620), advancedInfo.FloatSize);
            Assert.Null(simple.GetSmartPartInfo(typeof(OtherInfo)));
            Assert.Null(advanced.GetSmartPartInfo(typeof(OtherInfo)));
        }

        private class OtherInfo : ISmartPartInfo
        {
        }
    }
}
