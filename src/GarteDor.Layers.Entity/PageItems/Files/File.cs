/*
 * Page item describing a file by Url, title, description, size and visibility, with FileType
 * telling thumbnails from images.
 */
using System;

namespace GarteDor.Layers.Entity.PageItems.Files
{

    [Serializable]
    public enum FileType
    {
        none = 0,
        Thumb = 1,
        Image = 2
    }

    [Serializable]
    public class File : PageItem
    {
        #region Properties
        /// <summary>
        /// Hides the inherited PageItem.Guid, so code holding the item as a PageItem reads the base
        /// property.
        /// </summary>
        public Guid Guid { get; set; }
        public string Url { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public decimal Size { get; set; }
        public bool IsPublic { get; set; }
        public FileType TypeID { get; set; }
        #endregion
        #region Constructors
        #endregion
    }
}
