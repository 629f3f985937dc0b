namespace Domain.Dtos
{
    public class ReportFiltersReferences
    {
        public DateTime? start_date { get; set; }
        public DateTime? end_date { get; set; }
        public long? remission_status_id { get; set; }
        public int page { get; set; } = 1;
        public int rows { get; set; } = 10;
    }
}
