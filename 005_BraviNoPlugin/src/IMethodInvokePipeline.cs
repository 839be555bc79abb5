using System.ServiceModel.Description;
using BraviNo.Plugin.Testing;

namespace BraviNo.Plugin
{
    /// <summary>
    /// Interface form for pipline the method being tested before it is called.
    /// </summary>
    public interface IMethodInvokePipeline
    {
        /// <summary>
        /// Editing of endpoint behaviors.
        /// Inject security etc.
        /// </summary>
        /// <param name="svcEndpoint"></param>
        void EditServiceEndpoint(ServiceEndpoint svcEndpoint);

        /// <summary>
        /// Returns the request body to send; the previous response lets one call feed data from the
        /// last into the next.
        /// </summary>
        string EditMethodInput(string inputXml, string previousResponseXml);
    }
}
