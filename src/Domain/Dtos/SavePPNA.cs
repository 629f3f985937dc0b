namespace Domain.Dtos
{
    public class SavePPNA
    {
        public long id { get; set; }
        public string name { get; set; }
    }
}
