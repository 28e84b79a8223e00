/*
 * Static facade over one shared UserProvider for users and their links to page items. The
 * signed-in user is kept in session under the key User. Overloads without a page or website take
 * SiteManager's current page or website, so they need a live request.
 */
using System;
using System.Collections.Generic;
using GarteDor.Layers.Core.Provider.Users;
using GarteDor.Layers.Entity.Users;
using GarteDor.Layers.Entity.General;
using GarteDor.Layers.Entity.PageItems;
using GarteDor.Frame.Common.Helpers.Data;
using System.Web;

namespace GarteDor.Layers.Application.Users
{
    public class UserManager
    {
        private static UserProvider _userprovider = new UserProvider();

        public static User User
        {
            get
            {
                return SessionHelper.Get<User>("User");
            }
            set
            {
                SessionHelper.Add("User", value);
            }
        }

        public static User insertUser(User user, Website website)
        {
            return _userprovider.insertUser(user, website);
        }

        /// <summary>
        /// Registers the user against the website that SiteManager resolves for this request.
        /// </summary>
        public static User insertUser(User user)
        {
            return insertUser(user, SiteManager.Website);
        }

        /// <summary>
        /// Links the given page item to the session user by pairing the item's Guid with the user's
        /// Guid before handing the record to the provider.
        /// </summary>
        public static void insertCurrentUserPageItem(PageItem pageItem) 
        {
            UserPageItem userPageItem = new UserPageItem();

            userPageItem.pageItemGuid = pageItem.Guid;
            userPageItem.userGuid = UserManager.User.Guid;

            _userprovider.insertUserPageItem(userPageItem);
        }

        public static void insertUserPageItem(UserPageItem userPageItem)
        {
            _userprovider.insertUserPageItem(userPageItem);
        }

        public static List<User> getUserByPage(Page page)
        {
            return _userprovider.selectUserByPage(page);
        }
        
        public static List<User> getUserByPage()
        {
            return getUserByPage(SiteManager.Website.CurrentPage);
        }

        public static List<UserPageItem> getUserPageItemByPage(Page page)
        {
            return _userprovider.selectUserPageItemByPage(page);
        }

        /// <summary>
        /// Same lookup as the page overload, with the page taken from the current request's
        /// website.
        /// </summary>
        public static List<UserPageItem> getUserPageItemByPage()
        {
            return getUserPageItemByPage(SiteManager.Website.CurrentPage);
        }
         
    }
}
