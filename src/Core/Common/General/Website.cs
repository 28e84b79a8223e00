using System.Collections.Generic;
using System.Web;
using Common.Projects;
using Common.Helpers;

namespace Common.General
{
    /// <summary>
    /// Objects represent a website and all features of it.
    /// </summary>
    public class Website
    {
        /// <summary>
        /// The website's guid
        /// </summary>
        public string Guid
        {
            // Read from configuration on every access; an absent "WebsiteGuid" setting gives an
            // empty string, never null.
            get
            {
                return SettingHelper.GetAppSetting("WebsiteGuid");
            }
        }
        /// <summary>
        /// The name of the website
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The url of the website
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// A website description
        /// </summary>
        public string Description { get; set; }
        
        /// <summary>
        /// A list containing all site pages
        /// </summary>
        public List<Page> Pages { get; set; }

        /// <summary>
        /// Gets the current page from the website's pagelist.
        /// </summary>
        public Page CurrentPage
        {
            get
            {
                // The query string is cut off before matching, so "/about?id=3" is looked up as
                // "/about".
                return SelectPage(HttpContext.Current.Request.RawUrl.Split('?')[0]);
            }
        }


        /// <summary>
        /// A list containing all of the website's projects..
        /// </summary>
        public List<Project> Projects { get; set; }


        /// <summary>
        /// Default constructor of the website class.
        /// </summary>
        public Website() { }

        /// <summary>
        /// Traverse pages to obtain the page having the same location as the raw URL.
        /// </summary>
        /// <param name="PageUrl"></param>
        /// <returns>The page object having the same raw url.</returns>
        public Page SelectPage(string PageUrl)
        {
            // Searches depth-first: each top-level page is checked before its descendants, and the
            // first match wins.
            Page result = null;
            foreach (Page Page in Pages)
            {
                if (Page.Url == PageUrl)
                    return Page;
                else
                    result = SelectChildPage(Page, PageUrl);
                if (result != null)
                    return result;
            }
            // With no match the first top-level page is returned, so an empty Pages list throws
            // here.
            return Pages[0];
        }

        /// <summary>
        /// Find a childpage from the page with extra parameters
        /// </summary>
        /// <param name="Page">The page containing the child pages.</param>
        /// <param name="PageUrl">The original rawURL.</param>
        /// <returns></returns>
        private Page SelectChildPage(Page Page, string PageUrl)
        {
            // Returns null when no descendant matches, which tells the caller to move on to the
            // next sibling.
            Page result = null;
            foreach (Page ChildPage in Page.ChildPages)
            {
                if (ChildPage.Url == PageUrl)
                    return ChildPage;
                else
                    result = SelectChildPage(ChildPage, PageUrl);
                if (result != null)
                    return result;
            }
            return result;
        }
    }
}
