using Galmeria.Data;

namespace Galmeria.Acad
{
    /// <summary>
    /// What the rect property grid shows for a utility unit: its database object, read only.
    /// </summary>
    public class DbUtilityUnitRectControlWrapper
    {
        private readonly DbUtilityUnit _unit;

        public DbUtilityUnitRectControlWrapper(DbUtilityUnit unit)
        {
            _unit = unit;
        }

        public DbUtilityUnit Unit
        {
            get { return _unit; }
        }

        [Reflection.SubProperty(IsReadOnly = true)]
        public IDbObject UtilityObject
        {
            get { return _unit.UtilityObject; }
        }

        public override string ToString()
        {
            return _unit.ToString();
        }
    }
}
