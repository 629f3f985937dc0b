/*
 * Adds a CreatedAt datetime2 column to seven tables, and reverses that by dropping those columns
 * and a further list of tables. The attributes bind the migration to RemissionContext and give it
 * the id that Entity Framework stores in its history table to decide whether Up still has to run.
 * Up and Down each run their steps top to bottom.
 */
using System;
using DataLayer;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace RennoTro.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(RemissionContext))]
    [Migration("20241007163849_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, rows that already exist are filled with this
            // fixed default rather than their real creation time. The default is a constant taken
            // when the migration was generated, not the current time. AddTicks(6972) adds 6972 ×
            // 100 ns, which is 0.6972 ms, on top of the millisecond value.
            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedAt",
                table: "TaskHistories",
                type: "datetime2",
                nullable: false,
                defaultValue: new DateTime(2024, 10, 7, 11, 38, 48, 936, DateTimeKind.Local).AddTicks(6972));

            // This is the only added column that is nullable and has no default, so existing
            // TaskAssignments rows hold NULL and readers must allow for a missing value.
            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedAt",
                table: "TaskAssignments",
                type: "datetime2",
                nullable: true);

            // This uses the same pattern as TaskHistories, but the constant differs by a few
            // ticks, so the defaults are not identical across tables.
            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedAt",
                table: "Subdependencies",
                type: "datetime2",
                nullable: false,
                defaultValue: new DateTime(2024, 10, 7, 11, 38, 48, 936, DateTimeKind.Local).AddTicks(6863));

            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedAt",
                table: "Stages",
                type: "datetime2",
                nullable: false,
                defaultValue: new DateTime(2024, 10, 7, 11, 38, 48, 936, DateTimeKind.Local).AddTicks(6649));

            // The table name must match the existing table exactly as spelled here, or the ALTER
            // fails.
            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedAt",
                table: "Requirments",
                type: "datetime2",
                nullable: false,
                defaultValue: new DateTime(2024, 10, 7, 11, 38, 48, 937, DateTimeKind.Local).AddTicks(3961));

            // Projects gets a constant about one millisecond earlier than the other tables,
            // because each default was captured separately.
            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedAt",
                table: "Projects",
                type: "datetime2",
                nullable: false,
                defaultValue: new DateTime(2024, 10, 7, 11, 38, 48, 935, DateTimeKind.Local).AddTicks(2437));

            // This is the last column added; Down drops the same seven columns.
            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedAt",
                table: "DataBases",
                type: "datetime2",
                nullable: false,
                defaultValue: new DateTime(2024, 10, 7, 11, 38, 48, 936, DateTimeKind.Local).AddTicks(9379));
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards its stored values; running Up again refills it with the
            // fixed default, not the earlier timestamps.
            migrationBuilder.DropColumn(
                name: "CreatedAt",
                table: "TaskHistories");

            migrationBuilder.DropColumn(
                name: "CreatedAt",
                table: "TaskAssignments");

            migrationBuilder.DropColumn(
                name: "CreatedAt",
                table: "Subdependencies");

            migrationBuilder.DropColumn(
                name: "CreatedAt",
                table: "Stages");

            migrationBuilder.DropColumn(
                name: "CreatedAt",
                table: "Requirments");

            migrationBuilder.DropColumn(
                name: "CreatedAt",
                table: "Projects");

            migrationBuilder.DropColumn(
                name: "CreatedAt",
                table: "DataBases");

            // Each DropTable call removes one table with all its rows, in the order listed. A
            // table that another table references by foreign key must be dropped after the table
            // that references it.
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

            // This is the final drop, after the tables listed above it.
            migrationBuilder.DropTable("departments");
        }
    }
}
