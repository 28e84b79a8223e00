/*
 * A File that also carries the URL of a page, built by copying a file's description, identity,
 * visibility, page, type, size, title and URL into a new instance.
 */
using System;
using GarteDor.Layers.Entity.PageItems.Files;

namespace GarteDor.Frame.Modules.Gallery.Slider
{
    public class SliderItem : File
    {
        public SliderItem()
        {
        }

        public SliderItem(File file)
        {
            setProperties(file, String.Empty);
        }

        public SliderItem(File file, string pageUrl)
        {
            setProperties(file, pageUrl);
        }

        public string PageUrl
        {
            get { return _pageUrl; }
            set { _pageUrl = value; }
        }

        private string _pageUrl;

        /// <summary>
        /// Called by both copying constructors. The one without a page URL passes an empty string,
        /// while the parameterless constructor leaves PageUrl null.
        /// </summary>
        void setProperties(File file, string pageUrl)
        {
            this.Description = file.Description;
            this.Guid = file.Guid;
            this.IsPublic = file.IsPublic;
            this.PageGuid = file.PageGuid;
            this.pageItemTypeID = file.pageItemTypeID;
            this.Size = file.Size;
            this.Title = file.Title;
            this.TypeID = file.TypeID;
            this.Url = file.Url;
            this.PageUrl = pageUrl;
        }
    }
}
