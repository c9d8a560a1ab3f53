/*
 * Wraps an integer id as an immutable value compared by its number, with -1 serving as the invalid
 * marker.
 */
namespace Galmeria.RBim.RPlatform.General
{

    public sealed class RevitElementId : System.IEquatable<RevitElementId>
    {

        public RevitElementId(int id) { this.Id = id; }

        public int Id { get; }

        /// <summary>
        /// Compares by id, so any instance holding -1 counts as invalid, not just the shared one.
        /// </summary>
        public bool IsInvalid { get { return this.Equals(Invalid); } }
        public bool IsValid { get { return !this.IsInvalid; } }

        #region Overriden methods

        public override bool Equals(object obj) { return this.Equals(obj as RevitElementId); }
        public override int GetHashCode() { return this.Id; }

        #endregion

        #region System.IEquatable<RevitElementId>

        /// <summary>
        /// Null is never equal.
        /// </summary>
        public bool Equals(RevitElementId other) { return ((other != null) && this.Id == other.Id); }

        #endregion

        public static RevitElementId Invalid { get; } = new RevitElementId(-1);

    }

}
