using Dominio.AppConsumidor.HistoricosDeConsumos;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepHistoricoDeConsumo : RepositorioBase<HistoricoDeConsumo>, IRepHistoricoDeConsumo
    {
        public RepHistoricoDeConsumo(Contexto contexto) : base(contexto)
        {
        }

        public List<HistoricoDeConsumoDTO> RecuperarHistoricoDeConsumo(int qtdAnos, long codigoUc, int codigoConsumidor)
        {
            throw new NotImplementedException();
        }
    }
}
