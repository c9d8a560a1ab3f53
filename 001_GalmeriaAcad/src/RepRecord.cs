/*
 * Flat record made mostly of strings, with count and mass also held as text, plus two ints, a
 * table name and a numeric flag.
 */
namespace Galmeria.Acad
{
    public struct RepRecord
    {
        public string posNum;
        public string name;
        public string type;
        public string code;
        public string mnf;
        public string measure;
        public string count;
        public string mass;
        public string comment;
        public int baId;
        public int eqCount;
        public string tableName;
        public bool isNumerical;
    }
}
