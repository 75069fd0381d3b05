/*
 * Repository for service requests with only the base repository's operations.
 */
using Dominio.AppConsumidor.Solicitacoes;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepSolicitacoes : RepositorioBase<Solicitacoes>, IRepSolicitacoes
    {
        public RepSolicitacoes(Contexto contexto) : base(contexto)
        {
        }
    }
}
