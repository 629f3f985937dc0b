using Domain.Models;
using Microsoft.EntityFrameworkCore;

namespace DataLayer
{
    public class RemissionContext : DbContext
    {
        public RemissionContext(DbContextOptions<RemissionContext> options) : base(options)
        {
        }

        public DbSet<DocumentType> DocumentTypes { get; set; }
        public DbSet<Cup> Cups { get; set; }
        public DbSet<Cie10> Cie10s { get; set; }
        public DbSet<Ppna> Ppnas { get; set; }
        public DbSet<CodReasonReference> CodReasonReferences { get; set; }
        public DbSet<CodReasonNoReference> CodReasonNoReferences { get; set; }
        public DbSet<RemissionStatus> RemissionStatus { get; set; }
        public DbSet<Patient> Patients { get; set; }
        public DbSet<Reference> References { get; set; }
        public DbSet<ReferenceAgaints> ReferenceAgaints { get; set; }
        public DbSet<Permission> Permissions { get; set; }
    }
}
