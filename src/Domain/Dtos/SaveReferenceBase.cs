namespace Domain.Dtos
{
    /// <summary>
    /// What the bodies of a reference and a counter-reference share.
    /// </summary>
    public abstract class SaveReferenceBase
    {
        public long id { get; set; }
        public long patient_id { get; set; }
        public long cie10_id { get; set; }
        public long cup_id { get; set; }
        public long? remission_status_id { get; set; }
        public string observation { get; set; }
    }
}
