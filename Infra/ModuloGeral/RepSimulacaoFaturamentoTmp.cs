using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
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
            throw new NotImplementedException();
        }
    }
}
