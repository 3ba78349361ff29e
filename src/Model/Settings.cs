using System;

namespace Eveditor.Model
{
    /// <summary>
    /// Option Info class
    /// </summary>
    [Serializable]
    public class Settings
    {
        /// <summary>
        /// Gets or sets the active screen
        /// </summary>
        public string ActiveScreen
        {
            // Kept as a plain string so the type stays simple to serialize.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether want to check for update
        /// </summary>
        public bool CheckForUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the date of the last update check
        /// </summary>
        public DateTime LastCheckDate
        {
            // DateTime.MinValue until a check has been recorded.
            get;
            set;
        }
    }
}
