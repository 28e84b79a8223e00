/*
 * Writes a heading in a chosen tag holding either a set text or the current page's title, and can
 * render nothing on the home page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using GarteDor.Layers.Application;
using GarteDor.Layers.Entity.General;

namespace GarteDor.Frame.Modules
{
    [ToolboxData("<{0}:PageHeader runat=server/>")]
    public class PageHeader : WebControl
    {
        public HtmlTextWriterTag HtmlTag
        {
            get { return _htmlTag; }
            set { _htmlTag = value; }
        }

        public bool AutoHideInHome
        {
            get { return _autoHideInHome; }
            set { _autoHideInHome = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        private HtmlTextWriterTag _htmlTag;
        private bool _autoHideInHome;
        private string _text;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Filled in at load only when markup or code left Text empty, so an explicit value
            // wins.
            if (String.IsNullOrEmpty(Text))
                Text = SiteManager.Website.CurrentPage.Title;
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            // The home page is taken to be the first entry of Website.Pages. The Count check keeps
            // an empty list from failing the index, and the heading is then rendered as usual.
            if (AutoHideInHome)
                if (SiteManager.Website.Pages.Count > 0 && SiteManager.Website.Pages[0] == SiteManager.Website.CurrentPage)
                    return;

            output.RenderBeginTag(HtmlTag);

            output.Write(Text);

            output.RenderEndTag();
        }
    }
}
