/*
 * Simulates a bill by pricing a consumption against every CalcItem, in Id order. Each item's Valor
 * is ConsumoKwh times its Tarifa, so 150 at a tariff of 0.8 gives 120.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepSimulacaoFaturamentoTmp : RepositorioBase<SimulacaoFaturamentoTmp>, IRepSimulacaoFaturamentoTmp
    {
        public RepSimulacaoFaturamentoTmp(Contexto contexto) : base(contexto)
        {
        }

        public List<ItensSimulacaoFatDTO> SimulacaoFaturamento(SimulacaoFaturamentoDTO dto)
        {
            return Contexto.Set<CalcItem>().OrderBy(x => x.Id).Select(x => new ItensSimulacaoFatDTO
            {
                Descricao = x.Descricao,
                Valor = dto.ConsumoKwh * x.Tarifa
            }).ToList();
        }
    }
}
