/*
 * Contract for request history. The unit and consumer codes are both nullable and are forwarded to
 * the repository as given.
 */
using Dominio.AppConsumidor.HistoricosDeSolicitacoes;
using System.Collections.Generic;
using Seldavio.NetCore.Aplicacao.Base;

namespace Aplicacao.AppConsumidor.HistoricosDeSolicitacoes
{
    public interface IAplicHistoricoSolicitacoes : IAplicListaBase<HistoricoSolicitacoesView>
    {
        List<HistoricoSolicitacoesDTO> RecuperarHistoricoSolicitacoes(int qtdServicos, long? codigoUc, int? codigoConsumidor);
    }
}
