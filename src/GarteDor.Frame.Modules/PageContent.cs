/*
 * Writes the title and text of every content item on the current page whose type matches Type,
 * optionally wrapping each in a chosen HTML tag. OnLoad fills in PageContent as the type when none
 * was set, and RenderContents buffers the output of generatePageContent before writing it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using GarteDor.Layers.Application;
using GarteDor.Layers.Application.Contents;
using GarteDor.Layers.Entity.PageItems.Contents;
using Content = GarteDor.Layers.Entity.PageItems.Contents.Content;

namespace GarteDor.Frame.Modules
{
    [ToolboxData("<{0}:PageContent runat=server/>")]
    public class PageContent : WebControl
    {
        /// <summary>
        /// Tag wrapped around each title; Unknown writes the title with no wrapper.
        /// </summary>
        public HtmlTextWriterTag TitleHtmlTag
        {
            get { return _titleHtmlTag; }
            set { _titleHtmlTag = value; }
        }

        /// <summary>
        /// Same rule for the text: Unknown writes it bare.
        /// </summary>
        public HtmlTextWriterTag TextHtmlTag
        {
            get { return _textHtmlTag; }
            set { _textHtmlTag = value; }
        }

        public ContentType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        private HtmlTextWriterTag _titleHtmlTag;
        private HtmlTextWriterTag _textHtmlTag;
        private ContentType _type;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Items are matched on this value, so a control left at Unknown shows the page's
            // PageContent items.
            if (Type == ContentType.Unknown)
                Type = ContentType.PageContent;
        }

        private void generatePageContent(HtmlTextWriter output)
        {
            // Items are written in the order ContentManager returns them, so several matching
            // items appear one after another.
            List<Content> contents = ContentManager.getContentByPage();

            foreach (var item in contents)
            {
                if (Type == item.TypeID)
                {
                    // An item with a null or empty title gets no title element at all, even when
                    // TitleHtmlTag is set; its text is still written.
                    if (!String.IsNullOrEmpty(item.ContentTitle))
                    {
                        if (TitleHtmlTag == HtmlTextWriterTag.Unknown)
                            output.Write(item.ContentTitle);
                        else
                        {
                            output.RenderBeginTag(TitleHtmlTag);
                            output.Write(item.ContentTitle);
                            output.RenderEndTag();
                        }
                    }

                    // Title and text are written as stored, so any markup in them is rendered as
                    // HTML.
                    if (TextHtmlTag == HtmlTextWriterTag.Unknown)
                        output.Write(item.ContentText);
                    else
                    {
                        output.RenderBeginTag(TextHtmlTag);
                        output.Write(item.ContentText);
                        output.RenderEndTag();
                    }
                }
            }
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            StringBuilder sbControl = new StringBuilder();
            HtmlTextWriter htmlWriter = new HtmlTextWriter(new StringWriter(sbControl, CultureInfo.InvariantCulture));

            generatePageContent(htmlWriter);

            output.Write(sbControl.ToString());
        }
    }
}
