namespace RennoTro.Utils
{
    /// <summary>
    /// Reads the signed-in user's id from the claim "id" of the request's bearer token.
    /// </summary>
    public class HttpTokenService : IHttpTokenService
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public HttpTokenService(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        public long ObtenerUsuarioID()
        {
            return long.Parse(_httpContextAccessor.HttpContext.User.FindFirst("id").Value);
        }
    }
}
