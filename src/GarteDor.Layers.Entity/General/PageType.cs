/*
 * Plain serializable record holding a page type's integer ID, its Name and an integer ParentID.
 */
using System;

namespace GarteDor.Layers.Entity.General
{
    [Serializable]
    public class PageType
    {
        #region Properties
        public int ID { get; set; }
        public string Name { get; set; }
        public int ParentID { get; set; }
        #endregion
        #region Constructors
        #endregion
    }
}
