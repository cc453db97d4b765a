/*
 * Stand-in for DevExpress WinForms bars (DevExpress.XtraBars): a bar manager that shows its bars as tool strips in
 * its bar dock controls, bar items that raise ItemClick when a link of theirs is clicked, and popup menus shown as
 * context menus. Appearance and layout-only settings are kept; they do nothing beyond what WinForms does with them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarLinkUserDefines { None, PaintStyle }

    /// <summary>Standard shows the glyph alone in a bar when there is one, the caption otherwise.</summary>
    public enum BarItemPaintStyle { Standard, Caption, CaptionGlyph }

    public enum BarItemLinkAlignment { Default, Left, Right }

    /// <summary>In the order of System.Windows.Forms.DockStyle, so that one casts to the other.</summary>
    public enum BarDockStyle { None, Top, Bottom }

    public enum BarCanDockStyle { All, Bottom }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    /// <summary>The appearance of an item in one state; a new back colour repaints the item's links.</summary>
    public class BarItemAppearance : AppearanceObject
    {
        internal event EventHandler Changed;

        public new Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                if (Changed != null)
                    Changed(this, EventArgs.Empty);
            }
        }
    }

    public class BarItemAppearances
    {
        private readonly BarItemAppearance _normal = new BarItemAppearance();
        private readonly BarItemAppearance _disabled = new BarItemAppearance();

        public BarItemAppearance Normal { get { return _normal; } }
        public BarItemAppearance Disabled { get { return _disabled; } }
    }

    /// <summary>
    /// A command that bars and popup menus show through their links. Caption, glyph, Enabled and the normal back
    /// colour are shown by every link; a disabled item is greyed and raises no ItemClick.
    /// </summary>
    public abstract class BarItem : Component
    {
        private readonly List<ToolStripItem> _links = new List<ToolStripItem>();
        private readonly BarItemAppearances _itemAppearance = new BarItemAppearances();
        private string _caption;
        private bool _enabled = true;
        private Image _glyph;

        protected BarItem()
        {
            _itemAppearance.Normal.Changed += (sender, e) => _UpdateLinks();
        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; _UpdateLinks(); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; _UpdateLinks(); }
        }

        public Image Glyph
        {
            get { return _glyph; }
            set { _glyph = value; _UpdateLinks(); }
        }

        public Image LargeGlyph { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public BorderStyles Border { get; set; }
        public BarItemAppearances ItemAppearance { get { return _itemAppearance; } }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Raises ItemClick if the item is enabled, as a click on one of its links does.</summary>
        public void PerformClick()
        {
            if (_enabled && ItemClick != null)
                ItemClick(this, new ItemClickEventArgs(this));
        }

        /// <summary>Makes a link of the item: a menu item in a popup menu, a button in a bar.</summary>
        internal ToolStripItem CreateLink(bool inMenu, BarItemPaintStyle paintStyle)
        {
            ToolStripItem link = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            link.Tag = paintStyle;
            link.ImageScaling = ToolStripItemImageScaling.None;
            if (!inMenu && Alignment == BarItemLinkAlignment.Right)
                link.Alignment = ToolStripItemAlignment.Right;
            link.Click += (sender, e) => PerformClick();
            _links.Add(link);
            _UpdateLink(link, inMenu);
            return link;
        }

        private void _UpdateLinks()
        {
            foreach (ToolStripItem link in _links)
                _UpdateLink(link, link is ToolStripMenuItem);
        }

        private void _UpdateLink(ToolStripItem link, bool inMenu)
        {
            var paintStyle = (BarItemPaintStyle)link.Tag;
            bool glyphOnly = !inMenu && paintStyle == BarItemPaintStyle.Standard && _glyph != null;
            link.Text = glyphOnly ? null : _caption;
            link.ToolTipText = _caption;
            link.Image = paintStyle == BarItemPaintStyle.Caption ? null : _glyph;
            link.Enabled = _enabled;
            link.BackColor = _itemAppearance.Normal.BackColor;
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarLargeButtonItem : BarItem
    {
    }

    /// <summary>An item that holds an editor; none is linked in the views, so it is never shown.</summary>
    public class BarEditItem : BarItem
    {
        public RepositoryItem Edit { get; set; }
        public int Width { get; set; }
    }

    /// <summary>Places an item in a bar or a popup menu.</summary>
    public class LinkPersistInfo
    {
        private readonly BarItemPaintStyle? _paintStyle;

        public LinkPersistInfo(BarItem item)
            : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        /// <summary>The text is not kept: the link shows its item's caption.</summary>
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string text)
            : this(item)
        {
        }

        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, BarItemPaintStyle paintStyle)
            : this(item)
        {
            if (userDefines == BarLinkUserDefines.PaintStyle)
                _paintStyle = paintStyle;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefines, bool beginGroup, BarItem item, bool mostRecentlyUsed)
            : this(item, beginGroup)
        {
        }

        public BarItem Item { get; private set; }

        /// <summary>A separator goes before the link, unless it is the first.</summary>
        public bool BeginGroup { get; private set; }

        /// <summary>
        /// Adds the links in order. A tool strip lays right-aligned items out from its right edge, so these go in
        /// reverse order, each before the ones added earlier, to keep the links' order on screen.
        /// </summary>
        internal static void AddLinks(ToolStripItemCollection items, IEnumerable<LinkPersistInfo> links, bool inMenu)
        {
            int rightStart = -1;
            foreach (LinkPersistInfo info in links)
            {
                ToolStripItem link = info.Item.CreateLink(inMenu, info._paintStyle ?? info.Item.PaintStyle);
                bool right = link.Alignment == ToolStripItemAlignment.Right;
                if (right && rightStart < 0)
                    rightStart = items.Count;
                int index = right ? rightStart : items.Count;
                if (info.BeginGroup && items.Count > 0)
                    items.Insert(index, new ToolStripSeparator { Alignment = link.Alignment });
                items.Insert(index, link);
            }
        }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
        public bool MultiLine { get; set; }
    }

    /// <summary>A tool bar or status bar: the links it shows, and the side it docks to.</summary>
    public class Bar
    {
        private readonly List<LinkPersistInfo> _linksPersistInfo = new List<LinkPersistInfo>();
        private readonly BarOptions _optionsBar = new BarOptions();

        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public int Offset { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public List<LinkPersistInfo> LinksPersistInfo { get { return _linksPersistInfo; } }
        public BarOptions OptionsBar { get { return _optionsBar; } }

        internal ToolStrip CreateStrip()
        {
            var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Text = Text };
            LinkPersistInfo.AddLinks(strip.Items, _linksPersistInfo, false);
            return strip;
        }
    }

    /// <summary>The strip along one side of the form that holds the bars docked there; it takes their height.</summary>
    public class BarDockControl : Control
    {
        private readonly AppearanceObject _appearance = new AppearanceObject();

        public AppearanceObject Appearance { get { return _appearance; } }

        internal void AddBar(ToolStrip strip)
        {
            strip.Dock = DockStyle.Top;
            strip.SizeChanged += (sender, e) => _FitBars();
            Controls.Add(strip);
            _FitBars();
        }

        private void _FitBars()
        {
            int height = 0;
            foreach (Control bar in Controls)
                height += bar.Height;
            Height = height;
        }
    }

    /// <summary>
    /// Holds the bars, items and dock controls of a form. Items only register here: an item shows where a link
    /// places it. The bars are put into their dock controls by EndInit.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        private readonly List<Bar> _bars = new List<Bar>();
        private readonly List<BarDockControl> _dockControls = new List<BarDockControl>();
        private readonly List<BarItem> _items = new List<BarItem>();
        private readonly List<RepositoryItem> _repositoryItems = new List<RepositoryItem>();

        public BarManager()
        {
        }

        public BarManager(IContainer container)
        {
            container.Add(this);
        }

        public List<Bar> Bars { get { return _bars; } }
        public List<BarDockControl> DockControls { get { return _dockControls; } }
        public List<BarItem> Items { get { return _items; } }
        public List<RepositoryItem> RepositoryItems { get { return _repositoryItems; } }
        public Control Form { get; set; }
        public int MaxItemId { get; set; }
        public Bar StatusBar { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            foreach (Bar bar in _bars)
            {
                BarDockControl dock = _dockControls.Find(d => d.Dock == (DockStyle)bar.DockStyle);
                if (dock != null)
                    dock.AddBar(bar.CreateStrip());
            }
        }
    }

    /// <summary>A context menu of links, opened by ShowPopup; it shows the items' current caption and Enabled.</summary>
    public class PopupMenu : Component, ISupportInitialize, DevExpress.XtraEditors.IDXDropDownControl
    {
        private readonly List<LinkPersistInfo> _linksPersistInfo = new List<LinkPersistInfo>();
        private ContextMenuStrip _menu;

        public PopupMenu()
        {
        }

        public PopupMenu(IContainer container)
        {
            container.Add(this);
        }

        public List<LinkPersistInfo> LinksPersistInfo { get { return _linksPersistInfo; } }
        public BarManager Manager { get; set; }
        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Opens the menu at a point in screen coordinates.</summary>
        public void ShowPopup(Point point)
        {
            if (_menu == null)
            {
                _menu = new ContextMenuStrip();
                LinkPersistInfo.AddLinks(_menu.Items, _linksPersistInfo, true);
            }
            _menu.Show(point);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _menu != null)
                _menu.Dispose();
            base.Dispose(disposing);
        }
    }
}
