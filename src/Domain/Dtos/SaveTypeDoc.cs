namespace Domain.Dtos
{
    public class SaveTypeDoc
    {
        public long id { get; set; }
        public string name { get; set; }
        public string short_name { get; set; }
    }
}
