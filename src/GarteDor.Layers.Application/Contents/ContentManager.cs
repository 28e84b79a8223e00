/*
 * Static facade over one shared ContentProvider that inserts and reads content for a page.
 * Overloads without a page fall back to the website's current page. Content types are served
 * through CacheHelper under the key ContentType.
 */
using System.Collections.Generic;
using GarteDor.Layers.Entity.PageItems.Contents;
using GarteDor.Layers.Entity.General;
using GarteDor.Layers.Core.Provider.PageItems;
using GarteDor.Layers.Entity.Users;
using GarteDor.Frame.Common.Helpers.Data;

namespace GarteDor.Layers.Application.Contents
{
    public class ContentManager
    {
        private static ContentProvider _contentprovider = new ContentProvider();

        public static Content insertContent(Page page, Content content)
        {
            return _contentprovider.insertContent(page, content);
        }

        /// <summary>
        /// Resolves SiteManager.Website on each call, which reads the current HttpContext request,
        /// so it only works inside a request.
        /// </summary>
        public static Content insertContent(Content content)
        {
            return insertContent(SiteManager.Website.CurrentPage, content);
        }

        public static List<Content> getContentByPage(Page page)
        {
            return _contentprovider.selectContentByPage(page);
        }

        public static List<Content> getContentByPage()
        {
           return getContentByPage(SiteManager.Website.CurrentPage);
        }

        public static List<ContentType> ContentTypes 
        {
            get
            {
                List<ContentType> contentTypes;
                // The provider and its method name go to CacheHelper, and the list comes back
                // through the out parameter.
                CacheHelper.AddIfNotExists("ContentType", out contentTypes, _contentprovider, "selectContentType");

                return contentTypes;
            } 
        }
    }
}
