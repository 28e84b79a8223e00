/*
 * Serializable key-value pair of strings, identified by a Guid, for one website setting.
 */
using System;

namespace GarteDor.Layers.Entity.General
{
    [Serializable]
    public class WebsiteSetting
    {
        #region Properties
        public Guid Guid { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        #endregion
        #region Constructors
        #endregion
    }
}
