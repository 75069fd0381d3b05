/*
 * Declares application operations for contracts awaiting printing: listing the pending ones and
 * recording the print confirmation and the related service update.
 */
using Dominio.ModuloGeral.Contratos;
using System.Collections.Generic;

namespace Aplicacao.ModuloGeral.Contratos
{
    public interface IAplicContratoAdesaoImpressao
    {
        /// <summary>
        /// Takes the unit code as a long and the consumer code as an int.
        /// </summary>
        List<ContratoAdesaoImpressaoDTO> RecuperarContratosPendentesDeImpressaoCrm(long CodigoUc, int CodigoConsumidor);
        void ConfirmarImpressaoContratoAneel(ConfirmarImpressaoContratoAneelDTO dto);
        void AtualizarAtendimentoImpressaoContratoAneel(AtualizarAtendimentoImpressaoContratoAneelDTO dto);
    }
}
