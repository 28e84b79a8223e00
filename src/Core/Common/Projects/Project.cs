using System;

namespace Common.Projects
{
    /// <summary>
    /// This class stores project related data
    /// </summary>
    public class Project
    {
        #region "Properties"

        /// <summary>
        /// The guid of the project
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// The title of the project
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The content of the project
        /// </summary>
        public string Content { get; set; }


        /// <summary>
        /// The category of the project
        /// </summary>
        public string Category { get; set; }


        /// <summary>
        /// The date of completion of the project
        /// </summary>
        public DateTime Date { get; set; }

        #endregion


        /// <summary>
        /// Deafult constructor of the project class
        /// </summary>
        public Project(string Guid)
        {
            // Only Guid is set here. Title, Content and Category stay null, and Date stays
            // DateTime.MinValue until they are assigned.
            this.Guid = Guid;
        }
    }
}
