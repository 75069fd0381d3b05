/*
 * Reads a unit's monthly consumption and bill values for one consumer, limited to a given number
 * of years back from today.
 */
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

        /// <summary>
        /// The unit's billed months under that consumer within the last qtdAnos years, newest first.
        /// </summary>
        public List<HistoricoDeConsumoDTO> RecuperarHistoricoDeConsumo(int qtdAnos, long codigoUc, int codigoConsumidor)
        {
            // With qtdAnos = 2 the cutoff is today two years back. The strict > in the filter
            // leaves out a month stamped exactly on that day, and qtdAnos = 0 keeps only months
            // after today.
            var desde = DateTime.Today.AddYears(-qtdAnos);
            return Recuperar().Where(x => x.CodigoUc == codigoUc && x.CodigoConsumidor == codigoConsumidor && x.AnoMes > desde)
                .OrderByDescending(x => x.AnoMes)
                .Select(x => new HistoricoDeConsumoDTO { AnoMes = x.AnoMes, ConsumoKwh = x.ConsumoKwh, ValorFatura = x.ValorFatura })
                .ToList();
        }
    }
}
