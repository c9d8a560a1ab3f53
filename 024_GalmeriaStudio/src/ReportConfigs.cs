/*
 * A composite item that adds a settable Current ReportConfig reference to ItemComposite.
 */
namespace Galmeria.Studio {
	using System.Drawing.Design;
	using Galmeria.Kit.Config;
	using Galmeria.Reflection;
	using Galmeria.Studio.Tree;

    public class ReportConfigs : ItemComposite {
		private ReportConfig current;

		public ReportConfig Current {
			get { return current; }
			set { current = value; }
		}
	}
}
