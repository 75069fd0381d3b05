/*
 * Reads a unit's distributed-generation credit data: its balance, the balance entries by month,
 * the balance of a linked unit, and its generation and consumption history. Every query filters by
 * CodigoUc and is materialised with ToList or FirstOrDefault, so nothing stays deferred for the
 * caller. Missing rows give null or an empty list, except for the linked unit's balance, which
 * throws.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepUcMicrogeracao : RepositorioBase<UcMicrogeracao>, IRepUcMicrogeracao
    {
        public RepUcMicrogeracao(Contexto contexto) : base(contexto)
        {
        }

        public DadosSaldoGd BuscaDadosSaldoGd(long codigoUc, string ucVinculada)
        {
            // Null when the unit has no balance row.
            return Contexto.Set<DadosSaldoGd>().FirstOrDefault(x => x.CodigoUc == codigoUc);
        }

        public List<DadosSaldoGdVencimento> BuscaDadosSaldoGdVencimento(long codigoUc)
        {
            // Ordered by AnoMes ascending, earliest month first.
            return Contexto.Set<DadosSaldoGdVencimento>().Where(x => x.CodigoUc == codigoUc).OrderBy(x => x.AnoMes).ToList();
        }

        public DadosSaldoGdVinculada BuscaDadosSaldoGdVinculada(long codigoUcVinc, string codigoUcExterna)
        {
            // Unlike BuscaDadosSaldoGd, a missing row is an error here, so callers get a balance
            // or an exception, never null.
            return Contexto.Set<DadosSaldoGdVinculada>().FirstOrDefault(x => x.CodigoUc == codigoUcVinc)
                ?? throw new Exception($"Saldo de geração distribuída da UC vinculada {codigoUcVinc} não encontrado.");
        }

        public List<DadosSaldoGdVencimento> BuscaDadosSaldoGdVincPorCompetencia(long codigoUcVinc, DateTime anoMes)
        {
            // AnoMes must equal the given DateTime exactly, time part included.
            return Contexto.Set<DadosSaldoGdVencimento>().Where(x => x.CodigoUc == codigoUcVinc && x.AnoMes == anoMes).ToList();
        }

        public List<DadosHistoricoGeracao> BuscaHistoricoGeracao(long codigoUc)
        {
            return Contexto.Set<DadosHistoricoGeracao>().Where(x => x.CodigoUc == codigoUc).OrderBy(x => x.Id).ToList();
        }

        /// <summary>
        /// Rows of the unit that entered or left its credit balance within the months given.
        /// </summary>
        public List<DadosHistoricoGeracaoConsumo> BuscaHistoricoGeracaoConsumo(long codigoUc, DateTime anoMesInicial, DateTime anoMesFinal)
        {
            // Both bounds are inclusive and either month may fall inside: a row that entered
            // before the range and left within it is still returned. DataHora then Id fixes the
            // order when timestamps tie.
            return Contexto.Set<DadosHistoricoGeracaoConsumo>()
                .Where(x => x.CodigoUc == codigoUc
                    && ((x.AnoMesEntrada >= anoMesInicial && x.AnoMesEntrada <= anoMesFinal)
                        || (x.AnoMesSaida >= anoMesInicial && x.AnoMesSaida <= anoMesFinal)))
                .OrderBy(x => x.DataHora).ThenBy(x => x.Id)
                .ToList();
        }
    }
}
