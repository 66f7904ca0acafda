/*
 * Entity Framework context shared by the controllers. It exposes one DbSet per model class, and
 * each DbSet name is what the queries use, for example Account for ClientInfoStatus and developers
 * for Docs. Each helper opens its own instance and disposes it when done.
 */
using System.Data.Entity;

namespace AlneRio.Models
{
    public class UsersContext : DbContext
    {
        /// <summary>
        /// Entity Framework looks up a connection string named DefaultConnection in configuration.
        /// If none exists, it treats the name as a database name by convention.
        /// </summary>
        public UsersContext()
            : base("DefaultConnection")
        {
        }

        public DbSet<User> Users { get; set; }
        public DbSet<ClientInfoStatus> Account { get; set; }
        public DbSet<PreBIR> Prebir { get; set; }
        public DbSet<ExportExcel> exportExcels { get; set; }
        public DbSet<Remarks> remarks { get; set; }
        public DbSet<BIR> bir { get; set; }
        public DbSet<Pre_ROD> prerod { get; set; }
        public DbSet<ROD> rods { get; set; }
        public DbSet<PRE_ASSESSOR> preassessors { get; set; }
        public DbSet<Assessor> assessors { get; set; }
        public DbSet<AgingReport> agingreports { get; set; }
        public DbSet<Document> documents { get; set; }
        public DbSet<ProjectDocs> projectdocs { get; set; }
        public DbSet<Client> client { get; set; }
        public DbSet<Docs> developers { get; set; }
        public DbSet<Project> project { get; set; }
        public DbSet<Location> location { get; set; }
        public DbSet<RDLocation> rdlocation { get; set; }
        public DbSet<AssessorLocation> asseslocation { get; set; }
        public DbSet<Financing> financings { get; set; }
        public DbSet<Cancel> cancels { get; set; }
        public DbSet<PullOut> pullouts { get; set; }
        public DbSet<TurnOver> turnovers { get; set; }
        public DbSet<ClientDocs> clientdocs { get; set; }
    }
}
