using System;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ComponentModel;

[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name = "UpdateServiceSoap", Namespace = "http://microsoft.com/webservices/")]
public class UpdateService : System.Web.Services.Protocols.SoapHttpClientProtocol
{

    private System.Threading.SendOrPostCallback CheckUpdatesOperationCompleted;

    public UpdateService()
    {
        this.Url = "http://updates.example/updates/UpdateService.asmx";
    }

    public event CheckUpdatesCompletedEventHandler CheckUpdatesCompleted;

    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/webservices/CheckUpdates", RequestNamespace = "http://microsoft.com/webservices/", ResponseNamespace = "http://microsoft.com/webservices/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string CheckUpdates(string application, string productVersion, string user)
    {
        object[] results = this.Invoke("CheckUpdates", new object[] {
                    application,
                    productVersion,
                    user});
        return ((string)(results[0]));
    }

    public System.IAsyncResult BeginCheckUpdates(string application, string productVersion, string user, System.AsyncCallback callback, object asyncState)
    {
        return this.BeginInvoke("CheckUpdates", new object[] {
                    application,
                    productVersion,
                    user}, callback, asyncState);
    }

    public string EndCheckUpdates(System.IAsyncResult asyncResult)
    {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }

    public void CheckUpdatesAsync(string application, string productVersion, string user)
    {
        this.CheckUpdatesAsync(application, productVersion, user, null);
    }

    public void CheckUpdatesAsync(string application, string productVersion, string user, object userState)
    {
        if ((this.CheckUpdatesOperationCompleted == null))
        {
            this.CheckUpdatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckUpdatesOperationCompleted);
        }
        this.InvokeAsync("CheckUpdates", new object[] {
                    application,
                    productVersion,
                    user}, this.CheckUpdatesOperationCompleted, userState);
    }

    private void OnCheckUpdatesOperationCompleted(object arg)
    {
        if ((this.CheckUpdatesCompleted != null))
        {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.CheckUpdatesCompleted(this, new CheckUpdatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }

    public new void CancelAsync(object userState)
    {
        base.CancelAsync(userState);
    }
}
