using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace RennoTro.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
    }
}
