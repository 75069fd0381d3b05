/*
 * Returns the current month's tariff flag as an integer, read from the monthly repository.
 */
using Dominio.AppConsumidor.BandeirasTarifariasMensais;
using System;
using System.Linq;

namespace Aplicacao.AppConsumidor.BandeirasTarifariasMensais
{
    public class AplicBandeiraTarifariaMensal : IAplicBandeiraTarifariaMensal
    {
        private readonly IRepBandeiraTarifariaMensal _repBandeiraTarifariaMensal;
        public AplicBandeiraTarifariaMensal(IRepBandeiraTarifariaMensal repBandeiraTarifariaMensal)
        {
            _repBandeiraTarifariaMensal = repBandeiraTarifariaMensal;
        }

        public int RecuperarBandeiraTarifariaMesAtual()
        {
            // Matches only rows whose AnoMes is exactly the first of this month at midnight.
            var competencia = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var result = _repBandeiraTarifariaMensal.Recuperar().Where(x => x.AnoMes == competencia);

            // Patamar 2 forces 4, otherwise Bandeira is used; e.g. Bandeira 3 with patamar 2 gives
            // 4, and no matching row gives 0.
            var _bandeiraTarifariaMes = result.Select(x => new
            {
                bandeiraTarifariaMes = (x.BandeiraPatamar == 2) ? 4 : x.Bandeira
            }).FirstOrDefault()?.bandeiraTarifariaMes ?? 0;

            return _bandeiraTarifariaMes;
        }
    }
}
