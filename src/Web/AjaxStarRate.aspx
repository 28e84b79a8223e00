<%@ Page Language="C#" %>
<%@ Import Namespace="GarteDor.Layers.Application.Rates" %>
<%@ Import Namespace="GarteDor.Layers.Entity.PageItems.Rates" %>
<script runat="server">
    // The page the AjaxStarRatePage setting names: star.js posts the page's guid and the chosen value here
    protected void Page_Load(object sender, EventArgs e)
    {
        Rate rate = new Rate();
        rate.Value = decimal.Parse(Request.Form["value"], System.Globalization.CultureInfo.InvariantCulture);
        rate.IP = Request.UserHostAddress;
        rate.TypeID = RateType.StarRate;

        RateManager.insertRate(new GarteDor.Layers.Entity.General.Page(new Guid(Request.Form["PageGuid"])), rate);
    }
</script>
