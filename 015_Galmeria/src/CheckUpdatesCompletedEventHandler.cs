[System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
public delegate void CheckUpdatesCompletedEventHandler(object sender, CheckUpdatesCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
public partial class CheckUpdatesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
{
    private object[] results;

    internal CheckUpdatesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
            base(exception, cancelled, userState)
    {
        this.results = results;
    }

    /// <remarks/>
    public string Result
    {
        get
        {
            this.RaiseExceptionIfNecessary();
            return ((string)(this.results[0]));
        }
    }
}
