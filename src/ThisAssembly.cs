internal static class ThisAssembly
{
    /// <summary>
    /// Constants compile into calling assemblies, so changing these values requires rebuilding
    /// every assembly that reads them.
    /// </summary>
    public const string ProductName = "Eveditor Free - Environment Variables Editor";
    public const string ProductCompany = "Northwind Labs";
    public const string ProductCopyright = "© 2011-2013 Northwind Labs";
    public const string ProductVersion = "1.4.0 Build 138, Release, 559cb93d63f7:2013-09-18";
    public const string Version = "1.4.0.0";
    public const string FileVersion = "1.4.0.138";
    public const string Configuration = "Release";
}
