/*
 * Writes the current page's date, formatted by Formatter.Date, as the control's only content, with
 * no element of its own inside the control's tag.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using GarteDor.Frame.Common;
using GarteDor.Layers.Application;
using GarteDor.Layers.Entity.General;

namespace GarteDor.Frame.Modules
{
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:PageDate runat=server/>")]
    public class PageDate : WebControl
    {
        protected override void RenderContents(HtmlTextWriter output)
        {
            string date = Formatter.Date(SiteManager.Website.CurrentPage.Date);

            output.Write(date);
        }
    }
}
