/*
 * Reads website settings, a website with its whole page tree, recent pages and page types through
 * stored procedures, and maps the result rows onto entity classes with ClassMapper. Every query
 * runs the same clear, add parameters, execute, close sequence on the Database inherited from
 * Provider, so each call starts with an empty parameter list.
 */
using System;
using System.Collections.Generic;
using GarteDor.Frame.Common.Helpers.Class;
using GarteDor.Layers.Entity.General;
using System.Data;

namespace GarteDor.Layers.Core.Provider
{
    public class GeneralProvider : Provider
    {
        public GeneralProvider()
            : base()
        {
            this.SetDefaultConnection();
        }

        public List<WebsiteSetting> selectWebsiteSettingAll(Website website)
        {
            Database.clear();
            Database.addParameter("@website_guid", website.Guid);
            DataTable dtable = Database.executeQuery("SU_selectWebsiteSettingAll");
            Database.close();

            return ClassMapper.ToClassList<WebsiteSetting>(dtable);
        }

        public Website selectWebsite(Website website)
        {
            website = new Website();
            Database.clear();
            Database.addParameter("@guid", website.Guid);
            // Rows[0] throws when the procedure returns no row.
            DataRow drowWebsite = Database.executeQuery("SU_selectWebsite").Rows[0];

            website = ClassMapper.ToClass<Website>(drowWebsite);

            // This page carries the website's guid, so the first selectPage call runs with @guid
            // set to that guid and its rows become the top-level pages.
            Page webPage = new Page(website.Guid);
            selectPage(webPage, website);
            Database.close();

            website.Pages = webPage.ChildPages;

            foreach (Page page in website.Pages)
            {
                // Without this, the top-level pages would still point at the root page built
                // above, which is not part of the returned website.
                page.ParentPage = null;
            }

            return website;
        }

        public List<Page> selectRecentPage(Website website, int count)
        {
            Database.clear();
            Database.addParameter("@website_guid", website.Guid);
            Database.addParameter("@count", count);
            DataTable dtable = Database.executeQuery("SU_selectRecentPage");
            Database.close();

            return ClassMapper.ToClassList<Page>(dtable);
        }

        /// <summary>
        /// Builds the tree depth-first. Each row returned for the parent's guid becomes a child
        /// page, is linked both ways and is then expanded by a recursive call. The table is fully
        /// read and the connection closed before the loop, so the recursive calls can reuse the
        /// shared command. Recursion stops at a page with no rows.
        /// </summary>
        private void selectPage(Page page, Website website)
        {
            Database.clear();
            Database.addParameter("@guid", page.Guid);
            Database.addParameter("@website_guid", website.Guid);
            DataTable dtable = Database.executeQuery("SU_selectPage");
            Database.close();

            foreach (DataRow row in dtable.Rows)
            {
                Page childPage = ClassMapper.ToClass<Page>(row);
                childPage.ParentPage = page;
                page.ChildPages.Add(childPage);
                selectPage(childPage, website);
            }
        }

        public List<PageType> selectPageType()
        {
            Database.clear();
            DataTable dtable = Database.executeQuery("SU_selectPageType");
            Database.close();

            return ClassMapper.ToClassList<PageType>(dtable);
        }
    }
}
