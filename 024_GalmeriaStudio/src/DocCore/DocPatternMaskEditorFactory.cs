/*
 * Implements IDocPatternMaskEditorFactory and returns a new PatternMaskEditorForm as the pattern
 * mask editor on each call.
 */
namespace Galmeria.Studio.DocCore {
	using System.Windows.Forms;
	using Galmeria.Controls;
	using Galmeria.Utils;

	[CwSingletone( Iface = typeof( IDocPatternMaskEditorFactory ) )]
	public class DocPatternMaskEditorFactory: IDocPatternMaskEditorFactory {
		#region IDocPatternMaskEditorFactory Membres

		public IDocPatternMaskEditor CreateEditor() {
			return new PatternMaskEditorForm();
		}

		#endregion
	}
}
