/*
 * Derives a context menu that looks up its default template and style under its own type key, not
 * the base ContextMenu one.
 */
using System.Windows;
using System.Windows.Controls;

namespace SpExec.Controls.Wpf.Menu.Controls
{
    public class ContextMenuX : ContextMenu
    {
        static ContextMenuX()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ContextMenuX), new FrameworkPropertyMetadata(typeof(ContextMenuX)));
        }
    }
}
