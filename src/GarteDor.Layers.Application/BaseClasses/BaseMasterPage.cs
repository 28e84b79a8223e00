/*
 * Each request records its postback flag for SiteManager. It then either refreshes the session
 * form values from the posted data, or empties the form on first load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using GarteDor.Layers.Application;
using GarteDor.Layers.Application.UITools;

namespace GarteDor.Layers.Application.BaseClasses
{
    public class BaseMasterPage : MasterPage
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            SiteManager.isPostBack = this.IsPostBack;

            if (this.IsPostBack) FormManager.FillValues();
            else FormManager.Form.Clear();
        }
    }
}
