/*
 * Checks that the compiled generic theme in the control assembly mentions both MenuX and
 * ContextMenuX, without creating any WPF control. It pulls the theme's BAML out of the assembly's
 * resources and searches the raw bytes.
 */
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using Xunit;

namespace SpExec.Controls.Wpf.Menu.Tests
{
    public class ThemeTests
    {
        // MenuX and ContextMenuX themselves need PresentationFramework, absent under Mono.
        [Fact]
        public void GenericThemeHoldsStylesForMenuXAndContextMenuX()
        {
            Assembly lAssembly = Assembly.Load("SpExec.Controls.Wpf.Menu");
            byte[] baml = null;
            // The WPF build stores compiled XAML in the ".g.resources" stream, with entry keys
            // lower-cased.
            using (Stream stream = lAssembly.GetManifestResourceStream("SpExec.Controls.Wpf.Menu.g.resources"))
            using (ResourceReader reader = new ResourceReader(stream))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    // If no entry matches, baml stays null and the NotNull check fails.
                    if ((string)entry.Key == "themes/generic.baml")
                    {
                        MemoryStream copy = new MemoryStream();
                        ((Stream)entry.Value).CopyTo(copy);
                        baml = copy.ToArray();
                    }
                }
            }

            Assert.NotNull(baml);
            // BAML is binary, so this decoding is lossy, but the assertions only need the type
            // names to come through as readable runs of text.
            string text = Encoding.UTF8.GetString(baml);
            Assert.Contains("SpExec.Controls.Wpf.Menu.Controls.MenuX", text);
            Assert.Contains("SpExec.Controls.Wpf.Menu.Controls.ContextMenuX", text);
        }
    }
}
