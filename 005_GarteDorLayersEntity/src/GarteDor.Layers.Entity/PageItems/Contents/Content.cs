using System;

namespace GarteDor.Layers.Entity.PageItems.Contents
{
    [Serializable]
    public enum ContentType
    {
        FullText = 1,
        ShortText = 2,
        About = 3,
        CommentWaiting = 4,
        CommentApproved = 5
    }

    [Serializable]
    public class Content : PageItem
    {
        #region Properties
        public string ContentText
        {
            get; set;
        }
        public string ContentTitle { get; set; }
        public ContentType TypeID { get; set; }
        public DateTime Date { get; set; }
        #endregion

        #region Constructors
        public Content() { }
        #endregion
    }
}
