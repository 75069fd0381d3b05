using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// An outside system the program talks to (505: sign-in/API service, 609: document service).
    /// </summary>
    public class UseSistemas
    {
        public int Id { get; set; }
        public string UrlApi { get; set; }
        /// <summary>
        /// The key this system gave us: the document service's integration hash (609), the
        /// commercial system's external token (505); null when none.
        /// </summary>
        public string Token { get; set; }
    }

    public class UseSistemasView
    {
    }

    public class RetAutenticacaoExternaAgenciaDTO
    {
        public string Agencia { get; set; }
        public string Chave { get; set; }
    }

    public class RetTokenExterno
    {
        public string Token { get; set; }
    }

    public interface IRepUseSistemas : IRepositorioBase<UseSistemas>
    {
        string RecuperarHashItegracaoDocs();
        RetAutenticacaoExternaAgenciaDTO RecuperarAutenticacaoExternaAgencia();
        /// <summary>
        /// Null when no token is stored.
        /// </summary>
        RetTokenExterno RecuperarTokenExterno();
    }
}
