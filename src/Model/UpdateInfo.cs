namespace Eveditor.Model
{
    using System;

    /// <summary>
    /// Represents an update info
    /// </summary>
    [Serializable]
    public class UpdateInfo
    {
        /// <summary>
        /// Gets or sets the version
        /// </summary>
        public string Version
        {
            // Must parse as System.Version where it is compared with the running product version.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the download path
        /// </summary>
        public string DownloadPath
        {
            // Expected to be an absolute http or https URI; other values are refused before
            // download.
            get;
            set;
        }
    }
}
