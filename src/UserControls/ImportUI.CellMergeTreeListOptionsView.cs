/*
 * Adds a horizontal cell-merge switch to the tree list's view options. The flag starts off false,
 * and the setter returns early when the value is unchanged. Assign copies the base options first
 * and copies the flag only when the source is of this same type.
 */
using System.ComponentModel;
using DevExpress.Utils.Controls;
using DevExpress.XtraTreeList;

namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
    public class CellMergeTreeListOptionsView : TreeListOptionsView 
    {
        private bool allowHorzMerge;

        public CellMergeTreeListOptionsView() : base() 
        {
            this.allowHorzMerge = false;
        }

        /// <summary>
        /// Gets or sets whether two or more horizontally adjacent cells can be merged and displayed as a whole
        /// </summary>
        [DefaultValue(false)]
        public bool AllowHorizontalMerge 
        {
            get { return allowHorzMerge; }
            set 
            {
                if (allowHorzMerge == value) return;
                allowHorzMerge = value;
            }
        }
        public override void Assign(BaseOptions options) 
        {
            base.Assign(options);
            // Plain base-type options leave the flag as it was, so only the base settings carry
            // over.
            CellMergeTreeListOptionsView optionsView = options as CellMergeTreeListOptionsView;
            if (optionsView == null) return;
            this.allowHorzMerge = optionsView.AllowHorizontalMerge;
        }
    }
}
