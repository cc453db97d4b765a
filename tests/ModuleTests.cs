/*
 * Opens both import views through the shell. It checks that each view gets its own work item
 * holding its presenter, and that each sits in a window with the expected title, size and dock
 * title.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CABDevExpress.SmartPartInfos;
using LANNOLOR.Amelia.Tools.ImportUI;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace ImportUI.Tests
{
    public class ModuleTests : TestShell
    {
        [Fact]
        public void ItsStartOpensEachViewInItsOwnWorkItemWithItsPresenterInAFloatingWindow()
        {
            WorkItem simpleWorkItem, advancedWorkItem;
            var simple = Open<SimpleImportForm>("Import Manager", out simpleWorkItem);
            var advanced = Open<AdvanceImportForm>("Advanced import manager", out advancedWorkItem);

            Assert.Same(simpleWorkItem, simpleWorkItem.Items.OfType<SimpleImportFormPresenter>().Single().WorkItem);
            Assert.Same(advancedWorkItem, advancedWorkItem.Items.OfType<AdvanceImportFormPresenter>().Single().WorkItem);
            Assert.NotSame(simpleWorkItem, advancedWorkItem);
            Assert.Equal("Import Manager", simple.ParentForm.Text);
            // The advanced window has a fixed size of 1060 by 620, and its dock title matches its
            // window text.
            Assert.Equal(new System.Drawing.Size(1060, 620), advanced.ParentForm.Size);
            Assert.Equal(advanced.ParentForm.Text, ((DockManagerSmartPartInfo)advanced.GetSmartPartInfo(typeof(DockManagerSmartPartInfo))).Title);
        }
    }
}
