/*
 * Repository for UseEmpresas entities over the shared Contexto, with no own members.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepUseEmpresas : RepositorioBase<UseEmpresas>, IRepUseEmpresas
    {
        public RepUseEmpresas(Contexto contexto) : base(contexto)
        {
        }
    }
}
