/*
 * Pairs an ElWire with a length so that a list of these pairs sorts by length, longest first.
 */
using System;

namespace Galmeria.CAE
{
    
    public class ElGroupWireInfo:IComparable
    {
        private Electrica.ElWire _wire;
        private double _length;

        public Electrica.ElWire Wire
        {
            get { return _wire; }
            set { _wire = value; }
        }

        public double Length
        {
            get { return _length; }
            set { _length = value; }
        }

        #region Implementation of IComparable

        public int CompareTo(object obj)
        {
            ElGroupWireInfo wiTo = obj as ElGroupWireInfo;

            // Comparing the other length to this one reverses the usual order, so sorting puts 5.0
            // before 2.0.
            return wiTo.Length.CompareTo(Length);
        }

        #endregion
    }
}
