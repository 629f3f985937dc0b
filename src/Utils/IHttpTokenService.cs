namespace RennoTro.Utils
{
    public interface IHttpTokenService
    {
        long ObtenerUsuarioID();
    }
}
