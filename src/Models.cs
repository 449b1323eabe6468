/*
 * Defines admin and post entities and an Entity Framework context that exposes them as queryable,
 * saveable sets.
 */
using System.Data.Entity;

namespace brivivan
{
    public class admin
    {
        public int ID { get; set; }
        public string username { get; set; }
        public string password { get; set; }
    }

    public class Post
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public string attachment { get; set; }
        public int AuthorID { get; set; }
    }

    public class bpDatabaseEntities : DbContext
    {
        /// <summary>
        /// The name= prefix requires a connection string of this name in the config file; if none
        /// is found, Entity Framework throws.
        /// </summary>
        public bpDatabaseEntities() : base("name=bpDatabaseEntities") { }

        public DbSet<admin> admins { get; set; }
        public DbSet<Post> Posts { get; set; }
    }
}
