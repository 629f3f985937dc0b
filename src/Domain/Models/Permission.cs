using System.ComponentModel.DataAnnotations.Schema;

namespace Domain.Models
{
    [Table("permissions")]
    public class Permission
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string GuardName { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
