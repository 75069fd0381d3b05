namespace Dominio.ModuloGeral
{
    /// <summary>
    /// Preferences of one supply unit: whether its bill goes by e-mail, and to which address.
    /// </summary>
    public class AvUcDTO
    {
        public long CodigoUc { get; set; }
        public bool FaturaEmail { get; set; }
        public string Email { get; set; }
    }
}
