/*
 * A database object for an SCS canal system that stores a main name and a description of up to
 * 4096 characters.
 */
using Galmeria.Data;
using Galmeria.Acad;
using Galmeria.Kit;

namespace Galmeria.SCS
{
    public class DbScsCanalSystem : DbObject
    {
        [DataFieldPrimitive(Text = "Наименование", Main = true)]
        public override string DbName
        {
            get { return _dbName; }
            set { _dbName = value; }
        }
        [DataFieldPrimitive(Text = "Описание", MaxLength = 4096)]
        public string DbDescription
        {
            get { return _dbDescription; }
            set { _dbDescription = value; }
        }

        public DbScsCanalSystem()
        {
        }

        /// <summary>
        /// Both fields start empty, so a fresh object returns empty strings, not null.
        /// </summary>
        private string _dbName = string.Empty;
        private string _dbDescription = string.Empty;
    }

}
