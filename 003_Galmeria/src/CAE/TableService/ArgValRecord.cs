/*
 * A BaseRecord that pairs an argument of type A with a value of type V.
 */
using Galmeria.CAE.Report.UgoList;

namespace Galmeria.CAE.TableService
{
    public class ArgValRecord<A, V> : BaseRecord
    {
        public A _argument;
        public V _value;
    }
}
