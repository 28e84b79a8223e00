/*
 * Adds a stylesheet link to the page header; ResolveUrl maps "~/" paths, and the header must be a
 * server control.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarteDor.Frame.Common.Helpers.UI
{
    public class CssHelper
    {
        public static void AddCss(string path, Page page)
        {
            Literal ltr = new Literal { Text = "<link href=\"" + page.ResolveUrl(path) + "\" type=\"text/css\" rel=\"stylesheet\" />" };
            page.Header.Controls.Add(ltr);
        }
    }
}
