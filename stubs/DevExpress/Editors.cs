/*
 * Stand-in for DevExpress WinForms (DevExpress.XtraEditors): buttons, captioned and split panels, and
 * the editors (text, button, combo box, look-up, check). A button editor paints its buttons itself and
 * hosts a plain TextBox for its text; a pick list opens as a context menu under the editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, MiddleCenter, MiddleLeft }

    /// <summary>A popup that a drop-down button opens at a screen point.</summary>
    public interface IDXDropDownControl
    {
        void ShowPopup(Point p);
    }

    public class SimpleButton : Button
    {
    }

    /// <summary>A button that opens its DropDownControl under itself when clicked.</summary>
    public class DropDownButton : SimpleButton
    {
        public IDXDropDownControl DropDownControl { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (DropDownControl != null)
                DropDownControl.ShowPopup(PointToScreen(new Point(0, Height)));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int cx = Width - 10;
            int cy = Height / 2;
            using (var brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                e.Graphics.FillPolygon(brush, new[] { new Point(cx - 3, cy - 1), new Point(cx + 4, cy - 1), new Point(cx, cy + 3) });
        }
    }

    /// <summary>A panel with a caption (its Text) and a border.</summary>
    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SplitGroupPanel : Panel
    {
        /// <summary>The width the splitter leaves this panel at least.</summary>
        public int MinSize { get; set; }
    }

    /// <summary>Two panels side by side with a splitter between them that the mouse drags.</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        private const int SplitterWidth = 5;
        private readonly SplitGroupPanel _panel1 = new SplitGroupPanel();
        private readonly SplitGroupPanel _panel2 = new SplitGroupPanel();
        private int _splitterPosition = 100;
        private bool _dragging;

        public SplitContainerControl()
        {
            Controls.Add(_panel1);
            Controls.Add(_panel2);
            Cursor = Cursors.VSplit;
            _panel1.Cursor = _panel2.Cursor = Cursors.Default;
        }

        public SplitGroupPanel Panel1 { get { return _panel1; } }
        public SplitGroupPanel Panel2 { get { return _panel2; } }

        /// <summary>Width of the left panel.</summary>
        public int SplitterPosition
        {
            get { return _splitterPosition; }
            set
            {
                _splitterPosition = value;
                _LayoutPanels();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            _LayoutPanels();
        }

        private void _LayoutPanels()
        {
            int position = Math.Max(_panel1.MinSize, Math.Min(_splitterPosition, Width - SplitterWidth - _panel2.MinSize));
            _panel1.SetBounds(0, 0, position, Height);
            _panel2.SetBounds(position + SplitterWidth, 0, Math.Max(0, Width - position - SplitterWidth), Height);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _dragging = e.Button == MouseButtons.Left;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragging)
                SplitterPosition = e.X;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragging = false;
        }
    }

    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
        }
    }

    /// <summary>
    /// The base of the editors: holds EditValue and the item that describes the editor (Properties).
    /// A change made by the user goes through EditValueChanging (cancellable); every change of the
    /// value raises EditValueChanged on the editor and on its Properties.
    /// </summary>
    public class BaseEdit : Control
    {
        private readonly RepositoryItem _properties;
        private object _editValue;
        private string _toolTip;
        private System.Windows.Forms.ToolTip _toolTipControl;

        protected internal BaseEdit(RepositoryItem properties)
        {
            _properties = properties;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Size = new Size(100, 20);
        }

        public RepositoryItem Properties { get { return _properties; } }

        public event EventHandler EditValueChanged;

        public event ChangingEventHandler EditValueChanging;

        public object EditValue
        {
            get { return _editValue; }
            set { _SetEditValue(value, true); }
        }

        /// <summary>The display text of EditValue; setting it sets EditValue.</summary>
        public override string Text
        {
            get { return _properties == null ? string.Empty : _properties.GetDisplayText(_editValue); }
            set { EditValue = value; }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                if (_toolTipControl == null)
                    _toolTipControl = new System.Windows.Forms.ToolTip();
                _toolTipControl.SetToolTip(this, value);
            }
        }

        /// <summary>Set by a tree list for the editor it opens in a cell: no border.</summary>
        internal bool InPlace { get; set; }

        /// <summary>A value chosen by the user: false when an EditValueChanging handler cancelled it.</summary>
        protected bool ChangeEditValueByUser(object value)
        {
            var e = new ChangingEventArgs(_editValue, value);
            if (EditValueChanging != null)
                EditValueChanging(this, e);
            if (e.Cancel)
            {
                OnEditValueSet();
                return false;
            }
            _SetEditValue(value, true);
            return true;
        }

        /// <summary>Sets the value without raising events (a tree list filling its in-place editor).</summary>
        internal void SetEditValueSilently(object value)
        {
            _SetEditValue(value, false);
        }

        /// <summary>A mouse press at a client point passed on by the tree list that opened this editor.</summary>
        internal virtual void PressAt(Point p)
        {
        }

        /// <summary>Shows the new EditValue.</summary>
        protected virtual void OnEditValueSet()
        {
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _toolTipControl != null)
                _toolTipControl.Dispose();
            base.Dispose(disposing);
        }

        private void _SetEditValue(object value, bool raise)
        {
            _editValue = value;
            OnEditValueSet();
            if (!raise)
                return;
            if (EditValueChanged != null)
                EditValueChanged(this, EventArgs.Empty);
            _properties.RaiseEditValueChanged(this, EventArgs.Empty);
            OnTextChanged(EventArgs.Empty);
        }
    }

    /// <summary>A text editor: the item's painter draws it, a borderless TextBox takes the typing.</summary>
    public class TextEdit : BaseEdit
    {
        private readonly TextBox _textBox = new TextBox();
        private bool _showingValue;

        public TextEdit() : this(new RepositoryItemTextEdit())
        {
        }

        protected internal TextEdit(RepositoryItem properties) : base(properties)
        {
            _textBox.BorderStyle = BorderStyle.None;
            _textBox.TextChanged += (s, e) =>
            {
                if (!_showingValue)
                    ChangeEditValueByUser(_textBox.Text);
            };
            _textBox.KeyDown += (s, e) => OnKeyDown(e);
            Controls.Add(_textBox);
        }

        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

        /// <summary>How the text may be typed: ButtonEdit takes it from its item.</summary>
        protected virtual TextEditStyles EditStyle { get { return TextEditStyles.Standard; } }

        /// <summary>The layout of the editor over its client area.</summary>
        protected BaseEditViewInfo CalcViewInfo(Graphics g)
        {
            BaseEditViewInfo viewInfo = base.Properties.CreateViewInfo();
            bool border = !InPlace && base.Properties.BorderStyle != BorderStyles.NoBorder;
            viewInfo.Bounds = border ? Rectangle.Inflate(ClientRectangle, -1, -1) : ClientRectangle;
            viewInfo.EditValue = EditValue;
            viewInfo.CalcViewInfo(g);
            return viewInfo;
        }

        protected override void OnEditValueSet()
        {
            _showingValue = true;
            _textBox.Text = Text;
            _showingValue = false;
            base.OnEditValueSet();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            _LayoutTextBox(CalcViewInfo(null));
        }

        /// <summary>Puts the TextBox over the text area, as the item's settings say.</summary>
        private void _LayoutTextBox(BaseEditViewInfo viewInfo)
        {
            Rectangle textArea = Rectangle.Inflate(viewInfo.TextBounds, -2, 0);
            _textBox.SetBounds(textArea.Left, textArea.Top + (textArea.Height - _textBox.Height) / 2, Math.Max(0, textArea.Width), _textBox.Height);
            _textBox.ReadOnly = base.Properties.ReadOnly || EditStyle != TextEditStyles.Standard;
            _textBox.Visible = EditStyle != TextEditStyles.HideTextEditor;
            AppearanceObject appearance = base.Properties.Appearance;
            _textBox.BackColor = appearance.Options.UseBackColor && appearance.BackColor.A == 255 ? appearance.BackColor : SystemColors.Window;
            if (appearance.Options.UseTextOptions)
                _textBox.TextAlign = appearance.TextOptions.HAlignment == HorzAlignment.Center ? HorizontalAlignment.Center
                    : appearance.TextOptions.HAlignment == HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(SystemColors.Window);
            BaseEditViewInfo viewInfo = CalcViewInfo(e.Graphics);
            _LayoutTextBox(viewInfo);
            using (var cache = new GraphicsCache(e.Graphics))
                base.Properties.CreatePainter().Draw(new ControlGraphicsInfoArgs(viewInfo, cache, viewInfo.Bounds));
            if (viewInfo.Bounds != ClientRectangle)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (_textBox.Visible)
                _textBox.Focus();
        }
    }

    /// <summary>
    /// A text editor with buttons (Properties.Buttons). Pressing one raises ButtonPressed then ButtonClick,
    /// on the editor and on its Properties, also when the editor is read-only.
    /// </summary>
    public class ButtonEdit : TextEdit
    {
        public ButtonEdit() : this(new RepositoryItemButtonEdit())
        {
        }

        protected internal ButtonEdit(RepositoryItemButtonEdit properties) : base(properties)
        {
        }

        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

        public event ButtonPressedEventHandler ButtonClick;

        public event ButtonPressedEventHandler ButtonPressed;

        protected override TextEditStyles EditStyle { get { return Properties.TextEditStyle; } }

        internal override void PressAt(Point p)
        {
            var viewInfo = (ButtonEditViewInfo)CalcViewInfo(null);
            EditorButtonObjectInfoArgs hit = viewInfo.ButtonInfoByPoint(p);
            if (hit != null)
            {
                if (hit.Button.Enabled)
                    PerformClick(hit.Button);
            }
            else if (viewInfo.TextBounds.Contains(p))
            {
                OnTextAreaPressed();
            }
        }

        /// <summary>Does what a press of the button does.</summary>
        public void PerformClick(EditorButton button)
        {
            var e = new ButtonPressedEventArgs(button);
            if (ButtonPressed != null)
                ButtonPressed(this, e);
            Properties.RaiseButtonPressed(this, e);
            if (ButtonClick != null)
                ButtonClick(this, e);
            Properties.RaiseButtonClick(this, e);
            OnButtonClick(button);
        }

        protected virtual void OnButtonClick(EditorButton button)
        {
        }

        protected virtual void OnTextAreaPressed()
        {
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                PressAt(e.Location);
        }
    }

    /// <summary>A button editor whose arrow button (or, when typing is off, its text) opens a pick list.</summary>
    public abstract class PopupBaseEdit : ButtonEdit
    {
        private readonly ContextMenuStrip _popup = new ContextMenuStrip();

        protected internal PopupBaseEdit(RepositoryItemButtonEdit properties) : base(properties)
        {
            _popup.ItemClicked += (s, e) => OnPopupPick(e.ClickedItem.Tag);
        }

        /// <summary>The list's entries: value and text.</summary>
        protected abstract IEnumerable<KeyValuePair<object, string>> PopupEntries();

        protected abstract void OnPopupPick(object value);

        public void ShowPopup()
        {
            _popup.Items.Clear();
            foreach (KeyValuePair<object, string> entry in PopupEntries())
                _popup.Items.Add(new ToolStripMenuItem(entry.Value) { Tag = entry.Key, Checked = Equals(entry.Key, EditValue) });
            _popup.MinimumSize = new Size(Width, 0);
            _popup.Show(this, new Point(0, Height));
        }

        protected override void OnButtonClick(EditorButton button)
        {
            if (button.Kind == ButtonPredefines.Combo)
                ShowPopup();
        }

        protected override void OnTextAreaPressed()
        {
            if (EditStyle != TextEditStyles.Standard && !Properties.ReadOnly)
                ShowPopup();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)))
            {
                ShowPopup();
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _popup.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A combo box: picking an entry of Properties.Items sets EditValue and raises SelectedValueChanged.</summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        public ComboBoxEdit() : this(new RepositoryItemComboBox())
        {
        }

        protected internal ComboBoxEdit(RepositoryItemComboBox properties) : base(properties)
        {
        }

        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }

        protected override IEnumerable<KeyValuePair<object, string>> PopupEntries()
        {
            foreach (object item in Properties.Items)
                yield return new KeyValuePair<object, string>(item, Properties.GetDisplayText(item));
        }

        protected override void OnPopupPick(object value)
        {
            if (ChangeEditValueByUser(value))
                Properties.RaiseSelectedValueChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>A look-up editor: EditValue is the ValueMember of the picked row, Text its DisplayMember.</summary>
    public class LookUpEdit : PopupBaseEdit
    {
        public LookUpEdit() : this(new RepositoryItemLookUpEdit())
        {
        }

        protected internal LookUpEdit(RepositoryItemLookUpEdit properties) : base(properties)
        {
        }

        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }

        protected override TextEditStyles EditStyle
        {
            get { return Properties.TextEditStyle == TextEditStyles.HideTextEditor ? TextEditStyles.HideTextEditor : TextEditStyles.DisableTextEditor; }
        }

        protected override IEnumerable<KeyValuePair<object, string>> PopupEntries()
        {
            foreach (object row in Properties.Rows())
            {
                yield return new KeyValuePair<object, string>(RepositoryItemLookUpEdit.GetMember(row, Properties.ValueMember),
                    Convert.ToString(RepositoryItemLookUpEdit.GetMember(row, Properties.DisplayMember)));
            }
        }

        protected override void OnPopupPick(object value)
        {
            ChangeEditValueByUser(value);
        }
    }

    /// <summary>A check box editor; EditValue is a bool.</summary>
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox _checkBox = new CheckBox();
        private bool _showingValue;

        public CheckEdit() : this(new RepositoryItemCheckEdit())
        {
        }

        protected internal CheckEdit(RepositoryItemCheckEdit properties) : base(properties)
        {
            _checkBox.Dock = DockStyle.Fill;
            _checkBox.CheckedChanged += (s, e) =>
            {
                if (!_showingValue)
                    ChangeEditValueByUser(_checkBox.Checked);
            };
            _checkBox.KeyDown += (s, e) => OnKeyDown(e);
            Controls.Add(_checkBox);
        }

        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }

        public bool Checked
        {
            get { return EditValue is bool && (bool)EditValue; }
            set { EditValue = value; }
        }

        protected override void OnEditValueSet()
        {
            _showingValue = true;
            _checkBox.Checked = Checked;
            _showingValue = false;
            base.OnEditValueSet();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            _checkBox.Text = Properties.Caption;
        }
    }
}
