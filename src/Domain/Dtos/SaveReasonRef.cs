namespace Domain.Dtos
{
    public class SaveReasonRef
    {
        public long id { get; set; }
        public string name { get; set; }
    }
}
