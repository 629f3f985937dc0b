namespace Domain.Models
{
    /// <summary>
    /// What a reference and a counter-reference share; each keeps its own table and reason.
    /// </summary>
    public abstract class ReferenceBase
    {
        public long Id { get; set; }
        public long PatientId { get; set; }
        public Patient Patient { get; set; }
        public long Cie10Id { get; set; }
        public Cie10 Cie10 { get; set; }
        public long CupId { get; set; }
        public Cup Cup { get; set; }
        public long? RemissionStatusId { get; set; }
        public RemissionStatus RemissionStatus { get; set; }
        public long UserId { get; set; }
        public string Observation { get; set; }
        public bool Status { get; set; } = true;
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
