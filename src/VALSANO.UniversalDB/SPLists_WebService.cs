/*
 * Sends each call as one document/literal SOAP request through SoapHttpClientProtocol.Invoke and
 * returns element 0 of the response, the result XML node. Url is inherited and has to point at the
 * service before any call.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;

namespace VALSANO.UniversalDB.SPLists_WebService
{
    /// <summary>
    /// SOAP client of the SharePoint Lists web service (Lists.asmx), with the operations clsSharePoint calls.
    /// </summary>
    [WebServiceBinding(Name = "ListsSoap", Namespace = Lists.NS)]
    public class Lists : SoapHttpClientProtocol
    {
        /// <summary>
        /// Serves as the SOAPAction prefix, the request and response namespace, and the binding
        /// namespace on the class.
        /// </summary>
        private const string NS = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod(NS + "GetListCollection", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetListCollection()
        {
            // The call takes no parameters, so the argument array is empty.
            return (XmlNode)this.Invoke("GetListCollection", new object[0])[0];
        }

        [SoapDocumentMethod(NS + "GetList", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetList(string listName)
        {
            // The list is named by listName.
            return (XmlNode)this.Invoke("GetList", new object[] { listName })[0];
        }

        [SoapDocumentMethod(NS + "GetListItems", RequestNamespace = NS, ResponseNamespace = NS, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public XmlNode GetListItems(string listName, string viewName, XmlNode query, XmlNode viewFields, string rowLimit, XmlNode queryOptions)
        {
            // Invoke matches these values to the method's parameters by position, so the array
            // order has to follow the signature. rowLimit is sent as text.
            return (XmlNode)this.Invoke("GetListItems", new object[] { listName, viewName, query, viewFields, rowLimit, queryOptions })[0];
        }
    }
}
