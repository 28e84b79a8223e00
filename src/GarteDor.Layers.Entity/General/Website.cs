/*
 * Holds a site's pages and resolves a request path to one of them. CurrentPage drops the query
 * string from RawUrl and passes the path to SelectPageByUrl, which tries each top-level page and
 * then descends through SelectChildPage.
 */
using System;
using System.Collections.Generic;
using GarteDor.Frame.Common.Helpers;

namespace GarteDor.Layers.Entity.General
{
    [Serializable]
    public class Website
    {
        #region Properties
        public string RawUrl { get; set; }
        /// <summary>
        /// Read from app settings on every access. A missing or malformed value makes the Guid
        /// constructor throw.
        /// </summary>
        public Guid Guid => new Guid(SettingHelper.GetAppSetting("WebsiteGuid"));
        public List<Page> PageQueue { get; set; }
        public List<Page> Pages { get; set; }
        public Page CurrentPage => SelectPageByUrl(RawUrl.Split('?')[0]);
        public string Name { get; set; }
        public string Url { get; set; }
        public string Description { get; set; }
        #endregion
        #region Constructors
        #endregion
        #region Public Methods
        /// <summary>
        /// Example: with top page /About and child /About/Team, the path /About/Team has no
        /// top-level match. Because it contains /About, /Team is left, and the child search
        /// rebuilds /About/Team. Unmatched paths return the first page.
        /// </summary>
        public Page SelectPageByUrl(string PageUrl)
        {
            Page page = null;
            foreach (var p in Pages)
            {
                if (p.Url == PageUrl)
                    return p;
                if (PageUrl.Contains(p.Url))
                    page = SelectChildPage(p, PageUrl.Replace(p.Url, string.Empty));
                else
                    page = SelectChildPage(p, PageUrl);
                if (page != null)
                    return page;
            }
           
            return Pages[0];
        }
        #endregion
        #region Private Methods
        private Page SelectChildPage(Page Page, string ChildUrl)
        {
            Page page = null;
            string url = Page.Url + ChildUrl;
            foreach (Page p in Page.ChildPages)
            {
                if (p.Url == url)
                    return p;
                page = SelectChildPage(p, url.StartsWith(p.Url + "/") ? url.Substring(p.Url.Length) : ChildUrl);
                if (page != null)
                    return page;
            }
            return page;
        }
        #endregion
    }
}
