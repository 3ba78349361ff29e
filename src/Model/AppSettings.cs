/*
 * A serializable settings record holding a bool flag and a DateTime.
 */
using System;

namespace Eveditor.Model
{
    [Serializable]
    public class AppSettings
    {
        public bool CheckForUpdate { get; set; }

        /// <summary>
        /// Until it is assigned, this holds DateTime.MinValue.
        /// </summary>
        public DateTime LastCheckDate { get; set; }
    }
}
