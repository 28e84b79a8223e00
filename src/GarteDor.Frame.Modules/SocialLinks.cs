/*
 * Writes a fixed list of social-network, feed and e-mail links held in a template string, giving
 * the same markup on every page.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using GarteDor.Layers.Application;

namespace GarteDor.Frame.Modules
{
    [ToolboxData("<{0}:SocialLinks runat=server/>")]
    public class SocialLinks : WebControl
    {
        /// <summary>
        /// Each span's class names the icon to show; the feed and e-mail entries point to "#".
        /// </summary>
        private string _template = @"<ul class='socialLinks'> 
                    <li><a href='http://twitter.com/exampleuser' target='_blank'><span class='twitter'></span></a></li>                  
                    <li><a href='http://www.facebook.com/example.user' target='_blank'><span class='facebook'></span></a></li>
 <li><a href='#'><span class='rss'></span></a></li> 
         <li><a href='#'><span class='email'></span></a></li> 
                </ul>";

        protected override void RenderContents(HtmlTextWriter output)
        {
            output.Write(_template);
        }
    }
}
