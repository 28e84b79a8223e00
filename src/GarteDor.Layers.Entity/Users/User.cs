/*
 * Serializable user record with name, email and website strings.
 */
using System;

namespace GarteDor.Layers.Entity.Users
{
    [Serializable]
    public class User
    {
        #region Properties
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        /// <summary>
        /// False while Guid holds its default value, so a new User reports false until a Guid is
        /// assigned.
        /// </summary>
        public bool Exists => default(Guid) != Guid;
        #endregion
        #region Constructors
        #endregion
    }
}
