namespace FlashV1.FWS {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="KX66V1Soap", Namespace="http://tempuri.org/")]
    public partial class KX66V1 : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public KX66V1() {
            this.Url = global::FlashV1.Properties.Settings.Default.FlashV1_FWS_KX66V1;
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUpdXml", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetUpdXml(string uid, string key, string pwd, string id) {
            object[] results = this.Invoke("GetUpdXml", new object[] {
                        uid,
                        key,
                        pwd,
                        id});
            return ((string)(results[0]));
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUpdNums", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetUpdNums(string uid, string key, string pwd, string id) {
            object[] results = this.Invoke("GetUpdNums", new object[] {
                        uid,
                        key,
                        pwd,
                        id});
            return ((string)(results[0]));
        }
    }
}
