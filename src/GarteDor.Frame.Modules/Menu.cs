/*
 * Renders the site's page tree as nested ul/li/a lists down to a set depth, and caches the
 * resulting markup by control ID. RenderContents builds the markup once through the recursive
 * GenerateMenu and later serves the cached string. OnPreRender registers a script include and
 * global variables holding the current page URL and the list's ID for client-side behaviour.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using GarteDor.Frame.Common.Helpers.Data;
using GarteDor.Layers.Application;
using GarteDor.Layers.Entity.General;
using Page = GarteDor.Layers.Entity.General.Page;

namespace GarteDor.Frame.Modules
{
    [ToolboxData("<{0}:Menu runat=server></{0}:Menu>")]
    public class Menu : WebControl
    {
        /// <summary>
        /// Number of levels below the top one that are rendered: 0 shows only the top pages, 1 adds
        /// their children, and so on.
        /// </summary>
        public int ExpandLevel
        {
            get { return _expandLevel; }
            set { _expandLevel = value; }
        }

        public string ListID
        {
            get { return _ul_id; }
            set { _ul_id = value; }
        }

        public List<Page> Pages
        {
            get { return _pages; }
            set { _pages = value; }
        }


        private int _expandLevel = 0;
        private string _ul_id = String.Empty;
        /// <summary>
        /// Defaults to the website's page list when not set.
        /// </summary>
        private List<Page> _pages = SiteManager.Website.Pages;

        private void GenerateMenu(HtmlTextWriter output, List<Page> childPage)
        {
            if (childPage.Count == 0)
                return;

            // ExpandLevel is decremented before each recursive call, so a call below the allowed
            // depth sees a negative value and renders nothing. With ExpandLevel 1, children render
            // at 0 and grandchildren stop at -1.
            if (ExpandLevel < 0)
                return;

            // The ID goes only on the outermost ul; clearing it keeps nested lists from repeating
            // it.
            if (_ul_id != String.Empty)
            {
                output.AddAttribute(HtmlTextWriterAttribute.Id, _ul_id);
                _ul_id = String.Empty;
            }
            output.RenderBeginTag(HtmlTextWriterTag.Ul);

            foreach (var currentPage in childPage)
            {
                // hasSub marks only items whose children will actually be rendered at this depth.
                if (currentPage.ChildPages.Count > 0 && ExpandLevel > 0)
                    output.AddAttribute(HtmlTextWriterAttribute.Class, "hasSub");

                output.AddAttribute(HtmlTextWriterAttribute.Title, currentPage.Title);
                output.RenderBeginTag(HtmlTextWriterTag.Li);

                GenerateMenuNode(output, currentPage);

                // Restored after the call so the next sibling sees the same depth.
                ExpandLevel--;
                GenerateMenu(output, currentPage.ChildPages);
                ExpandLevel++;

                output.RenderEndTag();
            }

            output.RenderEndTag();
        }

        private void GenerateMenuNode(HtmlTextWriter output, Page page)
        {
            output.AddAttribute(HtmlTextWriterAttribute.Href, page.Url);
            output.RenderBeginTag(HtmlTextWriterTag.A);
            output.Write(page.Title);
            output.RenderEndTag();
        }

        protected override void OnPreRender(EventArgs e)
        {
            this.Page.ClientScript.RegisterClientScriptInclude(typeof(MasterPage), "Menu.js", this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "GarteDor.Frame.Modules.Navigation.Menu.js"));

            // Runs before rendering, while _ul_id still holds the ID that GenerateMenu clears.
            // Registration under a fixed type and key happens once per page, so a second Menu on
            // the page does not replace these values.
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(MasterPage), "ready", String.Format(@"PageUrl = '{0}'; MenuId = '{1}';", SiteManager.Website.CurrentPage.Url, _ul_id), true);
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            // The key depends only on the control ID, so each ID has one cached markup string,
            // built from whatever Pages and ExpandLevel the first render used.
            string memberName = @"Menu" + this.ID;

            object value;

            if (!CacheHelper.Get<object>(memberName, out value))
            {
                StringBuilder sbControl = new StringBuilder();
                HtmlTextWriter htmlWriter = new HtmlTextWriter(new StringWriter(sbControl, CultureInfo.InvariantCulture));

                GenerateMenu(htmlWriter, _pages);

                CacheHelper.Add<string>(memberName, sbControl.ToString());

                output.Write(sbControl.ToString());
            }
            else
            {
                output.Write(value);
            }
        }
    }
}
