using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace RennoTro.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back drops every table and all the data in it. Order matters: SQL Server
            // refuses to drop a table that a foreign key in another table still references, so
            // tables that point at others come before the tables they point at.
            migrationBuilder.DropTable("addresses");

            migrationBuilder.DropTable("cod_remission_final_status");

            migrationBuilder.DropTable("companies");

            migrationBuilder.DropTable("diagnostics");

            migrationBuilder.DropTable("doctor_specialties");

            migrationBuilder.DropTable("failed_jobs");

            migrationBuilder.DropTable("job_batches");

            migrationBuilder.DropTable("jobs");

            migrationBuilder.DropTable("lab_contrareferences");

            migrationBuilder.DropTable("lab_references");

            migrationBuilder.DropTable("migrations");

            migrationBuilder.DropTable("model_has_permissions");

            migrationBuilder.DropTable("model_has_roles");

            migrationBuilder.DropTable("password_reset_tokens");

            migrationBuilder.DropTable("procedures");

            migrationBuilder.DropTable("reference_documents");

            migrationBuilder.DropTable("role_has_permissions");

            migrationBuilder.DropTable("sessions");

            migrationBuilder.DropTable("traceabilities");

            // From here on come the tables that the ones dropped above may reference.
            migrationBuilder.DropTable("cie10s");

            migrationBuilder.DropTable("specialties");

            migrationBuilder.DropTable("cups");

            migrationBuilder.DropTable("permissions");

            migrationBuilder.DropTable("roles");

            migrationBuilder.DropTable("reference_againts");

            migrationBuilder.DropTable("references");

            migrationBuilder.DropTable("doctors");

            migrationBuilder.DropTable("ips");

            migrationBuilder.DropTable("patients");

            migrationBuilder.DropTable("cod_reason_references");

            migrationBuilder.DropTable("cod_reason_no_references");

            migrationBuilder.DropTable("remission_status");

            migrationBuilder.DropTable("users");

            migrationBuilder.DropTable("cities");

            migrationBuilder.DropTable("document_types");

            migrationBuilder.DropTable("eps");

            migrationBuilder.DropTable("ppnas");

            // Dropped last. Moving any drop above a table that still references it makes the
            // rollback fail with a constraint error, and the tables already dropped stay dropped.
            migrationBuilder.DropTable("departments");
        }
    }
}
