/*
 * Reads content types and the contents of a page, and inserts new content. Each call goes through
 * a stored procedure on the inherited Database, and ClassMapper maps the rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GarteDor.Frame.Common.Helpers.Class;
using GarteDor.Layers.Entity.General;
using GarteDor.Layers.Entity.PageItems.Contents;

namespace GarteDor.Layers.Core.Provider.PageItems
{
    public class ContentProvider : Provider
    {
        public ContentProvider()
            : base()
        {
            this.SetDefaultConnection();
        }

        public List<ContentType> selectContentType()
        {
            Database.clear();
            DataTable dtable = Database.executeQuery("SU_selectContentType");
            Database.close();

            return ClassMapper.ToClassList<ContentType>(dtable);
        }

        public List<Entity.PageItems.Contents.Content> selectContentByPage(Page page)
        {
            Database.clear();
            Database.addParameter("@page_guid", page.Guid);
            DataTable dtable = Database.executeQuery("SU_selectContentByPage");
            Database.close();

            return ClassMapper.ToClassList<Entity.PageItems.Contents.Content>(dtable);
        }

        public Entity.PageItems.Contents.Content insertContent(Page page, Entity.PageItems.Contents.Content Content)
        {
            Database.clear();
            // These names must match the procedure's parameter names. This procedure uses
            // camel-case names, unlike the @page_guid style used by the select.
            Database.addParameter("@pageGuid", page.Guid);
            Database.addParameter("@ContentText", Content.ContentText);
            Database.addParameter("@ContentTitle", Content.ContentTitle);
            Database.addParameter("@TypeID", Content.TypeID);
            DataTable dtable = Database.executeQuery("SU_insertContent");
            Database.close();

            // When the procedure returns a row, that row is mapped to a new Content so the caller
            // gets what the database sent back. With no row, the caller's own object comes back
            // unchanged.
            if (dtable.Rows.Count > 0)
                return ClassMapper.ToClass<Entity.PageItems.Contents.Content>(dtable.Rows[0]);
            else
                return Content;
        }
    }
}
