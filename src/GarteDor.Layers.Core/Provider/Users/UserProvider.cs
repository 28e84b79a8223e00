/*
 * Reads users and user page item links for a page, and inserts users and links, through stored
 * procedures on the inherited Database. The selects map rows with ClassMapper. insertUser returns
 * the mapped row that the procedure sends back, and insertUserPageItem runs as a non-query whose
 * row count is discarded.
 */
using System;
using System.Collections.Generic;
using GarteDor.Layers.Entity.Users;
using System.Data;
using GarteDor.Frame.Common.Helpers.Class;
using GarteDor.Layers.Entity.General;

namespace GarteDor.Layers.Core.Provider.Users
{
   public class UserProvider : Provider
    {
        public UserProvider()
            : base()
        {
            this.SetDefaultConnection();
        }

        /// <summary>
        /// Every method here uses one Database instance whose command and parameters are shared, so
        /// calls on the same provider must not overlap.
        /// </summary>
        public List<Entity.Users.User> selectUserByPage(Page page)
        {
            Database.clear();
            Database.addParameter("@page_guid", page.Guid);
            DataTable dtable = Database.executeQuery("SU_selectUserByPage");
            Database.close();

            return ClassMapper.ToClassList<Entity.Users.User>(dtable);
        }

      public List<Entity.Users.UserPageItem> selectUserPageItemByPage(Page page)
      {
         Database.clear();
         Database.addParameter("@page_guid", page.Guid);
         DataTable dtable = Database.executeQuery("SU_selectUserPageItemByPage");
         Database.close();

         return ClassMapper.ToClassList<Entity.Users.UserPageItem>(dtable);
      }

        public Entity.Users.User insertUser(Entity.Users.User user, Website website)
        {
            Database.clear();
            Database.addParameter("@name", user.Name);
            Database.addParameter("@surname", user.Surname);
            Database.addParameter("@email", user.Email);
            // @website comes from the user's own Website value, while @websiteGuid is the guid of
            // the website argument; the two are passed separately.
            Database.addParameter("@website", user.Website);
            Database.addParameter("@websiteGuid", website.Guid);
            DataTable dtable = Database.executeQuery("SU_insertUser");
            Database.close();

            // With no returned row, the caller's user object is returned as given.
            if (dtable.Rows.Count > 0)
                return ClassMapper.ToClass<Entity.Users.User>(dtable.Rows[0]);
            else
                return user;
        }

      public void insertUserPageItem(Entity.Users.UserPageItem userPageItem)
      {
         Database.clear();
         Database.addParameter("@userGuid", userPageItem.userGuid);
         Database.addParameter("@pageItemGuid", userPageItem.pageItemGuid);
         Database.executeNonQuery("SU_insertUserPageItem");
         Database.close();
      }
    }
}
