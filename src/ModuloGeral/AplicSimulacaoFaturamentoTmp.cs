/*
 * Application service for the billing simulation. SimulacaoFaturamento passes the DTO straight to
 * the injected repository and returns that repository's list unchanged. The same repository and
 * the unit of work are also handed to the list base class.
 */
using System.Collections.Generic;
using Dominio.ModuloGeral;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.ModuloGeral
{
    /// <summary>
    /// Billing simulation; the repository values each bill item for the simulated consumption.
    /// </summary>
    public class AplicSimulacaoFaturamentoTmp : AplicListaLongBase<SimulacaoFaturamentoTmp, IRepSimulacaoFaturamentoTmp, SimulacaoFaturamentoTmpView>, IAplicSimulacaoFaturamentoTmp
    {
        private readonly IRepSimulacaoFaturamentoTmp _rep;

        public AplicSimulacaoFaturamentoTmp(IUnitOfWork unitOfWork, IRepSimulacaoFaturamentoTmp rep)
            : base(unitOfWork, rep)
        {
            _rep = rep;
        }

        public List<ItensSimulacaoFatDTO> SimulacaoFaturamento(SimulacaoFaturamentoDTO dto)
        {
            return _rep.SimulacaoFaturamento(dto);
        }
    }
}
