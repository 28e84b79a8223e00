using System.Collections.Generic;
using System.Web;

namespace Common.General
{
    /// <summary>
    /// Objects represent all site pages.
    /// </summary>
    public class Page
    {
        /// <summary>
        /// The list is created once and never replaced; ChildPages hands out this same instance, so
        /// callers add and remove children on it directly.
        /// </summary>
        private List<Page> _childPages = new List<Page>();

        #region "Properties"

        /// <summary>
        /// The unique identification string of the page
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// The title of the page
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The content title of the page
        /// </summary>
        public string ContentTitle { get; set; }

        /// <summary>
        /// The main content of the page 
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// The title of the parent of the page, if any - empty otherwise.
        /// </summary>
        public string ParentTitle { get; set; }

        /// <summary>
        /// A derived URL.
        /// </summary>
        public string Url
        {
            get
            {
                // Only an empty string counts as "no parent". A null ParentTitle falls through and
                // gives "//Title".
                if (ParentTitle == string.Empty)
                    return "/" + Title;
                // For example, ParentTitle "Projects" and Title "Demo" give "/Projects/Demo".
                return "/" + ParentTitle + "/" + Title;
            }
        }

        /// <summary>
        /// The guid of the parent page, if any - empty otherwise.
        /// </summary>
        public string ParentGuid { get; set; }

        /// <summary>
        /// The type of page
        /// </summary>
        public PageEnum Type { get; set; }

        public List<Page> ChildPages
        {
            get
            {
                return _childPages;
            }
        }

        #endregion

        #region "Methodes"

        /// <summary>
        /// Default constructor of the page object.
        /// </summary>
        public Page(string Guid)
        {
            // Only Guid is set here. ParentTitle stays null until assigned, which affects Url.
            this.Guid = Guid;
        }

        #endregion

    }

    /// <summary>
    /// Represents the different types of pages.
    /// </summary>
    public enum PageEnum
    {
        Root,
        Home,
        Projects,
        Articles,
        Hobbies,
        Contact,
        CV
    }
}
