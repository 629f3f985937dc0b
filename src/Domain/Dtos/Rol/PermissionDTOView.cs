namespace Domain.Dtos.Rol
{
    public class PermissionDTOView
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}
