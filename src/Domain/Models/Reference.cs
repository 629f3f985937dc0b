using System.ComponentModel.DataAnnotations.Schema;

namespace Domain.Models
{
    [Table("references")]
    public class Reference : ReferenceBase
    {
        public long CodReasonReferenceId { get; set; }
        public CodReasonReference CodReasonReference { get; set; }
    }
}
