using System.Collections.Generic;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.HistoricosDeConsumos
{
    public class HistoricoDeConsumo
    {
        public int Id { get; set; }
    }

    public class HistoricoDeConsumoView
    {
    }

    public interface IRepHistoricoDeConsumo : IRepositorioBase<HistoricoDeConsumo>
    {
        List<HistoricoDeConsumoDTO> RecuperarHistoricoDeConsumo(int qtdAnos, long codigoUc, int codigoConsumidor);
    }
}
