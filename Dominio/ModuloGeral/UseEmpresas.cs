/*
 * A company's contact and address record, linked to its city through CodigoCidade and the
 * UseCidades navigation property, and through the city to its state; the repository adds nothing
 * to the base.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    public class UseEmpresas
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string DddFone { get; set; }
        public string Fone { get; set; }
        public string Email { get; set; }
        public string Cep { get; set; }
        public string Bairro { get; set; }
        /// <summary>
        /// This is an int, so an address number with letters cannot be held here.
        /// </summary>
        public int NumeroEnd { get; set; }
        public string Endereco { get; set; }
        public string ComplEndereco { get; set; }
        public string Inscricao { get; set; }
        public int CodigoCidade { get; set; }
        public UseCidades UseCidades { get; set; }
    }

    public class UseEmpresasView
    {
    }

    public interface IRepUseEmpresas : IRepositorioBase<UseEmpresas>
    {
    }
}
