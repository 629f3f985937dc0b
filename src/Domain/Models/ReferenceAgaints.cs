using System.ComponentModel.DataAnnotations.Schema;

namespace Domain.Models
{
    [Table("reference_againts")]
    public class ReferenceAgaints : ReferenceBase
    {
        public long CodReasonNoReferenceId { get; set; }
        public CodReasonNoReference CodReasonNoReference { get; set; }
    }
}
