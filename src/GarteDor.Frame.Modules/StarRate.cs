/*
 * Renders a row of empty star divs and registers the stylesheet, script and startup call that turn
 * them into a rating widget. The number of stars comes from Size. OnPreRender passes the page's
 * average rating, the star image URL and the page that receives ratings to the StarRate script
 * function.
 */
using System;
using System.Text;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using GarteDor.Frame.Common.Helpers.UI;
using GarteDor.Layers.Application;
using GarteDor.Layers.Application.Rates;

namespace GarteDor.Frame.Modules
{
    [ToolboxData("<{0}:StarRate runat=server />")]
    public class StarRate : WebControl
    {
        /// <summary>
        /// Defaults are applied in the constructor, before markup attributes are set. Size becomes
        /// 5 and AjaxRatePage is read from the AjaxStarRatePage setting, unless the markup then
        /// assigns its own values.
        /// </summary>
        public StarRate()
        {
            if (Size == 0)
                Size = 5;

            if (String.IsNullOrEmpty(AjaxRatePage))
                AjaxRatePage = SiteManager.FindWebsiteSettingByKey("AjaxStarRatePage").Value;
        }

        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public string AjaxRatePage
        {
            get { return _ajaxRatePage; }
            set { _ajaxRatePage = value; }
        }

        private int _size;
        private string _ajaxRatePage;

        private void generateStarRate(HtmlTextWriter output)
        {
            output.AddAttribute(HtmlTextWriterAttribute.Class, "star-container");
            output.RenderBeginTag(HtmlTextWriterTag.Div);

            for (int i = 0; i < Size; i++)
            {
                output.AddAttribute(HtmlTextWriterAttribute.Class, "star-item");
                output.RenderBeginTag(HtmlTextWriterTag.Div);
                output.RenderEndTag();
            }

            output.RenderEndTag();
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Placeholders are filled out of order: {2} is the rate, {0} the star image URL and
            // {1} AjaxRatePage.
            string script = @"StarRate({2}, '{0}'); _ajaxRatePage='{1}';";

            decimal rate = RateManager.getRateAvarageByPage();

            // -1 means no rating yet, and the widget then starts halfway. Size / 2 is integer
            // division, so 5 stars give 2.
            if (rate == -1)
                rate = (Size / 2);

            CssHelper.AddCss(Page.ClientScript.GetWebResourceUrl(this.GetType(), "GarteDor.Frame.Modules.Rating.StarRating.star.css"), Page);

            Page.ClientScript.RegisterClientScriptInclude(typeof(Page), "star.js", Page.ClientScript.GetWebResourceUrl(this.GetType(), "GarteDor.Frame.Modules.Rating.StarRating.star.js"));
            // The rate is formatted with the invariant culture so the script always gets a dot as
            // the decimal separator, e.g. 3.5, whatever the server culture.
            Page.ClientScript.RegisterStartupScript(typeof(Page), "starready", String.Format(script, Page.ClientScript.GetWebResourceUrl(this.GetType(), "GarteDor.Frame.Modules.Rating.StarRating.star.png"), AjaxRatePage, rate.ToString(CultureInfo.InvariantCulture)), true);
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            generateStarRate(output);
        }
    }
}
