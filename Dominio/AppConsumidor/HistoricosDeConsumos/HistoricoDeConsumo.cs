/*
 * Declares the billed-month entity of a unit under a consumer, an empty view class and the
 * repository contract. That contract's single query takes a number of years, a unit code and a
 * consumer code, and returns months as DTOs carrying date, kWh and bill value.
 */
using System;
using System.Collections.Generic;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.HistoricosDeConsumos
{
    /// <summary>
    /// One billed month of a unit under a consumer.
    /// </summary>
    public class HistoricoDeConsumo
    {
        public int Id { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoConsumidor { get; set; }
        public DateTime AnoMes { get; set; }
        public decimal ConsumoKwh { get; set; }
        public decimal ValorFatura { get; set; }
    }

    public class HistoricoDeConsumoView
    {
    }

    public interface IRepHistoricoDeConsumo : IRepositorioBase<HistoricoDeConsumo>
    {
        List<HistoricoDeConsumoDTO> RecuperarHistoricoDeConsumo(int qtdAnos, long codigoUc, int codigoConsumidor);
    }
}
