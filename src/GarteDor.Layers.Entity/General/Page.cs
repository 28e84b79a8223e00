/*
 * Models a page tree: pages link up through ParentPage and down through ChildPages, and Url is
 * rebuilt on each read from the parent chain.
 */
using System;
using System.Collections.Generic;

namespace GarteDor.Layers.Entity.General
{

    [Serializable]
    public class Page
    {
        #region Private members

        #endregion
        #region Properties
        public Guid Guid { get; set; }
        public string Title { get; set; }
        public Page ParentPage { get; set; }
        /// <summary>
        /// Example: a page titled Team under a page titled About, which has no parent, gives
        /// /About/Team. ParentGuid plays no part in this.
        /// </summary>
        public string Url
        {
            get
            {
                if (ParentPage != null)
                    return ParentPage.Url + "/" + this.Title;
                else
                    return "/" + this.Title;
            }
        }
        public Guid ParentGuid { get; set; }
        public DateTime Date { get; set; }
        public int typeID { get; set; }
        public List<Page> ChildPages { get; set; }

        #endregion
        #region Constructors
        public Page()
        {
            // Both constructors create ChildPages, so on a new page it is empty rather than null.
            ChildPages = new List<Page>();
        }

        public Page(Guid guid)
        {
            ChildPages = new List<Page>();
            this.Guid = guid;
        }
        #endregion
        #region Public members

        #endregion
    }
}
