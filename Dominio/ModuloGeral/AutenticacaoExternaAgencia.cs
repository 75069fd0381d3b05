using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// The agency's key for the sign-in service (client credentials).
    /// </summary>
    public class AutenticacaoExternaAgencia
    {
        public int Id { get; set; }
        public string Agencia { get; set; }
        public string Chave { get; set; }
    }

    public interface IRepAutenticacaoExternaAgencia : IRepositorioBase<AutenticacaoExternaAgencia>
    {
    }
}
