/*
 * Repository for SolicitacaoFornecimento entities over the shared Contexto, adding no members of
 * its own to the base.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepSolicitacaoFornecimento : RepositorioBase<SolicitacaoFornecimento>, IRepSolicitacaoFornecimento
    {
        public RepSolicitacaoFornecimento(Contexto contexto) : base(contexto)
        {
        }
    }
}
