/*
 * Stand-in for DevExpress WinForms (DevExpress.XtraEditors.Repository): the repository items that
 * describe text, button, combo box, look-up, check and progress editors. A tree list opens the editor
 * an item creates in a cell; that editor's Properties is the item itself, and the item raises its
 * events with the editor as sender.
 */
using System;
using System.Collections;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        public override BaseEdit CreateEditor()
        {
            return new TextEdit(this);
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private readonly EditorButtonCollection _buttons = new EditorButtonCollection();

        public EditorButtonCollection Buttons { get { return _buttons; } }
        public BorderStyles ButtonsStyle { get; set; }
        public TextEditStyles TextEditStyle { get; set; }
        public bool UseReadOnlyAppearance { get; set; }

        /// <summary>Raised, with the editor as sender, when one of the editor's buttons is clicked.</summary>
        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Raised, with the editor as sender, when one of the editor's buttons is pressed.</summary>
        public event ButtonPressedEventHandler ButtonPressed;

        public void RaiseButtonClick(object editor, ButtonPressedEventArgs e)
        {
            if (ButtonClick != null)
                ButtonClick(editor, e);
        }

        public void RaiseButtonPressed(object editor, ButtonPressedEventArgs e)
        {
            if (ButtonPressed != null)
                ButtonPressed(editor, e);
        }

        public override BaseEdit CreateEditor()
        {
            return new ButtonEdit(this);
        }

        public override BaseEditViewInfo CreateViewInfo()
        {
            return new ButtonEditViewInfo(this);
        }

        public override BaseEditPainter CreatePainter()
        {
            return new ButtonEditPainter();
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBoxItemCollection _items = new ComboBoxItemCollection();

        /// <summary>The drop-down list.</summary>
        public ComboBoxItemCollection Items { get { return _items; } }

        /// <summary>Raised, with the editor as sender, when the user picks an entry of the list.</summary>
        public event EventHandler SelectedValueChanged;

        public void RaiseSelectedValueChanged(object editor, EventArgs e)
        {
            if (SelectedValueChanged != null)
                SelectedValueChanged(editor, e);
        }

        public override BaseEdit CreateEditor()
        {
            return new ComboBoxEdit(this);
        }
    }

    /// <summary>A pick list of rows: DataSource rows, shown by DisplayMember, valued by ValueMember.</summary>
    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        private readonly LookUpColumnInfoCollection _columns = new LookUpColumnInfoCollection();

        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public LookUpColumnInfoCollection Columns { get { return _columns; } }

        /// <summary>The display text of the row whose value is editValue (the value's own text if none).</summary>
        public override string GetDisplayText(object editValue)
        {
            foreach (object row in Rows())
            {
                if (Equals(GetMember(row, ValueMember), editValue))
                    return Convert.ToString(GetMember(row, DisplayMember));
            }
            return base.GetDisplayText(editValue);
        }

        public IEnumerable Rows()
        {
            return DataSource as IEnumerable ?? new object[0];
        }

        public static object GetMember(object row, string member)
        {
            if (string.IsNullOrEmpty(member))
                return row;
            PropertyDescriptor property = TypeDescriptor.GetProperties(row).Find(member, true);
            return property == null ? null : property.GetValue(row);
        }

        public override BaseEdit CreateEditor()
        {
            return new LookUpEdit(this);
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get; set; }

        public override BaseEdit CreateEditor()
        {
            return new CheckEdit(this);
        }
    }

    /// <summary>A progress bar item; registered with a bar manager, never opened as an editor here.</summary>
    public class RepositoryItemProgressBar : RepositoryItem
    {
    }
}
