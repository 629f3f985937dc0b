namespace Domain.Dtos
{
    public class SaveCie10
    {
        public long id { get; set; }
        public string name { get; set; }
        public string code { get; set; }
    }
}
