/*
 * Defines a fixed set of phase labels, each pairing an integer id with display text, and compares
 * labels by id alone.
 */
namespace Galmeria.SCS
{
    public struct ThreadLabel
    {
        private ThreadLabel(int id, string label)
        {
            _id = id;
            _label = label;
        }

        /// <summary>
        /// The ids of phases A, B and C as constants (for switch cases over Id).
        /// </summary>
        public const int A_id = 0, B_id = 1, C_id = 2;

        /// <summary>
        /// The phases reuse A_id, B_id and C_id so switch cases over Id match them; the other
        /// labels take ids 3 to 6.
        /// </summary>
        public static ThreadLabel A = new ThreadLabel(A_id, "A");
        public static ThreadLabel B = new ThreadLabel(B_id, "B");
        public static ThreadLabel C = new ThreadLabel(C_id, "C");
        public static ThreadLabel N = new ThreadLabel(3, "N");
        public static ThreadLabel PE = new ThreadLabel(4, "PE");
        public static ThreadLabel PEN = new ThreadLabel(5, "PEN");

        public static ThreadLabel P = new ThreadLabel(6, "P");

        /// <summary>
        /// A default ThreadLabel has id 0 and a null label, yet equals A.
        /// </summary>
        private int _id;
        private string _label;

        public int Id
        {
            get
            {
                return _id;
            }
        }

        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }

        public override string ToString()
        {
            return Label;
        }

        /// <summary>
        /// Label is ignored, so changing it through the setter never affects equality.
        /// </summary>
        public static bool operator ==(ThreadLabel r1, ThreadLabel r2)
        {
            return (r1.Id == r2.Id);
        }

        public static bool operator !=(ThreadLabel r1, ThreadLabel r2)
        {
            return (r1.Id != r2.Id);
        }

        public override bool Equals(object obj)
        {
            // The type check runs first, so null or other types return false before the cast.
            if(obj is ThreadLabel && (ThreadLabel)obj == this)
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
