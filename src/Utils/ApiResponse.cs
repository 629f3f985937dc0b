using System.Net;

namespace RennoTro.Utils
{
    public class ApiResponse
    {
        public HttpStatusCode statusCode { get; set; }
        public bool IsExitoso { get; set; } = true;
        public List<string> ErrorMenssages { get; set; }
        public object data { get; set; }
        public string msg { get; set; }
        public int totalRecords { get; set; }
    }
}
