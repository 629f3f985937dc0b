namespace Domain.Dtos
{
    public class SavePatient
    {
        public long id { get; set; }
        public long document_type_id { get; set; }
        public string document { get; set; }
        public string name { get; set; }
        public string last_name { get; set; }
        public DateTime? birth_date { get; set; }
        public string phone { get; set; }
    }
}
