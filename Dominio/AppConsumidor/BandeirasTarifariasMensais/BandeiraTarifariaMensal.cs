using System;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.BandeirasTarifariasMensais
{
    /// <summary>
    /// Tariff flag of one billing month, keyed in the code by AnoMes (first day of the month).
    /// </summary>
    public class BandeiraTarifariaMensal
    {
        public int Id { get; set; }
        public DateTime AnoMes { get; set; }
        public int Bandeira { get; set; }
        public int BandeiraPatamar { get; set; }
    }

    public interface IRepBandeiraTarifariaMensal : IRepositorioBase<BandeiraTarifariaMensal>
    {
    }
}
