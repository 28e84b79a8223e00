/*
 * Abstract base for content, files and rates: each item carries its own Guid, the Guid of its
 * page, and a PageItemType tag.
 */
using System;

namespace GarteDor.Layers.Entity.PageItems
{
    [Serializable]
    public enum PageItemType
    {
        Content = 1,
        File = 2,
        StarRate = 3,
        Comment = 4
    }


    public abstract class PageItem
    {
        #region Properties 
        public Guid Guid { get; set; }
        public Guid PageGuid { get; set; }
        public PageItemType pageItemTypeID { get; set; }
        #endregion
        #region Constructors
        #endregion
    }
}
