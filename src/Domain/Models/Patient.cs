using System.ComponentModel.DataAnnotations.Schema;

namespace Domain.Models
{
    [Table("patients")]
    public class Patient
    {
        public long Id { get; set; }
        public long DocumentTypeId { get; set; }
        public DocumentType DocumentType { get; set; }
        public string Document { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public DateTime? BirthDate { get; set; }
        public string Phone { get; set; }
        public bool Status { get; set; } = true;
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public string Filter_Column { get; set; }
    }
}
