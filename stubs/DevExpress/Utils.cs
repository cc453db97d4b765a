/*
 * Stand-in for DevExpress WinForms (DevExpress.Utils and its Drawing, Controls and Gesture namespaces):
 * appearance objects, alignment enums, key shortcuts and the drawing arguments that the views use.
 * Appearance settings are kept; they do nothing beyond what WinForms does with them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public enum VertAlignment { Default, Top }

    public enum Trimming { Default, None }

    public enum WordWrap { Default, Wrap }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseImage { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public Trimming Trimming { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    /// <summary>Colours, font, image and text options of a painted element.</summary>
    public class AppearanceObject
    {
        private readonly AppearanceOptions _options = new AppearanceOptions();
        private readonly TextOptions _textOptions = new TextOptions();

        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public Image Image { get; set; }
        public AppearanceOptions Options { get { return _options; } }
        public TextOptions TextOptions { get { return _textOptions; } }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class SuperToolTip
    {
    }

    /// <summary>A keyboard shortcut.</summary>
    public class KeyShortcut
    {
        public KeyShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; private set; }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal, Pressed, Disabled }

    /// <summary>Wraps the Graphics that a painter draws on.</summary>
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; private set; }

        public void Dispose()
        {
        }
    }

    /// <summary>The bounds and graphics an element is painted with.</summary>
    public class GraphicsInfoArgs
    {
        public Rectangle Bounds { get; set; }
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics { get { return Cache != null ? Cache.Graphics : null; } }
    }

    public class ObjectInfoArgs : GraphicsInfoArgs
    {
        public ObjectState State { get; set; }
    }

    /// <summary>Paints an element from its info arguments.</summary>
    public class ObjectPainter
    {
        public virtual void DrawObject(ObjectInfoArgs e)
        {
        }
    }
}

namespace DevExpress.Utils.Controls
{
    /// <summary>A set of options that can take the values of another set.</summary>
    public class BaseOptions
    {
        public virtual void Assign(BaseOptions options)
        {
        }
    }
}

namespace DevExpress.Utils.Gesture
{
    /// <summary>Touch gestures; nothing of it is used here, the namespace is imported.</summary>
    public enum GestureType { None }
}
