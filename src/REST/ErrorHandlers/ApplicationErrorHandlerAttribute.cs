/*
 * A WCF service behavior, applied as an attribute on a service class, that registers itself as the
 * error handler of each channel dispatcher when the host applies dispatch behaviors. Errors then
 * reach HandleError, which writes them to the Wshelper log.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Wshelper.Logging;

namespace RegistrationSystem.REST.ErrorHandlers
{
    /// <summary>
    /// Logs every error that a service operation lets out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationErrorHandlerAttribute : Attribute, IServiceBehavior, IErrorHandler
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase dispatcher in serviceHostBase.ChannelDispatchers)
            {
                ChannelDispatcher channelDispatcher = dispatcher as ChannelDispatcher;
                // The cast skips dispatchers that are not ChannelDispatcher, since only those
                // carry an ErrorHandlers list.
                if (channelDispatcher != null)
                    channelDispatcher.ErrorHandlers.Add(this);
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        public bool HandleError(Exception error)
        {
            LoggerFactory.CreateLog().Error("ApplicationErrorHandler", error);
            // Returning true tells WCF the error is handled, so later handlers are not called and
            // the session is not aborted; ProvideFault leaves the fault that WCF built unchanged.
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
        }
    }
}
