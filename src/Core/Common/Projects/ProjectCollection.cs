using System.Collections.Generic;

namespace Common.Projects
{
    /// <summary>
    /// This class collects all projects into one.
    /// </summary>
    public class ProjectCollection
    {
        /// <summary>
        /// A list containing different projects
        /// </summary>
        public List<Project> Projects { get; set; }
    }
}
