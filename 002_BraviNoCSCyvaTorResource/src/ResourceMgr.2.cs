namespace BraviNo.CS.CyvaTor.Resource
{
    public static class ResourceMgr
    {
        /// <summary>
        /// The XML transformation file that is used to display an
        /// XML file in a browser
        /// </summary>
        public static string XslForBrowser
        {
            // Read from the resources on every get, in SharedResource.Culture if it is set.
            get { return SharedResource.browserForXml; }
        }

        /// <summary>
        /// The resource manager instance
        /// </summary>
        public static System.Resources.ResourceManager ResourceManager
        {
            // The same lazily created instance that SharedResource uses.
            get { return SharedResource.ResourceManager; }
        }
    }
}
