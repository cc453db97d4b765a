/*
 * Fills a FormShowSource with two tables and checks its tabs and grids once the form is shown.
 * Each tab caption carries its table's row count. The byte[] column is left out of the grid but
 * stays in the table.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTab;
using LANNOLOR.Amelia.Tools.ImportUI;
using Xunit;

namespace ImportUI.Tests
{
    public class FormShowSourceTests
    {
        [Fact]
        public void ShowsOneTabPerTableWithoutBinaryColumns()
        {
            var ds = new DataSet();
            DataTable points = ds.Tables.Add("points");
            points.Columns.Add("MUID", typeof(string));
            points.Columns.Add("shape", typeof(byte[]));
            points.Rows.Add("p1", new byte[] { 1 });
            points.Rows.Add("p2", null);
            DataTable links = ds.Tables.Add("links");
            links.Columns.Add("MUID", typeof(string));
            links.Columns.Add("Length", typeof(double));
            links.Rows.Add("l1", 2.5);

            using (var form = new FormShowSource())
            {
                form.SetData(ds);
                form.Show();
                // The form is shown and pending messages are processed, so the tabs and grids are
                // built before the test reads them.
                Application.DoEvents();

                XtraTabControl tabs = form.Controls.OfType<XtraTabControl>().Single();
                Assert.Equal(new[] { "points(2 rows)", "links(1 rows)" },
                    tabs.TabPages.Cast<TabPage>().Select(page => page.Text));
                var grid = (DataGridView)tabs.TabPages[0].Controls[0];
                Assert.Equal(new[] { "MUID" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.DataPropertyName));
                // The table keeps both of its columns; only the grid drops shape.
                Assert.Equal(2, points.Columns.Count);
            }
        }
    }
}
