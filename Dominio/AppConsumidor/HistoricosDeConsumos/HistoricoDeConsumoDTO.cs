using System;

namespace Dominio.AppConsumidor.HistoricosDeConsumos
{
    /// <summary>
    /// One billed month of a unit: consumption and bill value.
    /// </summary>
    public class HistoricoDeConsumoDTO
    {
        public DateTime AnoMes { get; set; }
        public decimal ConsumoKwh { get; set; }
        public decimal ValorFatura { get; set; }
    }
}
