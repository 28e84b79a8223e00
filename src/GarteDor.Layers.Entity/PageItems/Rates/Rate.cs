/*
 * Page item recording one rating: a decimal Value, an IP string and a RateType, whose only member
 * is StarRate.
 */
using System;

namespace GarteDor.Layers.Entity.PageItems.Rates
{
    [Serializable]
    public enum RateType
    {
        StarRate = 1
    }

    [Serializable]
    public class Rate : PageItem
    {
        #region Properties
        /// <summary>
        /// Hides PageItem.Guid, as in File.
        /// </summary>
        public Guid Guid { get; set; }
        public decimal Value { get; set; }
        public string IP { get; set; }
        public RateType TypeID { get; set; }
        #endregion
        #region Constructors
        #endregion
    }
}
