/*
 * A city, tied to its state through CodigoUf and the UseUf navigation property; its repository
 * adds nothing to the base.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    public class UseCidades
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public int CodigoUf { get; set; }
        public UseUf UseUf { get; set; }
    }

    public interface IRepUseCidades : IRepositorioBase<UseCidades>
    {
    }
}
