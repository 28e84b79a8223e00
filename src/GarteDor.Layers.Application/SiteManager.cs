/*
 * Static access point for site-wide data. The website object and lookup lists come from
 * CacheHelper through one shared GeneralProvider, while the postback flag lives in
 * HttpContext.Items for a single request. Each read of Website asks the cache again and sets
 * RawUrl from the current request on the object it gets back, and the other members read Website
 * anew each time they use it.
 */
using System.Collections.Generic;
using System.Web;
using GarteDor.Layers.Core.Provider;
using GarteDor.Layers.Entity.General;
using GarteDor.Layers.Entity.Users;
using GarteDor.Frame.Common.Helpers.Data;
using GarteDor.Frame.Common.Helpers.Class;
using GarteDor.Layers.Entity;

namespace GarteDor.Layers.Application
{
    public class SiteManager
    {
        #region Website Collections

        public static bool isPostBack
        {
            // Reads as false when nothing was stored for this request, because the is-bool test
            // fails on a missing item.
            get { return HttpContext.Current.Items["isPostBack"] is bool && (bool)HttpContext.Current.Items["isPostBack"]; }
            // Items is per request, so BaseMasterPage.OnInit must set this before FormManager.Add
            // checks it.
            set { HttpContext.Current.Items["isPostBack"] = value; }
        }

        public static Website Website
        {
            get
            {
                Website website = new Website();
                CacheHelper.AddIfNotExists("Website", out website, _generalprovider, "selectWebsite", website);
                website.RawUrl = HttpContext.Current.Request.RawUrl;

                return website;
            }
        }

        #endregion

        #region General Provider

        private static GeneralProvider _generalprovider = new GeneralProvider();

        public static List<PageType> PageTypes 
        {
            get
            {
                List<PageType> pagetypes;
                CacheHelper.AddIfNotExists("PageTypes", out pagetypes, _generalprovider, "selectPageType");

                return pagetypes;
            }
        }

        public static List<WebsiteSetting> WebsiteSetting
        {
            get
            {
                List<WebsiteSetting> websitesettings;
                CacheHelper.AddIfNotExists("WebsiteSetting", out websitesettings, _generalprovider, "selectWebsiteSettingAll", Website);

                return websitesettings;
            }
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Takes the recent pages from the provider and swaps each for the page the Website object
        /// finds by the same Url, so callers get those instances. Every loop pass reads the Website
        /// property again; for count 5, that is five more cache lookups.
        /// </summary>
        public static List<Entity.General.Page> selectRecentPage(int count)
        {
            List<Entity.General.Page> pages = _generalprovider.selectRecentPage(Website, count);
            List<Entity.General.Page> selectedpages = new List<Entity.General.Page>();
            
            foreach (Entity.General.Page page in pages)
                selectedpages.Add(Website.SelectPageByUrl(page.Url));
            
            return selectedpages;
        }

        /// <summary>
        /// ClassCollection.Find matches on the property named by the string ID, across the cached
        /// PageTypes list.
        /// </summary>
        public static PageType FindPageTypeByID(int ID)
        {
            return ClassCollection.Find(PageTypes, "ID", ID);
        }

        public static WebsiteSetting FindWebsiteSettingByKey(string key)
        {
            return ClassCollection.Find(WebsiteSetting, "Key", key);
        }
        #endregion
    }
}
