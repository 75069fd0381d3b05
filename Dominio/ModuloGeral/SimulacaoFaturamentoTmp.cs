using System.Collections.Generic;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    public class SimulacaoFaturamentoTmp
    {
        public long Id { get; set; }
    }

    public class SimulacaoFaturamentoTmpView
    {
    }

    public interface IRepSimulacaoFaturamentoTmp : IRepositorioBase<SimulacaoFaturamentoTmp>
    {
        /// <summary>
        /// One item per CalcItem row, valued as the simulated consumption times the item's rate.
        /// </summary>
        List<ItensSimulacaoFatDTO> SimulacaoFaturamento(SimulacaoFaturamentoDTO dto);
    }

    public class SimulacaoFaturamentoDTO
    {
        public decimal ConsumoKwh { get; set; }
    }

    public class ItensSimulacaoFatDTO
    {
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
    }
}
