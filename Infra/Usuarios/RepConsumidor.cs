/*
 * Repository for Consumidor entities over the shared Contexto, with no own members.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepConsumidor : RepositorioBase<Consumidor>, IRepConsumidor
    {
        public RepConsumidor(Contexto contexto) : base(contexto)
        {
        }
    }
}
