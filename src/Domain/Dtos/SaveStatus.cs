namespace Domain.Dtos
{
    public class SaveStatus
    {
        public long id { get; set; }
        public string name { get; set; }
    }
}
