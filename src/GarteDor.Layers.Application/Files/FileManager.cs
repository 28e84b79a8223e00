/*
 * Static facade over one shared FileProvider. It lists the files of a given page and returns file
 * types through CacheHelper under the key FileType, passing the provider method name as a string.
 */
using System.Collections.Generic;
using GarteDor.Layers.Core.Provider.PageItems;
using GarteDor.Layers.Entity.General;
using GarteDor.Layers.Entity.PageItems.Files;
using GarteDor.Frame.Common.Helpers.Data;

namespace GarteDor.Layers.Application.Files
{
    public class FileManager
    {
        private static FileProvider _fileprovider = new FileProvider();

        public static List<File> getFileByPage(Page page)
        {
            return _fileprovider.selectFileByPage(page);
        }

        public static List<FileType> FileType
        {
            get
            {
                List<FileType> fileTypes;
                CacheHelper.AddIfNotExists("FileType", out fileTypes, _fileprovider, "selectFileType");

                return fileTypes;
            }
        }
    }
}
