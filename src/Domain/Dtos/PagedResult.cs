namespace Domain.Dtos
{
    public class PagedResult<T>
    {
        public List<T> data { get; set; }
        public int totalRecords { get; set; }
    }
}
