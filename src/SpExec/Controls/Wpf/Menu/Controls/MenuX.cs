/*
 * Derives a menu bar that resolves its default style under its own type key and writes a debug
 * trace entry each time one is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.Controls.Wpf.Menu.Controls
{
    public class MenuX : System.Windows.Controls.Menu
    {
        static MenuX()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MenuX), new FrameworkPropertyMetadata(typeof(MenuX)));
        }

        public MenuX()
        {
            Trace.LogEnter("MenuX", "MenuX");
        }
    }
}
