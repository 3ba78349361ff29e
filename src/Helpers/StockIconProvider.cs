using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace Eveditor.Helpers
{
    /// <summary>
    /// StockIconProvider
    /// </summary>
    public static partial class StockIconProvider
    {
        /// <summary>
        /// Time to get a stoc icon representation
        /// </summary>
        /// <param name="siid">icon</param>
        /// <param name="uFlags">options</param>
        /// <param name="psii">result</param>
        /// <returns>operation status</returns>
        [DllImport("Shell32.dll")]
        public static extern int SHGetStockIconInfo(Icon siid, IconOptions uFlags, ref StockIconInfo psii);

        /// <summary>
        /// Time to destroy an icon
        /// </summary>
        /// <param name="hIcon">Handle to the icon to be destroyed.</param>
        /// <returns>true if successful, otherwise false</returns>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Get a stock icon a BitmapSource
        /// </summary>
        /// <param name="icon">icon type</param>
        /// <param name="options">options to understand how to retrieve this icon</param>
        /// <returns>bitmap of the icon</returns>
        public static BitmapSource GetIcon(Icon icon, IconOptions options = IconOptions.SHGSI_ICON | IconOptions.SHGSI_SMALLICON)
        {
            // Before Windows Vista (major version 6) the shell stock icon call is unavailable, so
            // the shield from System.Drawing is used instead and the icon and options arguments
            // are ignored.
            if (Environment.OSVersion.Version.Major < 6)
            {
                return Imaging.CreateBitmapSourceFromHIcon(
                    System.Drawing.SystemIcons.Shield.Handle,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
            }

            var iconInfo = new StockIconInfo();
            // The shell rejects the structure unless cbSize holds its marshalled size, so this
            // must be set before the call.
            iconInfo.cbSize = (uint)Marshal.SizeOf(typeof(StockIconInfo));

            // A failing HRESULT throws here, before any handle is used, so no icon needs
            // destroying on that path.
            Marshal.ThrowExceptionForHR(SHGetStockIconInfo(icon, options, ref iconInfo));
            var imageSource = Imaging.CreateBitmapSourceFromHIcon(
                iconInfo.hIcon,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());

            // The bitmap source is created before the handle is destroyed; destroying it first
            // would leave nothing valid to copy from.
            DestroyIcon(iconInfo.hIcon);
            return imageSource;
        }
    }
}
