/*
 * Renders the child page types of the current page's type as a list of filter links, led by an
 * "All" entry. generateSubMenu looks the types up in SiteManager.PageTypes and hides the control
 * when there are none. OnPreRender defines a client-side variable that selects the list's links by
 * ListID, the same ID written on the ul.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using GarteDor.Frame.Common.Helpers.Class;
using GarteDor.Layers.Application;
using GarteDor.Layers.Entity.General;
using Page = System.Web.UI.Page;

namespace GarteDor.Frame.Modules
{
    [ToolboxData("<{0}:SubMenu runat=server></{0}:SubMenu>")]
    public class SubMenu : WebControl
    {
        /// <summary>
        /// CSS class given to the first item, the "All" entry, which starts out selected.
        /// </summary>
        public string SelectedClass
        {
            get { return _selectedClass; }
            set { _selectedClass = value; }
        }

        /// <summary>
        /// When true, each link goes to the parent page's URL plus "/" and the type name; otherwise
        /// links are "#" and rely on the rel attribute.
        /// </summary>
        public bool HasUrl
        {
            get { return _hasUrl; }
            set { _hasUrl = value; }
        }

        public string ListID
        {
            get { return _ulId; }
            set { _ulId = value; }
        }

        private string _selectedClass;
        private bool _hasUrl;
        private string _ulId;

        private void generateSubMenu(HtmlTextWriter output)
        {
            List<PageType> pageTypes = ClassCollection.FindAll(SiteManager.PageTypes, "ParentID", SiteManager.Website.CurrentPage.typeID);

            // With no child types the control hides itself and writes nothing.
            if (pageTypes.Count == 0)
            {
                this.Visible = false;
                return;
            }

            // A synthetic "All" entry with ID 0 is inserted at index 0 so it becomes the first
            // item and receives SelectedClass.
            PageType item = new PageType();
            item.ID = 0;
            item.Name = "All";
            pageTypes.Insert(0, item);

            output.AddAttribute(HtmlTextWriterAttribute.Id, this.ListID);
            output.RenderBeginTag(HtmlTextWriterTag.Ul);

            bool isFirst = true;

            foreach (var pageType in pageTypes)
            {
                if (isFirst)
                {
                    output.AddAttribute(HtmlTextWriterAttribute.Class, this.SelectedClass);
                    isFirst = false;
                }

                output.RenderBeginTag(HtmlTextWriterTag.Li);

                if (this.HasUrl)
                    output.AddAttribute(HtmlTextWriterAttribute.Href, SiteManager.Website.CurrentPage.ParentPage.Url + "/" + pageType.Name);
                else
                    output.AddAttribute(HtmlTextWriterAttribute.Href, "#");

                // rel carries the type name for client script to filter by, whichever href is
                // used.
                output.AddAttribute(HtmlTextWriterAttribute.Rel, pageType.Name);
                output.RenderBeginTag(HtmlTextWriterTag.A);
                output.Write(pageType.Name);
                output.RenderEndTag();

                output.RenderEndTag();
            }

            output.RenderEndTag();
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Builds a selector for the anchors inside the list with ListID. The block is
            // registered once per page under this key, so with several SubMenus only the first
            // one's ListID is used.
            this.Page.ClientScript.RegisterClientScriptBlock(typeof(Page), "readySubMenu", String.Format(@"var $filterType = $('#{0} li a');", ListID), true);
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            StringBuilder sbControl = new StringBuilder();
            HtmlTextWriter htmlWriter = new HtmlTextWriter(new StringWriter(sbControl, CultureInfo.InvariantCulture));

            generateSubMenu(htmlWriter);

            output.Write(sbControl.ToString());
        }
    }
}
