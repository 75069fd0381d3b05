/*
 * Rows of a unit's generation-credit history and the responses built from them, split by tariff
 * channel. DadosHistoricoGeracao and DadosHistoricoGeracaoConsumo are stored movements, each with
 * its channel, action, kWh quantity and running total. Each response kind has one List subclass
 * per channel, four for the enum values and one for plain kWh. A Canais class holds one list of
 * each, so every row goes into the list that matches its Canal. The response counts are int, while
 * the stored quantities are decimal.
 */
using System;
using System.Collections.Generic;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// Tariff channel of a generation history row; a row with any other value belongs to the plain
    /// kWh channel.
    /// </summary>
    public enum EnumCanalUcMicroGeracaoHistorico
    {
        /// <summary>
        /// No member has the value 0, which is the enum's default, so a row whose channel is never
        /// set reads as 0 and falls in the plain kWh channel.
        /// </summary>
        Ponta = 1,
        ForaPonta = 2,
        Intermediario = 3,
        Irrigante = 4
    }

    /// <summary>
    /// One movement of a unit's generation credits: Acao "S" is an entry (generation), any other a
    /// credit used in billing.
    /// </summary>
    public class DadosHistoricoGeracao
    {
        public int Id { get; set; }
        public long CodigoUc { get; set; }
        public EnumCanalUcMicroGeracaoHistorico Canal { get; set; }
        public string Acao { get; set; }
        /// <summary>
        /// QtdeKwh and Acumulado are decimal. Putting them into the int Saldo, KwhGerado or
        /// kwhCreditado of the responses takes an explicit conversion; a cast drops the fraction
        /// (12.7 becomes 12) and throws OverflowException beyond int's range.
        /// </summary>
        public decimal QtdeKwh { get; set; }
        public decimal Acumulado { get; set; }
        public DateTime AnoMesEntrada { get; set; }
        /// <summary>
        /// Kept apart from AnoMesEntrada; the response has its own AnoMesEntradaOriginal field of
        /// the same type.
        /// </summary>
        public DateTime AnoMesEntradaOriginal { get; set; }
        public DateTime AnoMesSaida { get; set; }
        public string DescricaoHistorico { get; set; }
        public string GrupoTransicaoLei14300 { get; set; }
        public decimal ValorCreditoC1 { get; set; }
        public decimal ValorCreditoC2 { get; set; }
        public decimal ValorCreditoC3 { get; set; }
        public decimal ValorCreditoC4 { get; set; }
    }

    public class DadosHistoricoGeracaoConsumo
    {
        public int Id { get; set; }
        public long CodigoUc { get; set; }
        public EnumCanalUcMicroGeracaoHistorico Canal { get; set; }
        public string Acao { get; set; }
        public decimal QtdeKwh { get; set; }
        public decimal Acumulado { get; set; }
        public DateTime DataHora { get; set; }
        public DateTime AnoMesEntrada { get; set; }
        public DateTime AnoMesSaida { get; set; }
    }

    /// <summary>
    /// ValorCreditado stays decimal, while Saldo and the kWh counts are int.
    /// </summary>
    public class RetornoDadosHistoricoGeracao
    {
        public EnumCanalUcMicroGeracaoHistorico Canal { get; set; }
        public int Saldo { get; set; }
        public string Operacao { get; set; }
        public DateTime AnoMesEntradaOriginal { get; set; }
        public string GrupoTransicaoLei14300 { get; set; }
        public DateTime MesGeracao { get; set; }
        public int KwhGerado { get; set; }
        public DateTime MesFaturamento { get; set; }
        public int kwhCreditado { get; set; }
        public decimal ValorCreditado { get; set; }
    }

    /// <summary>
    /// Named subclasses of List, one per channel, so that each property of
    /// RetornoDadosHistoricoGeracaoCanais has its own type; they add no members.
    /// </summary>
    public class RetornoDadosHistoricoGeracaoPonta : List<RetornoDadosHistoricoGeracao>
    {
    }

    public class RetornoDadosHistoricoGeracaoForaPonta : List<RetornoDadosHistoricoGeracao>
    {
    }

    public class RetornoDadosHistoricoGeracaoIntermediario : List<RetornoDadosHistoricoGeracao>
    {
    }

    public class RetornoDadosHistoricoGeracaoIrrigante : List<RetornoDadosHistoricoGeracao>
    {
    }

    public class RetornoDadosHistoricoGeracaoKwhNormal : List<RetornoDadosHistoricoGeracao>
    {
    }

    /// <summary>
    /// Each list property is null until assigned, so a channel with no rows stays null rather than
    /// empty unless an empty list is assigned.
    /// </summary>
    public class RetornoDadosHistoricoGeracaoCanais
    {
        public RetornoDadosHistoricoGeracaoPonta RetornoDadosHistoricoGeracaoPonta { get; set; }
        public RetornoDadosHistoricoGeracaoForaPonta RetornoDadosHistoricoGeracaoForaPonta { get; set; }
        public RetornoDadosHistoricoGeracaoIntermediario RetornoDadosHistoricoGeracaoIntermediario { get; set; }
        public RetornoDadosHistoricoGeracaoIrrigante RetornoDadosHistoricoGeracaoIrrigante { get; set; }
        public RetornoDadosHistoricoGeracaoKwhNormal RetornoDadosHistoricoGeracaoKwhNormal { get; set; }
    }

    /// <summary>
    /// Generation against credit of one channel in one month; Saldo is the balance of the latest
    /// row, taken at DataHoraSaldo.
    /// </summary>
    public class RetornoDadosHistoricoGeracaoConsumo
    {
        public DateTime AnoMes { get; set; }
        public DateTime DataHoraSaldo { get; set; }
        public int Saldo { get; set; }
        public int KwhGerado { get; set; }
        public int kwhCreditado { get; set; }
    }

    public class RetornoDadosHistoricoGeracaoConsumoPonta : List<RetornoDadosHistoricoGeracaoConsumo>
    {
    }

    public class RetornoDadosHistoricoGeracaoConsumoForaPonta : List<RetornoDadosHistoricoGeracaoConsumo>
    {
    }

    public class RetornoDadosHistoricoGeracaoConsumoIntermediario : List<RetornoDadosHistoricoGeracaoConsumo>
    {
    }

    public class RetornoDadosHistoricoGeracaoConsumoIrrigante : List<RetornoDadosHistoricoGeracaoConsumo>
    {
    }

    public class RetornoDadosHistoricoGeracaoConsumoKwhNormal : List<RetornoDadosHistoricoGeracaoConsumo>
    {
    }

    /// <summary>
    /// The same per-channel layout as RetornoDadosHistoricoGeracaoCanais, for the rows of
    /// generation against credit.
    /// </summary>
    public class RetornoDadosHistoricoGeracaoConsumoCanais
    {
        public RetornoDadosHistoricoGeracaoConsumoPonta RetornoDadosHistoricoGeracaoConsumoPonta { get; set; }
        public RetornoDadosHistoricoGeracaoConsumoForaPonta RetornoDadosHistoricoGeracaoConsumoForaPonta { get; set; }
        public RetornoDadosHistoricoGeracaoConsumoIntermediario RetornoDadosHistoricoGeracaoConsumoIntermediario { get; set; }
        public RetornoDadosHistoricoGeracaoConsumoIrrigante RetornoDadosHistoricoGeracaoConsumoIrrigante { get; set; }
        public RetornoDadosHistoricoGeracaoConsumoKwhNormal RetornoDadosHistoricoGeracaoConsumoKwhNormal { get; set; }
    }
}
