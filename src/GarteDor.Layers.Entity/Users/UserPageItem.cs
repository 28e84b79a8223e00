/*
 * Pairs a user's Guid with a page item's Guid, linking the two records.
 */
using System;

namespace GarteDor.Layers.Entity.Users
{
    [Serializable]
    public class UserPageItem
    {
        #region Properties
        public Guid userGuid { get; set; }
        public Guid pageItemGuid { get; set; }
        #endregion
        #region Constructors
        #endregion
    }
}
