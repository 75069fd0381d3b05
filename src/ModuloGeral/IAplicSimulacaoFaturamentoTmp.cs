/*
 * Contract that turns a billing simulation DTO into a list of item DTOs, built on the long-keyed
 * list base.
 */
using Dominio.ModuloGeral;
using System.Collections.Generic;
using Seldavio.NetCore.Aplicacao.Base;

namespace Aplicacao.ModuloGeral
{
    public interface IAplicSimulacaoFaturamentoTmp : IAplicListaLongBase<SimulacaoFaturamentoTmpView>
    {
        List<ItensSimulacaoFatDTO> SimulacaoFaturamento(SimulacaoFaturamentoDTO dto);
    }
}
