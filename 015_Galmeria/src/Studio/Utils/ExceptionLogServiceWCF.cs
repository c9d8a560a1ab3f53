namespace Galmeria.Studio.Utils
{
	 [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	  public delegate void AddBugCompletedEventHandler(object sender, AddBugCompletedEventArgs e);

	 [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	  public delegate void AddFeedbackCompletedEventHandler(object sender, AddFeedbackCompletedEventArgs e);

	 /// <remarks/>
	 [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	  public partial class AddBugCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	  {
	    private object[] results;

	    internal AddBugCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
	            base(exception, cancelled, userState)
	    {
	      this.results = results;
	    }

	    /// <remarks/>
	    public bool Result
	    {
	      get
	      {
	        this.RaiseExceptionIfNecessary();
	        return ((bool)(this.results[0]));
	      }
	    }
	  }

	 /// <remarks/>
	 [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	  public partial class AddFeedbackCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
	  {
	    private object[] results;

	    internal AddFeedbackCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
	            base(exception, cancelled, userState)
	    {
	      this.results = results;
	    }

	    /// <remarks/>
	    public bool Result
	    {
	      get
	      {
	        this.RaiseExceptionIfNecessary();
	        return ((bool)(this.results[0]));
	      }
	    }
	  }
}
