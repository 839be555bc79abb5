/*
 * Turns a service URL into client objects at run time. It reads the service's metadata (WSDL for
 * http and https URLs, metadata exchange over TCP for any other scheme) and generates client
 * source for every contract as one CodeDOM unit. It then compiles that unit in memory and creates
 * one client per imported endpoint. The clients come back as plain objects, so callers use them
 * late-bound, as the script host does.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml.Schema;
using Microsoft.CSharp;
using WsdlServiceDescription = System.Web.Services.Description.ServiceDescription;

namespace BraviNo.Lib.ProxyWalkers
{
    /// <summary>
    /// Builds the clients of a service from its metadata: one client per endpoint it publishes.
    /// </summary>
    public static class ProxyWalker
    {
        public static List<object> CreateClients(string url)
        {
            Uri uri = new Uri(url);
            // Any other scheme is read from url + "/mex" over the TCP metadata-exchange binding,
            // so such a service must publish that endpoint.
            MetadataSet metadata = uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps
                ? GetWsdl(url)
                : new MetadataExchangeClient(MetadataExchangeBindings.CreateMexTcpBinding()).GetMetadata(new EndpointAddress(url + "/mex"));

            WsdlImporter importer = new WsdlImporter(metadata);
            ServiceContractGenerator generator = new ServiceContractGenerator();
            foreach (ContractDescription contract in importer.ImportAllContracts())
            {
                // Every contract goes into the same compile unit, so all client types end up in
                // one in-memory assembly.
                generator.GenerateServiceContractType(contract);
            }
            ServiceEndpointCollection endpoints = importer.ImportAllEndpoints();

            // These are the assemblies the generated clients and data contracts refer to.
            // GenerateInMemory means no assembly file is written.
            CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", "System.Xml.dll", "System.Runtime.Serialization.dll", "System.ServiceModel.dll" })
            {
                GenerateInMemory = true
            };
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromDom(parameters, generator.TargetCompileUnit);
            if (results.Errors.HasErrors)
            {
                // Only the first compiler error is reported.
                throw new InvalidOperationException("The service's client code does not compile: " + results.Errors[0].ErrorText);
            }

            List<object> clients = new List<object>();
            foreach (ServiceEndpoint endpoint in endpoints)
            {
                // Matches the endpoint to the client class whose ClientBase<T> argument has the
                // contract's simple name. First throws when no class matches. Two endpoints of one
                // contract give two instances of the same type.
                Type clientType = results.CompiledAssembly.GetTypes().First(t => t.IsClass && t.BaseType.IsGenericType
                    && t.BaseType.GetGenericTypeDefinition() == typeof(ClientBase<>)
                    && t.BaseType.GetGenericArguments()[0].Name == endpoint.Contract.Name);
                // Uses the client constructor that takes a Binding and an EndpointAddress, with
                // the endpoint's own values.
                clients.Add(Activator.CreateInstance(clientType, endpoint.Binding, endpoint.Address));
            }
            return clients;
        }

        /// <summary>
        /// Reads url?wsdl. Imports of the XML Schema namespace itself are dropped: that namespace is
        /// built in, and Mono's WCF host publishes one whose location answers with an HTML page.
        /// </summary>
        private static MetadataSet GetWsdl(string url)
        {
            WsdlServiceDescription wsdl;
            using (WebClient web = new WebClient())
            {
                wsdl = WsdlServiceDescription.Read(new StringReader(web.DownloadString(url + "?wsdl")));
            }
            foreach (XmlSchema schema in wsdl.Types.Schemas)
            {
                // ToList copies the matches first, because removing items from Includes while
                // enumerating it would fail.
                foreach (XmlSchemaImport import in schema.Includes.OfType<XmlSchemaImport>().Where(i => i.Namespace == XmlSchema.Namespace).ToList())
                {
                    schema.Includes.Remove(import);
                }
            }
            MetadataSet metadata = new MetadataSet();
            // The edited description is wrapped as the single metadata section the importer reads.
            metadata.MetadataSections.Add(MetadataSection.CreateFromServiceDescription(wsdl));
            return metadata;
        }
    }
}
