/*
 * Writes a footer line of the form "© year site-name. text", taking the year from the server clock
 * and the text from the footerText website setting, written as stored.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using GarteDor.Layers.Application;
using GarteDor.Layers.Entity.General;

namespace GarteDor.Frame.Modules
{
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:FooterText runat=server/>")]
    public class FooterText : WebControl
    {
        protected override void RenderContents(HtmlTextWriter output)
        {
            string text = String.Format("&copy; {0} {1}. {2}", DateTime.Now.Year, SiteManager.Website.Name, SiteManager.FindWebsiteSettingByKey("footerText").Value);

            output.Write(text);
        }
    }
}
