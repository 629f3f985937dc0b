using System.ComponentModel.DataAnnotations.Schema;

namespace Domain.Models
{
    [Table("cie10s")]
    public class Cie10
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public bool Status { get; set; } = true;
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string Filter_Column { get; set; }
    }
}
