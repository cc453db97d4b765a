/*
 * Stand-in for DevExpress WinForms (DevExpress.XtraEditors.Repository.RepositoryItem): the base of the
 * repository items, the templates that describe the editors that bars and tree-list cells use.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Office2003 }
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

        /// <summary>The text an editor of this item shows for a value.</summary>
        public virtual string GetDisplayText(object editValue)
        {
            return editValue == null ? string.Empty : editValue.ToString();
        }

        /// <summary>A new editor control of this item's kind, its Properties being this item; null if it has none.</summary>
        public virtual BaseEdit CreateEditor()
        {
            return null;
        }

        public virtual BaseEditViewInfo CreateViewInfo()
        {
            return new BaseEditViewInfo(this);
        }

        public virtual BaseEditPainter CreatePainter()
        {
            return new BaseEditPainter();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>The repository items a tree list or bar manager holds.</summary>
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem item in items)
                Add(item);
        }
    }
}
