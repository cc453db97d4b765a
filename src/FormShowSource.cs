/*
 * Shows a copy of a DataSet as one read-only grid per table, each on its own tab. SetData must run
 * before the form loads: it copies the data, strips byte[] columns, which a DataViewManager cannot
 * bind, and builds the manager. The Load handler then adds one tab per table, with grids whose
 * column sorting is disabled and whose data errors are ignored.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LANNOLOR.Amelia.Tools.ImportUI.Properties;
using DevExpress.XtraTab;

namespace LANNOLOR.Amelia.Tools.ImportUI
{
    /// <summary>
    /// Form showing data source for a particular element.
    /// </summary>
    public class FormShowSource : Form 
    {
        public FormShowSource()
        {
            InitializeComponent();   
            // Replaces the designer's fixed title with the localized resource text.
            Text = Resources.FormShowSource_Data_source;
        }

        private DataSet _ds;
        private DataViewManager _dvm;

        private void FormShowSource_Load(object sender, EventArgs e)
        {
            // Without SetData the tab control stays empty.
            if (_ds == null) return;
            foreach (DataTable dt in _ds.Tables)
            {
                _AddTableData(dt);
            }
        }

        /// <summary>
        /// Datatable field may be set to empty, byte[] and string. 
        /// Empty and byte[] is used for the ER_Results relation, must be exaped and only shown as an compoundreference field.  
        /// </summary>
        private bool _IsShowableField(DataColumn dc)
        {
            // Only byte[] columns are excluded; every other type, including string, is shown.
            return dc.DataType != typeof (byte[]);
        }

        public void SetData(DataSet ds)
        {
            // Works on a copy so removing columns leaves the caller's DataSet intact.
            _ds = ds.Copy();
            //The DataViewManager does not accept binary fields (byte[]-type).
            //Remove binary fields from binding
            foreach(DataTable dt in _ds.Tables)
            {
                // Walks backwards so RemoveAt does not shift unvisited columns: with columns 0..3,
                // removing 3 leaves 0..2 where they were.
                for(int idx = dt.Columns.Count - 1; idx >= 0; idx--)
                {
                    DataColumn dc = dt.Columns[idx];
                    if (!_IsShowableField(dc))
                    {
                        dt.Columns.RemoveAt(idx);
                    }
                }
            }
            _dvm = new DataViewManager(_ds); 
        }

        private void _AddTableData(DataTable dt)
        {
            foreach (DataColumn dc in dt.Columns)
            {
                dc.ColumnName = string.Format("{0}", dc.ColumnName);
            }

            // Views come from the shared manager built in SetData, so _dvm must already exist
            // here.
            DataView dataView = _dvm.CreateDataView(dt);
            // A table "Items" with 5 rows gets the tab title "Items(5 rows)".
            var page = new XtraTabPage {Text = string.Format("{0}({1} rows)", dt.TableName, dt.Rows.Count)};
            var dgv = new DataGridView
                          {        
                              Dock = DockStyle.Fill,
                              DataSource = dataView,
                              ReadOnly = true,
                              AllowUserToAddRows = false,
                              AllowUserToDeleteRows = false                                
                          };
            // Each column the grid generates from the view is made not sortable by this handler.
            dgv.ColumnAdded += DgvOnColumnAdded;
            dgv.DataError += DgvOnDataError; 
            page.Controls.Add(dgv);
            xtraTabControl.TabPages.Add(page);
        }

        private void DgvOnDataError(object sender, DataGridViewDataErrorEventArgs dataGridViewDataErrorEventArgs)
        {
            //ignore these errors - error happens when sorting on a colum
        }

        private void DgvOnColumnAdded(object sender, DataGridViewColumnEventArgs dataGridViewColumnEventArgs)
        {
            DataGridViewColumn dgvc = dataGridViewColumnEventArgs.Column;
            // Turning off sorting stops users from starting the sort that raises the data errors
            // swallowed above.
            dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        #region UI
        private System.ComponentModel.IContainer components = null;
        private XtraTabControl xtraTabControl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the Load handler, so tabs are built when the form first shows, not in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.Size = new System.Drawing.Size(637, 410);
            this.xtraTabControl.TabIndex = 0;
            // 
            // FormShowSource
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(637, 410);
            this.Controls.Add(this.xtraTabControl);
            this.Name = "FormShowSource";
            this.Text = "Data source";
            this.Load += new System.EventHandler(this.FormShowSource_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
