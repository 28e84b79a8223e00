/*
 * Reads file types and the files attached to a page through stored procedures, mapping each result
 * row onto an entity with ClassMapper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GarteDor.Frame.Common.Helpers.Class;
using GarteDor.Layers.Entity.PageItems.Files;
using GarteDor.Layers.Entity.General;

namespace GarteDor.Layers.Core.Provider.PageItems
{
    public class FileProvider : Provider
    {
        public FileProvider()
            : base()
        {
            this.SetDefaultConnection();
        }

        public List<FileType> selectFileType()
        {
            Database.clear();
            DataTable dtable = Database.executeQuery("SU_selectFileType");
            Database.close();

            return ClassMapper.ToClassList<FileType>(dtable);
        }

        /// <summary>
        /// The result table is fully read and the connection closed before mapping, so mapping
        /// never holds the connection open.
        /// </summary>
        public List<Entity.PageItems.Files.File> selectFileByPage(Page page)
        {
            Database.clear();
            Database.addParameter("@page_guid", page.Guid);
            DataTable dtable = Database.executeQuery("SU_selectFileByPage");
            Database.close();

            return ClassMapper.ToClassList<Entity.PageItems.Files.File>(dtable);
        }
    }
}
