namespace Domain.Dtos
{
    public class SaveCups
    {
        public long id { get; set; }
        public string name { get; set; }
        public string code { get; set; }
    }
}
