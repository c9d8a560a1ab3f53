/*
 * A document pattern is a tree composite that raises property-change notifications, knows its file
 * path and DocSchema, and can be checked, saved in place or saved to a new path.
 */
using System.ComponentModel;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.DocCore {
    public interface IPattern : IItemComposite, INotifyPropertyChanged {
        void SaveAs(string path);      
        void Check();
        string Path { get; }
        DocSchema DocSchema { get; }
        void Save();
    }

    /// <summary>
    /// Each member is followed by its display label. The label order differs from the declaration
    /// order, where Round is 0 and NotRound is 3.
    /// </summary>
    [EnumAttribute(new object[] { RoundEnum.NotRound, "не округлять", RoundEnum.Round, "ближайшего", RoundEnum.Ceiling, "ближайшего большего", RoundEnum.Floor, "ближайшего меньшего" })]
    public enum RoundEnum {
        Round,
        Ceiling,
        Floor,
        NotRound
    }
}
