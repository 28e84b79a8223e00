using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace GarteDor.Frame.Common.UITools
{
    /// <summary>
    /// Member names are used verbatim as HTML tag names through Tag.ToString(), so renaming one
    /// changes the markup.
    /// </summary>
    public enum ContainerType
    {
        div,            // instruct to render content within div tags
        p,              // instruct to render content within p tags
        span,           // instruct to render content within span tags
        ul,             // instruct to render content within ul tags (unordered list)
        ol,             // instruct to render content within ol tags (ordered list)
        li,             // instruct to render content within li tags (list)
        h1,             // instruct to render content within h1 tags
        h2,             // instruct to render content within h2 tags
        h3,             // instruct to render content within h3 tags
        h4,             // instruct to render content within h4 tags
        h5,             // instruct to render content within h5 tags
        h6,             // instruct to render content within h6 tags
        table,          // instruct to render content within table tags
        tr,             // instruct to render content within tr tags
        th,             // instruct to render content within th tags
        thead,          // instruct to render content within thead tags
        tfoot,          // instruct to render content within tfoot tags
        center,         // instruct to render content within center tags
        code,           // instruct to render content within code tags
    }

    /// <summary>
    /// A Panel that writes its own element, named by Tag, in place of Panel's usual div.
    /// </summary>
    public class Container : Panel
    {
        #region PROPERTIES

        private ContainerType _tag;

        /// <summary>
        /// Gets or sets the HTML tag to render inside its parent control.
        /// </summary>
        public ContainerType Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        private string _innerText;

        /// <summary>
        /// Get or set the Inner text.
        /// </summary>
        public string InnerText
        {
            get { return _innerText; }
            set { _innerText = value; }
        }

        /// <summary>
        /// Initializes a new instance of the Container class.
        /// </summary>
        public Container()
        {
            // Without a Tag set, renders as a div.
            this.Tag = ContainerType.div;
        }

        #endregion PROPERTIES

        /// <summary>
        /// Context management method.
        /// </summary>
        public override void RenderControl(HtmlTextWriter writer)
        {
            // Overrides the whole render, so a hidden container writes nothing, including its
            // children.
            if (!this.Visible)
                return;

            // property management
            writer.AddAttribute("id", this.ID);
            // Attributes must be added before RenderBeginTag, because they attach to the next tag
            // that opens.
            writer.AddAttribute("style", this.Style.Value);
            writer.AddAttribute("class", this.CssClass);

            // tag rendering
            writer.RenderBeginTag(this.Tag.ToString());

            // InnerText is written as given, without HTML encoding, and comes before any child
            // controls.
            if (!string.IsNullOrEmpty(InnerText))
                writer.Write(InnerText);

            // content rendering
            foreach (Control control in this.Controls)
            {
                control.RenderControl(writer);
            }

            // Closes the element opened from Tag.
            writer.RenderEndTag();
        }
    }
}
