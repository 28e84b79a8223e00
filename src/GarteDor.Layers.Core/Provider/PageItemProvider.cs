/*
 * Loads the page item types by calling a stored procedure with no parameters and mapping each row
 * onto a PageItemType.
 */
using System.Collections.Generic;
using System.Data;
using GarteDor.Frame.Common.Helpers.Class;
using GarteDor.Layers.Entity.General;
using GarteDor.Layers.Entity.PageItems;

namespace GarteDor.Layers.Core.Provider
{
    public class PageItemProvider : Provider
    {
        public PageItemProvider()
            : base()
        {
            this.SetDefaultConnection();
        }

        public List<PageItemType> selectPageItemType()
        {
            // Clearing removes any parameters an earlier call left on the shared command.
            Database.clear();
            DataTable dtable = Database.executeQuery("SU_selectPageItemType");
            Database.close();

            return ClassMapper.ToClassList<PageItemType>(dtable);
        }
    }

}
