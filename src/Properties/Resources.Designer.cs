namespace DownloadCALVENIXInvoices.Properties
{
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("DownloadCALVENIXInvoices.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap logo_dai
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("logo_dai"); }
        }

        internal static global::System.Drawing.Bitmap sign
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("sign"); }
        }
    }
}
