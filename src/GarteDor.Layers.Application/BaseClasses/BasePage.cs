/*
 * Page base class that takes the current page from SiteManager's website and sets the browser
 * title to the page title and the site name. It also exposes the page's Guid to client script as a
 * global PageGuid variable.
 */
using System;
using System.Linq;
using System.Web.UI;
using GarteDor.Layers.Application;
using GarteDor.Layers.Entity.General;
using GarteDor.Layers.Entity.Users;
using GarteDor.Layers.Entity.PageItems;

namespace GarteDor.Layers.Application.BaseClasses
{
    public class BasePage : System.Web.UI.Page
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            CurrentPage = SiteManager.Website.CurrentPage;

            // RawUrl keeps the address as asked for, not a rewritten Default.aspx path, so only
            // addresses that themselves show .aspx are sent to /Contact.
            if (System.Web.HttpContext.Current.Request.RawUrl.Contains(".aspx"))
                Response.Redirect("/Contact");

            this.Page.Title = CurrentPage.Title + " - " + SiteManager.Website.Name;
        }
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // The fixed key pageready means this script block is emitted once per page, however
            // often it is registered.
            this.Page.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "pageready", string.Format("var PageGuid = '{0}';", SiteManager.Website.CurrentPage.Guid), true);
        }

        public Entity.General.Page CurrentPage;
    }
}
