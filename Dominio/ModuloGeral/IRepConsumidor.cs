/*
 * Repository contract for Consumidor, adding nothing to the base members.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    public interface IRepConsumidor : IRepositorioBase<Consumidor>
    {
    }
}
