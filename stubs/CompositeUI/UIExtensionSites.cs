/*
 * Stand-in for the Composite UI Application Block's UI extension sites (Microsoft.Practices.CompositeUI):
 * named places of the shell's menus where modules add their menu items.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>The UI extension sites of the shell, by name.</summary>
    public class UIExtensionSiteCollection
    {
        private readonly Dictionary<string, UIExtensionSite> _sites = new Dictionary<string, UIExtensionSite>();

        /// <summary>Registers the items of a menu or tool strip as a site.</summary>
        public void RegisterSite(string siteName, ToolStripItemCollection items)
        {
            _sites[siteName] = new UIExtensionSite(items);
        }

        public UIExtensionSite this[string siteName]
        {
            get { return _sites[siteName]; }
        }
    }

    /// <summary>A place of the shell's UI where modules add items.</summary>
    public class UIExtensionSite
    {
        private readonly ToolStripItemCollection _items;

        internal UIExtensionSite(ToolStripItemCollection items)
        {
            _items = items;
        }

        public TElement Add<TElement>(TElement uiElement) where TElement : ToolStripItem
        {
            _items.Add(uiElement);
            return uiElement;
        }
    }
}
