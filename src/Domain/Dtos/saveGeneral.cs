namespace Domain.Dtos
{
    public class saveGeneral
    {
        public string model { get; set; }
        public string jsonData { get; set; }
    }
}
