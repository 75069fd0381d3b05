/*
 * Reads contracts pending print for a unit and consumer, and records print confirmations and their
 * atendimento updates. Each write calls the repository and then PersistirTransacao.
 */
using Dominio.ModuloGeral.Contratos;
using System;
using System.Collections.Generic;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.ModuloGeral.Contratos
{
    public class AplicContratoAdesaoImpressao : AplicListaBase<ContratoAdesaoImpressao, IRepContratoAdesaoImpressao, ContratoAdesaoImpressaoView>, IAplicContratoAdesaoImpressao
    {
        private readonly IRepContratoAdesaoImpressao _repContratoAdesaoImpressao;

        public AplicContratoAdesaoImpressao(IUnitOfWork unitOfWork, IRepContratoAdesaoImpressao repContratoAdesaoImpressao) : base (unitOfWork, repContratoAdesaoImpressao)
        {
            _repContratoAdesaoImpressao = repContratoAdesaoImpressao;
        }

        public List<ContratoAdesaoImpressaoDTO> RecuperarContratosPendentesDeImpressaoCrm(long CodigoUc, int CodigoConsumidor)
        {
            // Any repository exception is rethrown as a plain Exception carrying only the original
            // message, so callers see neither the original type nor an inner exception.
            try
            {
                return _repContratoAdesaoImpressao.RecuperarContratosPendentesDeImpressaoCrm(CodigoUc, CodigoConsumidor);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public void ConfirmarImpressaoContratoAneel(ConfirmarImpressaoContratoAneelDTO dto)
        {
            // The confirmation and the atendimento update persist separately, each with its own
            // PersistirTransacao call.
            _repContratoAdesaoImpressao.ConfirmarImpressaoContratoAneel(dto);
            PersistirTransacao();
        }

        public void AtualizarAtendimentoImpressaoContratoAneel(AtualizarAtendimentoImpressaoContratoAneelDTO dto)
        {
            _repContratoAdesaoImpressao.AtualizarAtendimentoImpressaoContratoAneel(dto);
            PersistirTransacao();
        }
    }
}
