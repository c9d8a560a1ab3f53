/*
 * Groups the fittings offered for a tube canal: one bend plus lists of tees and crosses, each
 * shown read-only under the connecting-elements category. Both lists start empty, and their
 * setters replace the whole list with any value given, including null.
 */
using System.Collections.Generic;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
    public class TubeCanalFittings
    {
        private List<DbScsTubeFitting> _dbTriples = new List<DbScsTubeFitting>();
        private List<DbScsTubeFitting> _dbCrosses = new List<DbScsTubeFitting>();

        [PropertyOrder(100)]
        [Reflection.Property(Category="1. Соединительные элементы", ReadOnly = true, Text = "Угол")]      
        public DbScsTubeFitting DbBend { get; set; }

        [Reflection.Property(Category="1. Соединительные элементы", ReadOnly = true, Text = "Тройники")]
        [PropertyOrder(100)]
        public List<DbScsTubeFitting> DbTriples
        {
            get { return _dbTriples; }
            set { _dbTriples = value; }
        }

        [Reflection.Property(Category="1. Соединительные элементы", ReadOnly = true, Text = "Крестовины")]
        [PropertyOrder(100)]
        public List<DbScsTubeFitting> DbCrosses
        {
            get { return _dbCrosses; }
            set { _dbCrosses = value; }
        }
    }
}
