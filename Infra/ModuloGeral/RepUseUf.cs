/*
 * Repository for UseUf entities over the shared Contexto, without own members.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepUseUf : RepositorioBase<UseUf>, IRepUseUf
    {
        public RepUseUf(Contexto contexto) : base(contexto)
        {
        }
    }
}
