/*
 * Retrieves service request history from the repository, given a count and optional unit and
 * consumer codes, and rejects a null result.
 */
using System;
using System.Collections.Generic;
using Dominio.AppConsumidor.HistoricosDeSolicitacoes;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.AppConsumidor.HistoricosDeSolicitacoes
{
    public class AplicHistoricoSolicitacoes : AplicListaBase<HistoricoSolicitacoes, IRepHistoricoSolicitacoes, HistoricoSolicitacoesView>, IAplicHistoricoSolicitacoes
    {
        private readonly IRepHistoricoSolicitacoes _repHistoricoSolicitacoes;

        public AplicHistoricoSolicitacoes(IUnitOfWork unitOfWork, IRepHistoricoSolicitacoes repHistoricoSolicitacoes) : base(unitOfWork, repHistoricoSolicitacoes)
        {
            _repHistoricoSolicitacoes = repHistoricoSolicitacoes;
        }

        public List<HistoricoSolicitacoesDTO> RecuperarHistoricoSolicitacoes(int qtdServicos, long? codigoUc, int? codigoConsumidor)
        {
            try
            {
                var servicos = _repHistoricoSolicitacoes.RecuperarHistoricoSolicitacoes(qtdServicos, codigoUc, codigoConsumidor);
                // Only null is rejected. An empty list passes through unchanged, unlike the
                // consumption history service, which rejects empty results.
                if (servicos != null) return servicos;
                else throw new Exception("Solicitações não encontradas.");
            }
            catch (Exception ex)
            {
                // The null case and repository errors both surface as a plain Exception carrying
                // just the message.
                throw new Exception(ex.Message);
            }
        }
    }
}
