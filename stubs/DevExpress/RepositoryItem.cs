/*
 * Stand-in for DevExpress WinForms (DevExpress.XtraEditors.Repository.RepositoryItem): the base of the
 * repository items, the templates that describe the editors that bars and tree-list cells use.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
}

namespace DevExpress.XtraEditors.Repository
{
    public abstract class RepositoryItem : Component, ISupportInitialize
    {
        private readonly AppearanceObject _appearance = new AppearanceObject();
        private readonly AppearanceObject _appearanceFocused = new AppearanceObject();

        public string Name { get; set; }
        public bool AutoHeight { get; set; }
        public bool ReadOnly { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get { return _appearance; } }
        public AppearanceObject AppearanceFocused { get { return _appearanceFocused; } }

        /// <summary>Raised, with the editor as sender, when an editor of this item changes its value.</summary>
        public event EventHandler EditValueChanged;

        public void RaiseEditValueChanged(object editor, EventArgs e)
        {
            if (EditValueChanged != null)
                EditValueChanged(editor, e);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
