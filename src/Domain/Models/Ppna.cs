using System.ComponentModel.DataAnnotations.Schema;

namespace Domain.Models
{
    [Table("ppnas")]
    public class Ppna
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public bool Status { get; set; } = true;
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string Filter_Column { get; set; }
    }
}
