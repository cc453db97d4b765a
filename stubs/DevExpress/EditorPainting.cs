/*
 * Stand-in for DevExpress WinForms (DevExpress.XtraEditors.ViewInfo and .Drawing): the layout of an
 * editor (text area and button rectangles) and the painter that draws it, used by the editor controls
 * and by tree-list cells that show an editor without opening it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>Where an editor of an item draws its value within Bounds.</summary>
    public class BaseEditViewInfo
    {
        public BaseEditViewInfo(RepositoryItem item)
        {
            Item = item;
        }

        public RepositoryItem Item { get; private set; }
        public Rectangle Bounds { get; set; }
        public object EditValue { get; set; }
        public Rectangle TextBounds { get; protected set; }

        public string DisplayText { get { return Item.GetDisplayText(EditValue); } }

        public Font Font { get { return Item.Appearance.Font ?? Control.DefaultFont; } }

        /// <summary>Lays the editor out in Bounds (the graphics may be null).</summary>
        public virtual void CalcViewInfo(Graphics g)
        {
            TextBounds = Bounds;
        }
    }

    /// <summary>A button editor's layout: left buttons, the text, then the right buttons in their order.</summary>
    public class ButtonEditViewInfo : BaseEditViewInfo
    {
        private readonly List<EditorButtonObjectInfoArgs> _buttons = new List<EditorButtonObjectInfoArgs>();

        public ButtonEditViewInfo(RepositoryItemButtonEdit item) : base(item)
        {
        }

        public new RepositoryItemButtonEdit Item { get { return (RepositoryItemButtonEdit)base.Item; } }

        public IList<EditorButtonObjectInfoArgs> ButtonsInfo { get { return _buttons; } }

        public override void CalcViewInfo(Graphics g)
        {
            _buttons.Clear();
            int left = Bounds.Left;
            int right = Bounds.Right;
            foreach (EditorButton button in Item.Buttons)
            {
                if (button.Visible && button.IsLeft)
                {
                    int width = _ButtonWidth(button);
                    _buttons.Add(new EditorButtonObjectInfoArgs(button, new Rectangle(left, Bounds.Top, width, Bounds.Height)));
                    left += width;
                }
            }
            var rightButtons = new List<EditorButton>();
            foreach (EditorButton button in Item.Buttons)
            {
                if (button.Visible && !button.IsLeft)
                {
                    rightButtons.Add(button);
                    right -= _ButtonWidth(button);
                }
            }
            int x = right;
            foreach (EditorButton button in rightButtons)
            {
                int width = _ButtonWidth(button);
                _buttons.Add(new EditorButtonObjectInfoArgs(button, new Rectangle(x, Bounds.Top, width, Bounds.Height)));
                x += width;
            }
            TextBounds = Rectangle.FromLTRB(left, Bounds.Top, right < left ? left : right, Bounds.Bottom);
        }

        /// <summary>The button at a point (in the coordinates of Bounds), or null.</summary>
        public EditorButtonObjectInfoArgs ButtonInfoByPoint(Point p)
        {
            return _buttons.Find(b => b.Bounds.Contains(p));
        }

        private int _ButtonWidth(EditorButton button)
        {
            if (button.Width > 0)
                return button.Width;
            int width = 6;
            if (button.Kind == ButtonPredefines.Glyph)
            {
                if (button.Image != null)
                    width += button.Image.Width;
                if (!string.IsNullOrEmpty(button.Caption))
                    width += TextRenderer.MeasureText(button.Caption, Font).Width + 2;
            }
            return width < 17 ? 17 : width;
        }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class EditorButtonObjectInfoArgs : ObjectInfoArgs
    {
        public EditorButtonObjectInfoArgs(EditorButton button, Rectangle bounds)
        {
            Button = button;
            Bounds = bounds;
        }

        public EditorButton Button { get; private set; }
    }

    /// <summary>An editor's view info with the graphics to paint it on.</summary>
    public class ControlGraphicsInfoArgs : GraphicsInfoArgs
    {
        public ControlGraphicsInfoArgs(DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo viewInfo, GraphicsCache cache, Rectangle bounds)
        {
            ViewInfo = viewInfo;
            Cache = cache;
            Bounds = bounds;
        }

        public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo ViewInfo { get; private set; }
    }

    /// <summary>Paints an editor's background (when its appearance sets one) and its text.</summary>
    public class BaseEditPainter
    {
        public virtual void Draw(ControlGraphicsInfoArgs info)
        {
            var viewInfo = info.ViewInfo;
            AppearanceObject appearance = viewInfo.Item.Appearance;
            // The stub fills a background only when the appearance sets a back colour, and it
            // draws no border. DevExpress paints the editor's background and border itself through
            // its skin or look-and-feel painter.
            if (appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty)
            {
                using (var brush = new SolidBrush(appearance.BackColor))
                    info.Graphics.FillRectangle(brush, viewInfo.Bounds);
            }
            Color foreColor = appearance.Options.UseForeColor ? appearance.ForeColor : SystemColors.ControlText;
            HorzAlignment alignment = appearance.Options.UseTextOptions ? appearance.TextOptions.HAlignment : HorzAlignment.Near;
            DrawText(info.Graphics, viewInfo.DisplayText, viewInfo.Font, Rectangle.Inflate(viewInfo.TextBounds, -2, 0), foreColor, alignment);
        }

        /// <summary>One line of text, vertically centred, cut with an ellipsis.</summary>
        public static void DrawText(Graphics g, string text, Font font, Rectangle bounds, Color color, HorzAlignment alignment)
        {
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            if (alignment == HorzAlignment.Center)
                flags |= TextFormatFlags.HorizontalCenter;
            else if (alignment == HorzAlignment.Far)
                flags |= TextFormatFlags.Right;
            TextRenderer.DrawText(g, text, font, bounds, color, flags);
        }
    }

    /// <summary>Paints a button editor: text, then each button with its arrow, dots, image or caption.</summary>
    public class ButtonEditPainter : BaseEditPainter
    {
        public override void Draw(ControlGraphicsInfoArgs info)
        {
            base.Draw(info);
            var viewInfo = info.ViewInfo as DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo;
            if (viewInfo == null)
                return;
            foreach (EditorButtonObjectInfoArgs button in viewInfo.ButtonsInfo)
                _DrawButton(info.Graphics, button, viewInfo.Font);
        }

        private static void _DrawButton(Graphics g, EditorButtonObjectInfoArgs args, Font font)
        {
            EditorButton button = args.Button;
            Rectangle r = args.Bounds;
            // The stub draws each button as a classic Windows push button with ControlPaint, not
            // with a DevExpress skin. Its only glyphs are a small filled triangle for Combo and
            // the text "..." for Ellipsis.
            ControlPaint.DrawButton(g, r, args.State == ObjectState.Pressed ? ButtonState.Pushed : ButtonState.Normal);
            if (button.Appearance != null && button.Appearance.Options.UseBackColor && button.Appearance.BackColor.A > 0)
            {
                using (var brush = new SolidBrush(button.Appearance.BackColor))
                    g.FillRectangle(brush, Rectangle.Inflate(r, -2, -2));
            }
            Color color = button.Enabled ? SystemColors.ControlText : SystemColors.GrayText;
            if (button.Kind == ButtonPredefines.Combo)
            {
                int cx = r.Left + r.Width / 2;
                int cy = r.Top + r.Height / 2;
                using (var brush = new SolidBrush(color))
                    g.FillPolygon(brush, new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) });
            }
            else if (button.Kind == ButtonPredefines.Ellipsis)
            {
                DrawText(g, "...", font, r, color, HorzAlignment.Center);
            }
            else
            {
                Rectangle content = Rectangle.Inflate(r, -3, 0);
                bool hasCaption = !string.IsNullOrEmpty(button.Caption);
                if (button.Image != null)
                {
                    int x = hasCaption || button.ImageLocation == ImageLocation.MiddleLeft ? content.Left : r.Left + (r.Width - button.Image.Width) / 2;
                    g.DrawImage(button.Image, x, r.Top + (r.Height - button.Image.Height) / 2, button.Image.Width, button.Image.Height);
                    content = Rectangle.FromLTRB(x + button.Image.Width + 2, r.Top, content.Right, r.Bottom);
                }
                if (hasCaption)
                    DrawText(g, button.Caption, font, button.Image != null ? content : r, color, button.Image != null ? HorzAlignment.Near : HorzAlignment.Center);
            }
        }
    }
}
