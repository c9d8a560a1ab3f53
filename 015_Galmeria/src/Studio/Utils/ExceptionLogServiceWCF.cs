namespace Galmeria.Studio.Utils
{
	 [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	  public delegate void AddBugCompletedEventHandler(object sender, AddBugCompletedEventArgs e);

	 [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
	  public delegate void AddFeedbackCompletedEventHandler(object sender, AddFeedbackCompletedEventArgs e);

}
