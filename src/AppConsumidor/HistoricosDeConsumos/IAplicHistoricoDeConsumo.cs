/*
 * Contract for consumption history by years, unit and consumer. The implementation throws instead
 * of returning an empty list.
 */
using Dominio.AppConsumidor.HistoricosDeConsumos;
using System.Collections.Generic;
using Seldavio.NetCore.Aplicacao.Base;

namespace Aplicacao.AppConsumidor.HistoricosDeConsumos
{
    public interface IAplicHistoricoDeConsumo : IAplicListaBase<HistoricoDeConsumoView>
    {
        List<HistoricoDeConsumoDTO> RecuperarHistoricoDeConsumo(int qtdAnos, long codigoUc, int codigoConsumidor);
    }
}
