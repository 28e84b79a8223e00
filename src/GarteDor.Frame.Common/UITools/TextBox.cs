/*
 * A Web Forms text box whose title attribute is set or cleared just before each render, according
 * to ShowTitle.
 */
using System;
using System.Web;
using System.Web.UI;

namespace GarteDor.Frame.Common.UITools
{
    public class TextBox : System.Web.UI.WebControls.TextBox
    {
        private bool _isshowtitle;

        public bool ShowTitle
        {
            get { return _isshowtitle; }
            set { _isshowtitle = value; }
        }

        public string Title
        {
            set
            {
                // Write-only; PrepareControl reads the value back through Attributes.
                this.Attributes.Add("Title", value);
            }
        }

        public TextBox()
        {
        }

        public override void RenderControl(HtmlTextWriter writer)
        {
            // Runs before the base render so the adjusted class and title are written out.
            PrepareControl();
            base.RenderControl(writer);
        }

        private void PrepareControl()
        {
            if (ShowTitle)
            {
                this.CssClass += " HINT ";
                if (String.IsNullOrEmpty(this.Attributes["Title"]))
                    this.Attributes["Title"] = this.ID;
            }
            else
                this.Attributes["Title"] = string.Empty;

            // Collapses the double spaces left by concatenating " HINT "; it is a single pass, so
            // longer runs shrink but may remain.
            this.CssClass = this.CssClass.Replace("  ", " ");
        }
    }
}
