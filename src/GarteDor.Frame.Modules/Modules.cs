/*
 * Renders site pages and their files as HTML through ASP.NET server controls: a page gallery with
 * three layouts, an image slider, an analytics tracker snippet, and Twitter and Facebook share
 * widgets. The gallery and slider resolve their data in OnLoad from SiteManager, FileManager and
 * ContentManager. They register client scripts in OnPreRender and emit markup in RenderContents,
 * so their lists are set or resolved before rendering starts. Every renderer relies on the
 * HtmlTextWriter rule that attributes queued with AddAttribute attach to the next RenderBeginTag
 * call only.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.IO;
using System.Globalization;
using System.IO.Compression;

using GarteDor.Layers.Entity.General;
using GarteDor.Layers.Entity.PageItems.Files;
using GarteDor.Layers.Entity.PageItems.Contents;
using GarteDor.Frame.Common;
using GarteDor.Frame.Common.Helpers.Class;
using GarteDor.Frame.Common.Helpers.UI;
using GarteDor.Frame.Modules.Gallery.Slider;
using GarteDor.Layers.Application;
using GarteDor.Layers.Application.Files;
using GarteDor.Layers.Application.Contents; 

using Page = GarteDor.Layers.Entity.General.Page;
using File = GarteDor.Layers.Entity.PageItems.Files.File;
using Content = GarteDor.Layers.Entity.PageItems.Contents.Content;

namespace GarteDor.Frame.Modules
{
    #region [ enum ]
    /// <summary>
    /// Selects which private renderer PageGallery.RenderContents calls; a value matching none of
    /// the three cases renders no list at all.
    /// </summary>
    public enum PageGalleryView
    {
        Grid,
        List,
        Simple 
    }
    /// <summary>
    /// Selects how Slider.OnLoad fills SliderItems, and is used only when no items were assigned
    /// beforehand.
    /// </summary>
    public enum SliderType
    {
        PageImages,
        LastPages         
    }
    #endregion

    /// <summary>
    /// Lists a set of pages as links, with a thumbnail, an image with text, or just a title and
    /// date, depending on View; the list is resolved in OnLoad and written in RenderContents.
    /// </summary>
    [ToolboxData("<{0}:PageGallery runat=server>")]
    public class PageGallery : WebControl
    {
        #region [ property ]

        public string ListCssClass { get; set; }
        public string ListItemCssClass { get; set; }
        /// <summary>
        /// When left null and PageUrl is empty, OnLoad fills this with the current page's child
        /// pages.
        /// </summary>
        public List<Page> Pages { get; set; }
        public PageGalleryView View {get;set;}
        /// <summary>
        /// When set, OnLoad replaces Pages with the children of the page found at this URL, even if
        /// Pages was already assigned.
        /// </summary>
        public string PageUrl { get; set; }
        /// <summary>
        /// Caps how many pages are rendered; zero or a negative value means no cap.
        /// </summary>
        public int ItemCount { get; set; }
        public bool ShowHeader { get; set; }
        
        #endregion

        /// <summary>
        /// Page whose title is shown as the optional heading: the site's current page, or the page
        /// looked up by PageUrl.
        /// </summary>
        private Page currentPage { get; set; }
 


        #region [ protected method ]

        /// <summary>
        /// prepara la lista delle pagine per la gallery
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            currentPage = SiteManager.Website.CurrentPage;

            // Precedence: a PageUrl always wins, explicit Pages are kept only when PageUrl is
            // empty, and the current page's children are the fallback.
            if (Pages == null && string.IsNullOrEmpty(PageUrl))
                Pages = currentPage.ChildPages;
            else if (!string.IsNullOrEmpty(PageUrl))
            {
                currentPage = SiteManager.Website.SelectPageByUrl(PageUrl); 
                Pages = currentPage.ChildPages;
            }
        }

        #endregion

        #region [ rendering method ]

        /// <summary>
        /// Writes one ul with ListCssClass and one li per page, each showing the page's first Thumb
        /// file as a linked image followed by a title paragraph, or a linked title alone when the
        /// page has no thumbnail.
        /// </summary>
        private void generateGridView(HtmlTextWriter output)
        {
            output.AddAttribute(HtmlTextWriterAttribute.Class, ListCssClass);
            output.RenderBeginTag(HtmlTextWriterTag.Ul);

            int i = 1;
            foreach (Page p in this.Pages)
            {
                // The counter starts at 1, so with ItemCount 3 pages 1 to 3 render and the loop
                // stops when i reaches 4.
                if (ItemCount > 0 && i - 1 == ItemCount)
                    break;

                // Only the first file of type Thumb is used; later thumbnails of the same page are
                // ignored.
                List<File> files = FileManager.getFileByPage(p);
                File file = null;
                foreach (File f in files)
                {
                    if (f.TypeID == FileType.Thumb)
                    {
                        file = f;
                        break;
                    }
                }//foreach

                // Ids come from the 1-based loop counter, giving id1, id2 and so on in list order.
                string id = "id" + i.ToString();
                string title = p.Title;
                string url = p.Url;
                string src = (file != null) ? file.Url : string.Empty;
                // The page type's name serves both as the li class and as the rel of the link, so
                // scripts and styles can group items by page type.
                string rel = SiteManager.PageTypes.Find("ID", p.typeID).Name; 

                output.AddAttribute(HtmlTextWriterAttribute.Id, id);
                output.AddAttribute(HtmlTextWriterAttribute.Class, rel);
                output.RenderBeginTag(HtmlTextWriterTag.Li);
                
                // With an image, the anchor wraps the img and the title follows as plain text in a
                // separate paragraph below.
                if (!string.IsNullOrEmpty(src))
                {
                    output.AddAttribute(HtmlTextWriterAttribute.Href, url);
                    output.AddAttribute(HtmlTextWriterAttribute.Class, ListItemCssClass);
                    output.AddAttribute(HtmlTextWriterAttribute.Rel,rel);
                    output.AddAttribute(HtmlTextWriterAttribute.Title, title);
                    output.RenderBeginTag(HtmlTextWriterTag.A);

                    
                    output.AddAttribute(HtmlTextWriterAttribute.Src, src);
                    output.AddAttribute(HtmlTextWriterAttribute.Alt,title);
                    output.RenderBeginTag(HtmlTextWriterTag.Img);
                    output.RenderEndTag();
                    
                    output.RenderEndTag();
                }

                if (!string.IsNullOrEmpty(src))
                {
                    output.RenderBeginTag(HtmlTextWriterTag.P);
                    output.Write(title);
                    output.RenderEndTag();
                }
                else
                {
                    // Without an image, the title paragraph itself becomes the link so the item
                    // stays clickable.
                    output.AddAttribute(HtmlTextWriterAttribute.Href, url);
                    output.AddAttribute(HtmlTextWriterAttribute.Class, ListItemCssClass);
                    output.AddAttribute(HtmlTextWriterAttribute.Rel, rel);
                    output.AddAttribute(HtmlTextWriterAttribute.Title, title);
                    output.RenderBeginTag(HtmlTextWriterTag.A);
                    output.RenderBeginTag(HtmlTextWriterTag.P);
                    output.Write(title);
                    output.RenderEndTag();
                    output.RenderEndTag();
                }

                output.RenderEndTag();
                i++;
            }//foreach

            output.RenderEndTag();
        }
        /// <summary>
        /// Writes one div per page with ListCssClass, holding an h2 header with date and linked
        /// title, the page's first Image file as a linked picture, and every Text content of the
        /// page as a paragraph.
        /// </summary>
        private void generateListView(HtmlTextWriter output)
        {
            int i = 1;
            foreach (Page p in this.Pages)
            {
                if (ItemCount > 0 && i - 1 == ItemCount)
                    break;

                // Contents are loaded for every page even when none are text; only Text-type
                // entries are written further down.
                List<Content> contents = ContentManager.getContentByPage(p);
                List<File> files = FileManager.getFileByPage(p);
                File file = null;
                foreach (File f in files)
                {
                    // Unlike the grid, this view looks for a full Image file rather than a Thumb.
                    if (f.TypeID == FileType.Image)
                    {
                        file = f;
                        break;
                    }
                }//foreach

                string id = "id" + i.ToString();
                string title = p.Title;
                string url = p.Url;
                string src = (file != null) ? file.Url : string.Empty;
                string rel = SiteManager.PageTypes.Find("ID", p.typeID).Name;   

                output.AddAttribute(HtmlTextWriterAttribute.Id, id);
                output.AddAttribute(HtmlTextWriterAttribute.Class, ListCssClass);
                output.RenderBeginTag(HtmlTextWriterTag.Div);
                
                // header
                output.AddAttribute(HtmlTextWriterAttribute.Class, rel);
                // The h2 takes the page type name as its class from the attribute queued just
                // above.
                output.RenderBeginTag(HtmlTextWriterTag.H2);

                
                output.RenderBeginTag(HtmlTextWriterTag.Span);
                output.Write(Formatter.Date(p.Date));
                output.RenderEndTag();

                output.AddAttribute(HtmlTextWriterAttribute.Href, url);
                output.AddAttribute(HtmlTextWriterAttribute.Rel, rel);
                output.AddAttribute(HtmlTextWriterAttribute.Title, string.Empty);
                output.RenderBeginTag(HtmlTextWriterTag.A);
                output.Write(title);
                output.RenderEndTag();

                output.RenderEndTag();

                // image
                if (!string.IsNullOrEmpty(src))
                {
                    // The paragraph around the image carries ListItemCssClass; it is rendered only
                    // when an Image file was found.
                    output.AddAttribute(HtmlTextWriterAttribute.Class, ListItemCssClass);
                    output.RenderBeginTag(HtmlTextWriterTag.P);

                    output.AddAttribute(HtmlTextWriterAttribute.Href, url);
                    output.AddAttribute(HtmlTextWriterAttribute.Rel, rel);
                    output.AddAttribute(HtmlTextWriterAttribute.Title, string.Empty);
                    output.RenderBeginTag(HtmlTextWriterTag.A);
                    output.AddAttribute(HtmlTextWriterAttribute.Src, src);
                    output.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
                    output.RenderBeginTag(HtmlTextWriterTag.Img);
                    output.RenderEndTag();
                    output.RenderEndTag();
                    
                    output.RenderEndTag();
                }

                if (contents.Count > 0)
                {
                    foreach (Content c in contents)
                    {
                        // Each Text content gets its own paragraph, written in the order the
                        // content manager returned them; other content types are skipped.
                        if (c.TypeID == ContentType.Text)
                        {
                            output.RenderBeginTag(HtmlTextWriterTag.P);
                            output.Write(c.ContentText);
                            output.RenderEndTag();
                        }
                    }//foreach
                }//if

                output.RenderEndTag();
                i++;
            }//foreach
        }
        /// <summary>
        /// Writes one div per page containing a single paragraph with the linked title followed by
        /// the formatted date, and no images or body text.
        /// </summary>
        private void generateSimpleView(HtmlTextWriter output)
        {
            int i = 1;
            foreach (Page p in this.Pages)
            {
                if (ItemCount > 0 && i - 1 == ItemCount)
                    break;

                string id = "id" + i.ToString();
                string title = p.Title;
                string url = p.Url;
                string rel = SiteManager.PageTypes.Find("ID", p.typeID).Name;   

                output.AddAttribute(HtmlTextWriterAttribute.Id, id);
                output.AddAttribute(HtmlTextWriterAttribute.Class, ListCssClass);
                output.RenderBeginTag(HtmlTextWriterTag.Div);
                
                // header
                output.AddAttribute(HtmlTextWriterAttribute.Class, rel);
                output.RenderBeginTag(HtmlTextWriterTag.P);
                output.AddAttribute(HtmlTextWriterAttribute.Href, url);
                output.AddAttribute(HtmlTextWriterAttribute.Rel, rel);
                output.AddAttribute(HtmlTextWriterAttribute.Title, string.Empty);
                output.RenderBeginTag(HtmlTextWriterTag.A);
                output.Write(title);
                output.RenderEndTag();

                output.RenderBeginTag(HtmlTextWriterTag.Span);
                output.Write(Formatter.Date(p.Date));
                output.RenderEndTag();

                // First end tag closes the paragraph, the second closes the page's div.
                output.RenderEndTag();
                output.RenderEndTag();

                i++;
            }//foreach
        }
        #endregion

        #region [ event ]

        /// <summary>
        /// registra lo script jQuery
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // The gallery script is included only when a client script block keyed readySubMenu
            // has already been registered on the page type; otherwise the gallery renders without
            // PageGallery.js.
            if (this.Page.ClientScript.IsClientScriptBlockRegistered(typeof(System.Web.UI.Page), "readySubMenu"))
                this.Page.ClientScript.RegisterClientScriptInclude(typeof(System.Web.UI.Page),
                    "PageGallery.js", this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "GarteDor.Frame.Modules.Gallery.PageGallery.js"));
        }

        /// <summary>
        /// genera il contenuto della galleria
        /// </summary>
        protected override void RenderContents(HtmlTextWriter output)
        {
            // List markup is built in this buffer and copied to the real output at the end.
            StringBuilder s = new StringBuilder();
            HtmlTextWriter textWriter = new HtmlTextWriter(new StringWriter(s, CultureInfo.InvariantCulture));
            
            // header
            if (ShowHeader)
            {
                // The heading is written directly to output and the buffer is only flushed
                // afterwards, so the heading always precedes the list.
                output.RenderBeginTag(HtmlTextWriterTag.H2);
                output.Write(currentPage.Title);
                output.RenderEndTag();
            }//if

            switch (View)
            {
                case PageGalleryView.Grid:
                    generateGridView(textWriter);
                    break;
                case PageGalleryView.List:
                    generateListView(textWriter);
                    break;
                case PageGalleryView.Simple:
                    generateSimpleView(textWriter);
                    break;
            }

            // Copies the buffered list into the control's own output, after the optional heading.
            output.Write(s.ToString());
        }

        #endregion
    }

    

    [ToolboxData("<{0}:GoogleAnalytics runat=server></{0}:GoogleAnalytics>")]
    [DefaultProperty("TrackerID")] 
    public class GoogleAnalytics : WebControl
    {
        #region [ member ]
        /// <summary>
        /// Tracker loader template; string.Format fills its single placeholder with TrackerID, and
        /// the script picks the https host when the page itself is served over https.
        /// </summary>
        private static string _javascript = "var gaJsHost = ((\"https:\" == document.location.protocol) ? \"https://ssl.\" : \"http://www.\");document.write(unescape(\"%3Cscript src='\" + gaJsHost + \"google-analytics.com/ga.js' type='text/javascript'%3E%3C/script%3E\"));var pageTracker = _gat._getTracker('{0}');pageTracker._initData();pageTracker._trackPageview();";

        #endregion

        #region [ property ]
        /// <summary>
        /// traking ID 
        /// </summary>
        [Category("Setting"), DefaultValue(""), Localizable(true), Bindable(true)]
        public string TrackerID {get;set; }
        #endregion

        #region [ bind event ]

        protected override void RenderContents(HtmlTextWriter output)
        {
            // An empty TrackerID still renders the script, with an empty tracker id passed to the
            // tracker call.
            output.Write(JSHelper.Include(string.Format(_javascript, TrackerID), true));
        }
        #endregion
    }




    /// <summary>
    /// Shows a row of linked images inside a div with id slider, taken either from the current
    /// page's files or from the newest pages, and registers the slider script only when there is
    /// something to show.
    /// </summary>
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:Slider runat=server />")]
    public class Slider : WebControl
    {
        #region [ property ]
        /// <summary>
        /// Items assigned from outside are kept as they are; OnLoad builds a list only when this is
        /// null.
        /// </summary>
        public List<SliderItem> SliderItems { get; set; }
        /// <summary>
        /// File type used to pick slider images; left at none it becomes Image in OnLoad.
        /// </summary>
        public FileType ImageType { get; set; }
        public SliderType Type { get; set; }
        /// <summary>
        /// Maximum number of items; zero or negative means no limit, though LastPages also sizes
        /// its page query from this value.
        /// </summary>
        public int ItemCount { get; set; }
        #endregion

        #region [ protected ]

        /// <summary>
        /// prepara la lista degli item che compongono lo slider
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Defaulting here means both prepare methods always filter on a concrete file type.
            if (ImageType == FileType.none)
                ImageType = FileType.Image;

            if (SliderItems == null)
            {
                switch (Type)
                {
                    case SliderType.PageImages:
                        SliderItems = prepareImages();
                        break;
                    case SliderType.LastPages:
                        SliderItems = prepareLastPages();
                        break;
                }
            }
        }

        /// <summary>
        /// Takes at most one matching image per recent page. With ItemCount 5, fifteen recent pages
        /// are fetched, and pages without a file of ImageType are skipped, so fewer than five items
        /// can result.
        /// </summary>
        private List<SliderItem> prepareLastPages()
        {
            List<Page> pages = SiteManager.selectRecentPage(this.ItemCount * 3);
            List<SliderItem> sliderItem = new List<SliderItem>();

            int i = 0;
            foreach (Page p in pages)
            {
                // The page's files are narrowed again with FindAll on PageGuid against the page's
                // own Guid.
                List<GarteDor.Layers.Entity.PageItems.Files.File> files = 
                    FileManager.getFileByPage(p).FindAll("PageGuid", p.Guid);
                
                foreach (GarteDor.Layers.Entity.PageItems.Files.File f in files)
                {
                    if (f.TypeID != ImageType) 
                        continue;

                    // Once the cap is reached this only leaves the inner loop; the remaining pages
                    // are still visited but add nothing.
                    if (ItemCount > 0 && i == ItemCount)
                        break;

                    // Items from this path carry the page URL and title, so each image links to
                    // its page with a caption.
                    SliderItem item = new SliderItem(f,p.Url);
                    item.Title = p.Title;
                    sliderItem.Add(item);
                    i++;
                    // Stops after the first matching file so each page contributes a single image.
                    break;
                }//foreach file
            }//foreach page

            return sliderItem;
        }
        /// <summary>
        /// Collects the current page's files of ImageType, in list order, up to ItemCount; the
        /// items carry no page URL or title.
        /// </summary>
        private List<SliderItem> prepareImages()
        {
            Page currPage = SiteManager.Website.CurrentPage; 
            List<GarteDor.Layers.Entity.PageItems.Files.File> files = FileManager.getFileByPage(currPage).FindAll("PageGuid",currPage.Guid);
            List<SliderItem> sliderItem = new List<SliderItem>();

            int i = 0;
            foreach (GarteDor.Layers.Entity.PageItems.Files.File f in files)
            {
                if (f.TypeID != ImageType)
                    continue;

                if (ItemCount > 0 && i == ItemCount)
                    break;

                // No page URL is given here, so the rendered link falls back to #.
                SliderItem item = new SliderItem(f);
                sliderItem.Add(item);

                i++;
            }

            return sliderItem;
        }
        #endregion

        #region [ private member ]

        /// <summary>
        /// Renders nothing when the list is null or empty; otherwise one anchor per item with an
        /// optional title span and the image.
        /// </summary>
        private void GenerateSlider(HtmlTextWriter output)
        {
            if (SliderItems != null && SliderItems.Count > 0)
            {
                output.AddAttribute(HtmlTextWriterAttribute.Id, "slider");
                output.RenderBeginTag(HtmlTextWriterTag.Div);
                
                foreach (SliderItem item in SliderItems)
                {
                    // Items without a page URL still get an anchor with href # so every image
                    // keeps the same markup.
                    if (!string.IsNullOrEmpty(item.PageUrl))
                        output.AddAttribute(HtmlTextWriterAttribute.Href, item.PageUrl);
                    else
                        output.AddAttribute(HtmlTextWriterAttribute.Href, "#");
                    
                    output.RenderBeginTag(HtmlTextWriterTag.A);

                    if (!string.IsNullOrEmpty(item.Title))
                    {
                        output.RenderBeginTag(HtmlTextWriterTag.Span);
                        output.Write(item.Title);
                        output.RenderEndTag();
                    }

                    output.AddAttribute(HtmlTextWriterAttribute.Src, item.Url);
                    output.AddAttribute(HtmlTextWriterAttribute.Alt,"");
                    output.AddAttribute(HtmlTextWriterAttribute.Title, "");
                    output.RenderBeginTag(HtmlTextWriterTag.Img);
                    output.RenderEndTag();
                    
                    output.RenderEndTag();
                }//foreach

                output.RenderEndTag();
            }
            
        }
        #endregion

        #region [ event ]
        /// <summary>
        /// Sets a pauseTime variable for the slider script: 9999999 for a single image and 4000 for
        /// several. Nothing is registered when there are no items.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            if (SliderItems != null && SliderItems.Count > 0)
            {
                // The block key readyNivo is registered on the page type, so a second slider on
                // the same page does not add another pauseTime block.
                if (SliderItems.Count == 1)
                    this.Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page), 
                        "readyNivo", string.Format("var pauseTime = {0};", "9999999"), true);
                else
                    this.Page.ClientScript.RegisterClientScriptBlock(typeof(System.Web.UI.Page), 
                        "readyNivo", string.Format("var pauseTime = {0};", "4000"), true);

                this.Page.ClientScript.RegisterClientScriptInclude(typeof(System.Web.UI.Page),
                    "Slider.js", this.Page.ClientScript.GetWebResourceUrl(this.GetType(), "GarteDor.Frame.Modules.Gallery.Slider.Slider.js"));
            }
        }
        protected override void RenderContents(HtmlTextWriter output)
        {
            this.GenerateSlider(output);
        }
        #endregion
    }



    #region [ social control ]
    /// <summary>
    /// Writes a fixed share link and loads the Twitter widgets script that turns it into a button.
    /// </summary>
    [ToolboxData("<{0}:TwitterButton runat=server />")]
    public class TwitterButton : WebControl
    {
        private string _template = "<a href='http://twitter.com/share' class='twitter-share-button' data-count='horizontal'>Tweet</a>";

        protected override void OnPreRender(EventArgs e)
        {
            this.Page.ClientScript.RegisterClientScriptInclude(typeof(System.Web.UI.Page),
                "twitterready", "http://platform.twitter.com/widgets.js");
        }

        protected override void RenderContents(HtmlTextWriter output)
        {
            output.Write(_template); 
        }
    }

    /// <summary>
    /// Writes an SDK init script and a like element for the current page's absolute URL, with
    /// colour scheme and send option taken from the properties.
    /// </summary>
    [ToolboxData("<{0}:FacebookButton runat=server />")]
    public class FacebookButton : WebControl
    {
        /// <summary>
        /// Placeholders {0}, {1} and {2} are filled with string.Replace, not string.Format, because
        /// the braces in the FB.init call would make string.Format throw.
        /// </summary>
        private string _template = @"<div id='fb-root'></div>     
            <script>
                FB.init({
                    appId: 'YOUR_FACEBOOK_APP_ID',
                    status: true, // check login status
                    cookie: true, // enable cookies to allow the server to access the session
                    xfbml: true  // parse XFBML
                });
            </script>
            <fb:like href='{0}'
                send='{2}' width='450' layout='button_count' show_faces='false' colorscheme='{1}' font=''>
            </fb:like>";
        
        public string ColorScheme { get; set; }
        public bool Send { get; set; }

        public FacebookButton()
        {
            // Send renders as the lowercase text false unless it is set to true.
            Send = false; 
        }

        protected override void OnPreRender(EventArgs e)
        {
            this.Page.ClientScript.RegisterClientScriptInclude(typeof(System.Web.UI.Page),
                "fbready","http://connect.facebook.net/en_US/all.js");
        }
        protected override void RenderContents(HtmlTextWriter output)
        {
            // The href is the site URL joined directly to the current page URL. A null ColorScheme
            // makes Replace remove {1}, leaving colorscheme empty, and Send becomes true or false
            // in lowercase.
            output.Write(_template.Replace("{0}",
                SiteManager.Website.Url + SiteManager.Website.CurrentPage.Url).Replace("{1}",ColorScheme).
                Replace("{2}",Send.ToString().ToLower())
                ); 
        }
        
    }



    #endregion
}
