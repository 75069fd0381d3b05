/*
 * Repository for unit maneuver requests with only the base repository's operations.
 */
using Dominio.AppConsumidor.SolicitacoesManobrasUc;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepSolicitacoesManUc : RepositorioBase<SolicitacoesManUc>, IRepSolicitacoesManUc
    {
        public RepSolicitacoesManUc(Contexto contexto) : base(contexto)
        {
        }
    }
}
