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
