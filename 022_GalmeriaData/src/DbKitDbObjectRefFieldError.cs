/*
 * A field error that also records a table name and an id.
 */
namespace Galmeria.Data
{
    public class DbKitDbObjectRefFieldError : DbKitFieldError
    {
        public string TableName { get; set; }

        public int Id { get; set; }
    }
}
