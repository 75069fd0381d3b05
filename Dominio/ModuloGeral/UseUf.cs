/*
 * A state with its abbreviation; its repository adds nothing to the base interface.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    public class UseUf
    {
        public int Id { get; set; }
        public string Sigla { get; set; }
    }

    public interface IRepUseUf : IRepositorioBase<UseUf>
    {
    }
}
