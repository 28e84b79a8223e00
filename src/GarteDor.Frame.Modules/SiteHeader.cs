/*
 * Renders the website's name as a link to the first page in Website.Pages.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using GarteDor.Layers.Application;
using GarteDor.Layers.Entity.General;

namespace GarteDor.Frame.Modules
{
    [ToolboxData("<{0}:SiteHeader runat=server/>")]
    [DefaultProperty("Text")]
    public class SiteHeader : WebControl
    {
        public HtmlTextWriterTag HtmlTag
        {
            get { return _htmlTag; }
            set { _htmlTag = value; }
        }

        private HtmlTextWriterTag _htmlTag;

        protected override void RenderContents(HtmlTextWriter output)
        {
            // Pages[0] is indexed without a check, so at least one page must exist for this
            // control to render.
            output.AddAttribute(HtmlTextWriterAttribute.Href, SiteManager.Website.Pages[0].Url);
            output.RenderBeginTag(HtmlTextWriterTag.A);
            output.Write(SiteManager.Website.Name);
            output.RenderEndTag();
        }
    }
}
