namespace Domain.Dtos
{
    public class SaveReasonNoRef
    {
        public long id { get; set; }
        public string name { get; set; }
    }
}
