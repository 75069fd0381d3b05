namespace Dominio.Usuarios
{
    /// <summary>
    /// A unit linked to a CPF/CNPJ in the former system (read by IRepUsuario.RecuperarUCsAntigaConsumidor).
    /// </summary>
    public class UcAntigaConsumidor
    {
        public string Inscricao { get; set; }
        public long CodigoUc { get; set; }
    }
}
