namespace Domain.Dtos
{
    public class SaveReferenceAgaints : SaveReferenceBase
    {
        public long cod_reason_no_reference_id { get; set; }
    }
}
