/*
 * Reads a page of the most recent service requests, optionally narrowed to a unit, to a consumer,
 * or to both.
 */
using Dominio.AppConsumidor.HistoricosDeSolicitacoes;
using Seldavio.NetCore.Infra.Base;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepHistoricoSolicitacoes : RepositorioBase<HistoricoSolicitacoes>, IRepHistoricoSolicitacoes
    {
        public RepHistoricoSolicitacoes(Contexto contexto) : base(contexto)
        {
        }

        /// <summary>
        /// The latest qtdServicos requests, of the unit and/or of the consumer when given.
        /// </summary>
        public List<HistoricoSolicitacoesDTO> RecuperarHistoricoSolicitacoes(int qtdServicos, long? codigoUc, int? codigoConsumidor)
        {
            var consulta = Recuperar();
            // Each filter is added only when its code is given, so with both null the newest
            // requests of all units and consumers are returned.
            if (codigoUc.HasValue)
                consulta = consulta.Where(x => x.CodigoUc == codigoUc.Value);
            if (codigoConsumidor.HasValue)
                consulta = consulta.Where(x => x.CodigoConsumidor == codigoConsumidor.Value);
            // Sorting comes before Take, so the page holds the latest requests. With qtdServicos =
            // 3 and five matches, the three newest are returned, and zero gives an empty list. The
            // entity's Id is exposed as CodigoSolicitacao.
            return consulta.OrderByDescending(x => x.DataSolicitacao)
                .Take(qtdServicos)
                .Select(x => new HistoricoSolicitacoesDTO { CodigoSolicitacao = x.Id, DataSolicitacao = x.DataSolicitacao, Descricao = x.Descricao, Status = x.Status })
                .ToList();
        }
    }
}
