using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Web;

namespace RegistrationSystem.REST.Common
{
    /// <summary>
    /// Hosts a service class named in a .svc file as a JSON REST endpoint; a Stream parameter
    /// receives the raw body whatever its Content-Type.
    /// </summary>
    public class RestServiceHostFactory : ServiceHostFactory
    {
        public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
        {
            Type type = Type.GetType(constructorString, true);
            ServiceHost host = new ServiceHost(type, baseAddresses);
            ServiceEndpoint endpoint = host.AddServiceEndpoint(type, new WebHttpBinding { ContentTypeMapper = new RawContentTypeMapper() }, "");
            endpoint.Behaviors.Add(new WebHttpBehavior { DefaultOutgoingResponseFormat = WebMessageFormat.Json });
            return host;
        }

        private class RawContentTypeMapper : WebContentTypeMapper
        {
            public override WebContentFormat GetMessageFormatForContentType(string contentType)
            {
                return WebContentFormat.Raw;
            }
        }
    }
}
