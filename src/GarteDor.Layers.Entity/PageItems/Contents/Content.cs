/*
 * Page item carrying text: ContentText and ContentTitle hold the body and heading, TypeID
 * classifies it with ContentType, and Date stamps it.
 */
using System;

namespace GarteDor.Layers.Entity.PageItems.Contents
{
    [Serializable]
    public enum ContentType
    {
        /// <summary>
        /// Unknown is 0, the value a Content's TypeID holds until it is set.
        /// </summary>
        Unknown = 0,
        PageContent = 1,
        Text = 2,
        About = 3,
        PendingComment = 4,
        Comment = 5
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
