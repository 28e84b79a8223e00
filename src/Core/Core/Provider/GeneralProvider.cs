/*
 * Loads a website's details, its page tree and its projects through one shared MssqlDatabase.
 * selectWebsite reads the website row, fills a root Page by recursing through selectPage, fills
 * the project list, then closes the connection. Every query reuses the same command, so each
 * method clears its parameters before adding its own.
 */
using Data.Connection.Database;
using Common.General;
using Common.Projects;
using System.Collections.Generic;
using System;

namespace Core.Provider
{
    public class GeneralProvider
    {
        private MssqlDatabase _database = new MssqlDatabase();
        public MssqlDatabase Database
        {
            get
            {
                return _database;
            }
            set
            {
                _database = value;
            }
        }

        /// <summary>
        /// Loading happens only for a null argument; a non-null website is returned as passed.
        /// </summary>
        public Website selectWebsite(Website website)
        {
            if (website == null)
            {
                website = new Website();
                _database.clear();
                _database.addParameter("@guid", website.Guid);
                // Only the first row is read; an empty result makes Rows[0] throw.
                var row = _database.executeQuery("SU_selectWebsite").Rows[0];
                website.Name = row["Name"].ToString();
                website.Url = row["Url"].ToString();
                website.Description = row["Description"].ToString();
                // A root Page keyed by the website's Guid collects the top-level pages, which
                // become website.Pages.
                Page page = new Page(website.Guid);
                selectPage(page, website);
                selectProjects(website);
                _database.close();
                website.Pages = page.ChildPages;
            }
            return website;
        }

        public void selectPage(Page page, Website website)
        {
            _database.clear();
            _database.addParameter("@guid", page.Guid);
            _database.addParameter("@website_guid", website.Guid);
            var table = _database.executeQuery("SU_selectPage");
            // The result is already fully in the DataTable, so the recursive calls can clear and
            // reuse the shared command without disturbing this loop; recursion ends when a query
            // returns no rows.
            foreach (System.Data.DataRow row in table.Rows)
            {
                Page currentPage = new Page(row["guid"].ToString());
                currentPage.Title = row["Title"].ToString();
                currentPage.Content = row["Content"].ToString();
                currentPage.ContentTitle = row["content_title"].ToString();
                currentPage.ParentTitle = row["parent_title"].ToString();
                currentPage.ParentGuid = row["su_page_guid"].ToString();
                // int.Parse throws on non-numeric text; a value such as 2 becomes PageEnum 2 even
                // if no member defines it.
                currentPage.Type = (PageEnum)Enum.ToObject(typeof(PageEnum), int.Parse(row["su_page_type"].ToString()));
                page.ChildPages.Add(currentPage);
                selectPage(currentPage, website);
            }
        }

        public void selectProjects(Website website)
        {
            website.Projects = new List<Project>();
            _database.clear();
            _database.addParameter("@website_guid", website.Guid);
            var table = _database.executeQuery("SU_selectProject");
            foreach (System.Data.DataRow row in table.Rows)
            {
                Project project = new Project(row["guid"].ToString());
                project.Title = row["Title"].ToString();
                project.Content = row["Content"].ToString();
                project.Category = row["Category"].ToString();
                // A DBNull date makes this cast throw.
                project.Date = (DateTime)row["Date"];
                website.Projects.Add(project);
            }
        }
    }
}
