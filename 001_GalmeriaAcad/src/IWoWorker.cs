/*
 * Declares per-object settings such as UgoId, visibility, scale and type, the read-only
 * Independence, WoClass and ComplexOwner, and highlighting.
 */
using Galmeria.Acad;
using Galmeria.Data;
 using Galmeria.Kit;

namespace Galmeria.Acad
{
	public interface IWoWorker
	{
		ObjectId UgoId {get; set;}
		string TooltipString {get; set;}
		bool Visible {get; set;}
		double ScaleFactor {get; set;}
		int ObjectDepositId {get; set;}
		WiseObjectType WoType {get; set;}
		ClassType WoClass {get;}
		int PurposeType {get; set;}

		bool VolumeIncut {get; set;}
		bool Independence {get;}
		ObjectId ComplexOwner {get;}
		void SetDataType(string type);
		void ChangeDataType(string type);
		/// <summary>
		/// Takes the color as three ints r, g and b, where IHighlightService uses a CwColor.
		/// </summary>
		void Highlight(int r, int g, int b);
		void UnhighlightObject();
    };
}
