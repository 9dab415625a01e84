namespace ServiceReference1 {
    using System.ServiceModel;
    
    using System;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class ServiceLicenseServerClient : System.ServiceModel.ClientBase<IServiceLicenseServer>, IServiceLicenseServer {
        public ServiceLicenseServerClient() {
        }
        
        public ServiceLicenseServerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceLicenseServerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceLicenseServerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceLicenseServerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public ServiceLibrary.DataContractLicenseServer LicenseServerCommand(string command, string param) {
            return base.Channel.LicenseServerCommand(command, param);
        }
        
        public int Command(string cmd, string param, out int resultVersion, out string resultInfo) {
            return base.Channel.Command(cmd, param, out resultVersion, out resultInfo);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="IServiceLicenseServer")]
    public interface IServiceLicenseServer {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceLicenseServer/LicenseServerCommand", ReplyAction="http://tempuri.org/IServiceLicenseServer/LicenseServerCommandResponse")]
        ServiceLibrary.DataContractLicenseServer LicenseServerCommand(string command, string param);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceLicenseServer/Command", ReplyAction="http://tempuri.org/IServiceLicenseServer/CommandResponse")]
        int Command(string cmd, string param, out int resultVersion, out string resultInfo);
    }
}
