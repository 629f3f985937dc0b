namespace Domain.Dtos
{
    public class SaveReference : SaveReferenceBase
    {
        public long cod_reason_reference_id { get; set; }
    }
}
