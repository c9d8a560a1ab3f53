using System;
using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;

namespace Galmeria.Studio.Utils
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "BugzServiceSoap", Namespace = "http://microsoft.com/webservices/")]
    public class BugzService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <remarks/>
        public BugzService()
        {
            this.Url = "http://bugtracker.example/bugz/BugzService.asmx";
        }

        public event AddBugCompletedEventHandler AddBugCompleted;

        public event AddFeedbackCompletedEventHandler AddFeedbackCompleted;
        private System.Threading.SendOrPostCallback AddBugOperationCompleted;
        private System.Threading.SendOrPostCallback AddFeedbackOperationCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/webservices/AddBug", RequestNamespace = "http://microsoft.com/webservices/", ResponseNamespace = "http://microsoft.com/webservices/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddBug(string summary, string description, string environment, string comment)
        {
            object[] results = this.Invoke("AddBug", new object[] {
                    summary,
                    description,
                    environment,
                    comment});
            return ((bool)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginAddBug(string summary, string description, string environment, string comment, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("AddBug", new object[] {
                    summary,
                    description,
                    environment,
                    comment}, callback, asyncState);
        }

        /// <remarks/>
        public bool EndAddBug(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }

        /// <remarks/>
        public void AddBugAsync(string summary, string description, string environment, string comment)
        {
            this.AddBugAsync(summary, description, environment, comment, null);
        }

        /// <remarks/>
        public void AddBugAsync(string summary, string description, string environment, string comment, object userState)
        {
            if ((this.AddBugOperationCompleted == null))
            {
                this.AddBugOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddBugOperationCompleted);
            }
            this.InvokeAsync("AddBug", new object[] {
                    summary,
                    description,
                    environment,
                    comment}, this.AddBugOperationCompleted, userState);
        }

        private void OnAddBugOperationCompleted(object arg)
        {
            if ((this.AddBugCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddBugCompleted(this, new AddBugCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://microsoft.com/webservices/AddFeedback", RequestNamespace = "http://microsoft.com/webservices/", ResponseNamespace = "http://microsoft.com/webservices/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool AddFeedback(string summary, string description)
        {
            object[] results = this.Invoke("AddFeedback", new object[] {
                    summary,
                    description});
            return ((bool)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginAddFeedback(string summary, string description, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("AddFeedback", new object[] {
                    summary,
                    description}, callback, asyncState);
        }

        /// <remarks/>
        public bool EndAddFeedback(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }

        /// <remarks/>
        public void AddFeedbackAsync(string summary, string description)
        {
            this.AddFeedbackAsync(summary, description, null);
        }

        /// <remarks/>
        public void AddFeedbackAsync(string summary, string description, object userState)
        {
            if ((this.AddFeedbackOperationCompleted == null))
            {
                this.AddFeedbackOperationCompleted = new System.Threading.SendOrPostCallback(this.OnAddFeedbackOperationCompleted);
            }
            this.InvokeAsync("AddFeedback", new object[] {
                    summary,
                    description}, this.AddFeedbackOperationCompleted, userState);
        }

        private void OnAddFeedbackOperationCompleted(object arg)
        {
            if ((this.AddFeedbackCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.AddFeedbackCompleted(this, new AddFeedbackCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }
    }

}
