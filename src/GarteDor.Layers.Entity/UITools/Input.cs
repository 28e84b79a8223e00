/*
 * Plain holder of a UI input's ID, UniqueID and Value strings.
 */
namespace GarteDor.Layers.Entity.UITools
{
    public class Input
    {
        #region Properties
        public string ID { get; set; }
        public string UniqueID { get; set; }
        public string Value { get; set; }
        #endregion
        #region Constructors
        public Input()
        {
        }

        public Input(string ID, string uniqueID, string value)
        {
            // The ID parameter shares the property's name, so this. is needed to assign the
            // property.
            this.ID = ID;
            this.UniqueID = uniqueID;
            this.Value = value;
        }
        #endregion
    }
}
