/*
 * A distributed-generation unit and the repository queries for its credit balances and generation
 * history. Each query takes a unit code. The balance summary and the linked-unit balance also take
 * a second code as text, and the expiring-balance, per-month and history queries return lists.
 * RetornoDadosSaldoGd and DadosSaldoCompetencia are response shapes whose post balances are named
 * SaldoNp, SaldoFp, SaldoInt and SaldoIrrig, and UcMicrogeracaoVinc pairs a linked unit with one
 * such response.
 */
using System;
using System.Collections.Generic;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// Distributed-generation unit; Id is the unit code.
    /// </summary>
    public class UcMicrogeracao
    {
        public long Id { get; set; }
    }

    public interface IRepUcMicrogeracao : IRepositorioBase<UcMicrogeracao>
    {
        DadosSaldoGd BuscaDadosSaldoGd(long codigoUc, string ucVinculada);
        List<DadosSaldoGdVencimento> BuscaDadosSaldoGdVencimento(long codigoUc);
        DadosSaldoGdVinculada BuscaDadosSaldoGdVinculada(long codigoUcVinc, string codigoUcExterna);
        /// <summary>
        /// Unlike the other queries, this one filters by a single month passed as a DateTime.
        /// </summary>
        List<DadosSaldoGdVencimento> BuscaDadosSaldoGdVincPorCompetencia(long codigoUcVinc, DateTime anoMes);
        List<DadosHistoricoGeracao> BuscaHistoricoGeracao(long codigoUc);
        /// <summary>
        /// Takes its month range as two DateTime values.
        /// </summary>
        List<DadosHistoricoGeracaoConsumo> BuscaHistoricoGeracaoConsumo(long codigoUc, DateTime anoMesInicial, DateTime anoMesFinal);
    }

    /// <summary>
    /// Credit balance summary of a unit.
    /// </summary>
    public class DadosSaldoGd
    {
        public long CodigoUc { get; set; }
        public decimal SaldoExpirarMes { get; set; }
    }

    /// <summary>
    /// Credit balance of a unit that expires at VencimentoSaldo, by tariff post; null where the
    /// unit has no balance on that post.
    /// </summary>
    public class DadosSaldoGdVencimento
    {
        public long CodigoUc { get; set; }
        public DateTime AnoMes { get; set; }
        public DateTime VencimentoSaldo { get; set; }
        public decimal? SaldoKwh { get; set; }
        public decimal? SaldoKwhNp { get; set; }
        public decimal? SaldoKwhFp { get; set; }
        public decimal? SaldoKwhInt { get; set; }
        public decimal? SaldoKwhIrrig { get; set; }
    }

    /// <summary>
    /// Credit balance of a linked unit by tariff post, with the earliest month of each post's
    /// balance.
    /// </summary>
    public class DadosSaldoGdVinculada
    {
        /// <summary>
        /// Unlike DadosSaldoGdVencimento, the MenorMes dates and balances here are not nullable, so
        /// an unset post reads as 0 and DateTime.MinValue.
        /// </summary>
        public long CodigoUc { get; set; }
        public DateTime MenorMesKwh { get; set; }
        public DateTime MenorMesKwhNp { get; set; }
        public DateTime MenorMesKwhFp { get; set; }
        public DateTime MenorMesInt { get; set; }
        public DateTime MenorMesIrrig { get; set; }
        public decimal SaldoKwh { get; set; }
        public decimal SaldoKwhNp { get; set; }
        public decimal SaldoKwhFp { get; set; }
        public decimal SaldoKwhInt { get; set; }
        public decimal SaldoKwhIrrig { get; set; }
        public decimal SaldoExpirarMes { get; set; }
        public string NomeConsumidor { get; set; }
    }

    public class UcMicrogeracaoVinc
    {
        public long CodigoUcVinc { get; set; }
        public string CodigoUcExterna { get; set; }
        public string NomeConsumidor { get; set; }
        public RetornoDadosSaldoGd DadosSaldoGdVinculada { get; set; }
    }

    public class RetornoDadosSaldoGd
    {
        public DateTime AnoMes { get; set; }
        public decimal? SaldoNp { get; set; }
        public decimal? SaldoFp { get; set; }
        public decimal? SaldoInt { get; set; }
        public decimal? SaldoIrrig { get; set; }
        public decimal? SaldoVencer { get; set; }
        /// <summary>
        /// These two are not nullable, unlike the post balances above, so when unset they read as 0
        /// and DateTime.MinValue.
        /// </summary>
        public decimal ValorProximoSaldoVencer { get; set; }
        public DateTime ProximoSaldoVencer { get; set; }
        public List<DadosSaldoCompetencia> DadosSaldoCompetencia { get; set; }
    }

    public class DadosSaldoCompetencia
    {
        public DateTime AnoMes { get; set; }
        public DateTime VencimentoSaldo { get; set; }
        public decimal? SaldoNp { get; set; }
        public decimal? SaldoFp { get; set; }
        public decimal? SaldoInt { get; set; }
        public decimal? SaldoIrrig { get; set; }
    }
}
