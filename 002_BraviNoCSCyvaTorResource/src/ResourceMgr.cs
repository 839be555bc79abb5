/*
 * Static facade that forwards each property read to SharedResource, giving callers one string
 * resource and its ResourceManager without using SharedResource directly.
 */
namespace BraviNo.CS.CyvaTor.Resource {
    using System;
    using System.Runtime.CompilerServices;
    using System.Resources;

    public static class ResourceMgr
    {
        public static String XslForBrowser
        {
            // Fetched from SharedResource on every access; nothing is cached here.
            get { return SharedResource.browserForXml;}
        }

        public static ResourceManager ResourceManager
        {
            get { return SharedResource.ResourceManager; }
        }
    }
}
