/*
 * Data shapes for a unit's bills and what is shown about them: document print requests and their
 * PDF link, consumption history and its summary, a bill's detail, bill lists and years, and bills
 * other than the energy bill. A bill's detail comes in two forms. DadosDetalheFatura holds the
 * header and every reading column flat, as stored. RetDadosDetalheFatura repeats the header fields
 * under the same names but moves the readings into one object per tariff kind, so each group is a
 * reference that can stay null when it does not apply. The types hold data only, with no logic.
 */
using System;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// Request for a printable document of a unit; the reply shape is RetEmissaoDocumentosDTO,
    /// which carries the PDF's link.
    /// </summary>
    public class EmissaoDocumentosDTO
    {
        /// <summary>
        /// Document type, used as the path of the print service's link.
        /// </summary>
        public string Tipo { get; set; }
        public long CodigoUc { get; set; }
        public int Id { get; set; }
    }

    public class RetEmissaoDocumentosDTO
    {
        public string LinkPdf { get; set; }
    }

    /// <summary>
    /// Asks whether a unit's discharge declaration may be printed for a year; it carries the same
    /// two keys as DeclaracaoQuitacaoDebitos.
    /// </summary>
    public class ValidaImpressaoDeclaracaoQuitacaoDebitosDTO
    {
        public long CodigoUc { get; set; }
        public int Ano { get; set; }
    }

    /// <summary>
    /// One billed month of a unit's consumption history.
    /// </summary>
    public class DadosConsumoHistorico
    {
        public long CodigoUc { get; set; }
        /// <summary>
        /// The month is an int key here, while the two billing months below are DateTime; a
        /// DateTime left unset reads as DateTime.MinValue.
        /// </summary>
        public int AnoMes { get; set; }
        public DateTime MesFaturamentoInicial { get; set; }
        public DateTime MesFaturamentoFinal { get; set; }
        public decimal Consumo { get; set; }
        public decimal MediaMensal { get; set; }
        /// <summary>
        /// ValorFatura is a double, while the amounts in RetDadosInfoConsumoHistorico are decimal.
        /// Moving it into ValorMaiorConsumo or ValorMenorConsumo takes an explicit conversion,
        /// which throws OverflowException for NaN, infinity or values beyond decimal's range.
        /// </summary>
        public double ValorFatura { get; set; }
    }

    /// <summary>
    /// Summary of a consumption history between two billing months. MenorConsumo and MaiorConsumo
    /// pair with their month in MesMenorConsumo and MesMaiorConsumo and with their bill amount in
    /// ValorMenorConsumo and ValorMaiorConsumo.
    /// </summary>
    public class RetDadosInfoConsumoHistorico
    {
        public DateTime MesFaturamentoInicial { get; set; }
        public DateTime MesFaturamentoFinal { get; set; }
        public decimal MediaMensal { get; set; }
        public decimal MediaDiaria { get; set; }
        public decimal MenorConsumo { get; set; }
        /// <summary>
        /// The month is an int, like DadosConsumoHistorico.AnoMes, and not a DateTime.
        /// </summary>
        public int MesMenorConsumo { get; set; }
        public decimal MaiorConsumo { get; set; }
        public int MesMaiorConsumo { get; set; }
        public decimal ValorMaiorConsumo { get; set; }
        public decimal ValorMenorConsumo { get; set; }
    }

    /// <summary>
    /// Header and every reading of one bill, as stored; the service picks the readings that apply.
    /// </summary>
    public class DadosDetalheFatura
    {
        /// <summary>
        /// The bill code.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// The header fields from here to DiasConsumo have the same names and types in
        /// RetDadosDetalheFatura, so they copy across one to one.
        /// </summary>
        public DateTime DataApresentacao { get; set; }
        public string Grupo { get; set; }
        public int Modalidade { get; set; }
        public int EnergiaIrrigacao { get; set; }
        public string LeituraSazonal { get; set; }
        public DateTime DataProximaLeitura { get; set; }
        public DateTime DataLeituraAnterior { get; set; }
        public DateTime DataLeitura { get; set; }
        public string MicroGeracao { get; set; }
        public decimal ConsumoFaturado { get; set; }
        public decimal ConsumoDiario { get; set; }
        public decimal ConstanteKwh { get; set; }
        public int DiasConsumo { get; set; }
        /// <summary>
        /// The reading columns from here on fall into the groups of RetDadosDetalheFatura by name.
        /// Convencional goes to LeiturasConsumoBtConvencional, and the NaPonta, Intermediario and
        /// ForaPonta readings with the ConsumoBranca totals go to LeiturasConsumoBtBranca. The At
        /// columns with demand, Ufer, Dmcr and Tusdg go to the AT groups, Irrigante goes to
        /// LeiturasConsumoIrrigante, and the Gd and Injetado columns go to LeiturasInjecao.
        /// </summary>
        public decimal LeituraAnteriorConvencional { get; set; }
        public decimal LeituraAtualConvencional { get; set; }
        public decimal ConsumoConvencional { get; set; }
        public decimal LeituraAnteriorNaPonta { get; set; }
        public decimal LeituraAnteriorIntermediario { get; set; }
        public decimal LeituraAnteriorForaPonta { get; set; }
        public decimal LeituraAtualNaPonta { get; set; }
        public decimal LeituraAtualIntermediario { get; set; }
        public decimal LeituraAtualForaPonta { get; set; }
        public decimal ConsumoBrancaNp { get; set; }
        public decimal ConsumoBrancaIntermediario { get; set; }
        public decimal ConsumoBrancaForaPonta { get; set; }
        public decimal LeituraAnteriorAtNaPonta { get; set; }
        public decimal LeituraAnteriorAtForaPonta { get; set; }
        public decimal LeituraAtualAtNaPonta { get; set; }
        public decimal LeituraAtualAtForaPonta { get; set; }
        public decimal ConsumoAtNaPonta { get; set; }
        public decimal ConsumoAtForaPonta { get; set; }
        /// <summary>
        /// DemandaMaxima belongs only to the green AT group, and DemandaNaPonta and
        /// DemandaForaPonta only to the blue one; the other AT columns appear in both groups.
        /// </summary>
        public decimal DemandaMaxima { get; set; }
        public decimal DemandaNaPonta { get; set; }
        public decimal DemandaForaPonta { get; set; }
        public decimal UferNaPonta { get; set; }
        public decimal UferForaPonta { get; set; }
        public decimal DmcrMaxima { get; set; }
        public decimal TusdgGMaxima { get; set; }
        public decimal LeituraAnteriorIrrigante { get; set; }
        public decimal LeituraAtualIrrigante { get; set; }
        public decimal ConsumoIrrigante { get; set; }
        public decimal LeituraAnteriorGdNp { get; set; }
        public decimal LeituraAnteriorGdFp { get; set; }
        public decimal LeituraAnteriorGdIntermediario { get; set; }
        public decimal LeituraAnteriorGdIrrigante { get; set; }
        public decimal LeituraAtualGdNp { get; set; }
        public decimal LeituraAtualGdFp { get; set; }
        public decimal LeituraAtualGdIntermediario { get; set; }
        public decimal LeituraAtualGdIrrigante { get; set; }
        public decimal InjetadoNaPonta { get; set; }
        public decimal InjetadoForaPonta { get; set; }
        public decimal InjetadoIntermediario { get; set; }
        public decimal InjetadoIrrigante { get; set; }
    }

    /// <summary>
    /// Response form of a bill's detail. Each of the six reading groups is a reference that stays
    /// null unless it is assigned.
    /// </summary>
    public class RetDadosDetalheFatura
    {
        public DateTime DataApresentacao { get; set; }
        public string Grupo { get; set; }
        public int Modalidade { get; set; }
        public int EnergiaIrrigacao { get; set; }
        public string LeituraSazonal { get; set; }
        public DateTime DataProximaLeitura { get; set; }
        public DateTime DataLeituraAnterior { get; set; }
        public DateTime DataLeitura { get; set; }
        public string MicroGeracao { get; set; }
        public decimal ConsumoFaturado { get; set; }
        public decimal ConsumoDiario { get; set; }
        public decimal ConstanteKwh { get; set; }
        public int DiasConsumo { get; set; }
        public LeiturasConsumoBtConvencional LeiturasConsumoBtConvencional { get; set; }
        public LeiturasConsumoBtBranca LeiturasConsumoBtBranca { get; set; }
        public LeiturasConsumoIrrigante LeiturasConsumoIrrigante { get; set; }
        public LeiturasInjecao LeiturasInjecao { get; set; }
        public LeiturasConsumoAtVerde LeiturasConsumoAtVerde { get; set; }
        public LeiturasConsumoAtAzul LeiturasConsumoAtAzul { get; set; }
    }

    public class LeiturasConsumoBtConvencional
    {
        public decimal LeituraAnteriorConvencional { get; set; }
        public decimal LeituraAtualConvencional { get; set; }
        public decimal ConsumoConvencional { get; set; }
    }

    public class LeiturasConsumoBtBranca
    {
        public decimal LeituraAnteriorNaPonta { get; set; }
        public decimal LeituraAnteriorIntermediario { get; set; }
        public decimal LeituraAnteriorForaPonta { get; set; }
        public decimal LeituraAtualNaPonta { get; set; }
        public decimal LeituraAtualIntermediario { get; set; }
        public decimal LeituraAtualForaPonta { get; set; }
        public decimal ConsumoBrancaNp { get; set; }
        public decimal ConsumoBrancaIntermediario { get; set; }
        public decimal ConsumoBrancaForaPonta { get; set; }
    }

    public class LeiturasConsumoIrrigante
    {
        public decimal LeituraAnteriorIrrigante { get; set; }
        public decimal LeituraAtualIrrigante { get; set; }
        public decimal ConsumoIrrigante { get; set; }
    }

    public class LeiturasConsumoAtVerde
    {
        public decimal LeituraAnteriorAtNaPonta { get; set; }
        public decimal LeituraAnteriorAtForaPonta { get; set; }
        public decimal LeituraAtualAtNaPonta { get; set; }
        public decimal LeituraAtualAtForaPonta { get; set; }
        public decimal ConsumoAtNaPonta { get; set; }
        public decimal ConsumoAtForaPonta { get; set; }
        public decimal DemandaMaxima { get; set; }
        public decimal UferNaPonta { get; set; }
        public decimal UferForaPonta { get; set; }
        public decimal DmcrMaxima { get; set; }
        public decimal TusdgGMaxima { get; set; }
    }

    /// <summary>
    /// Differs from LeiturasConsumoAtVerde only in holding demand by post, in DemandaNaPonta and
    /// DemandaForaPonta, in place of a single DemandaMaxima.
    /// </summary>
    public class LeiturasConsumoAtAzul
    {
        public decimal LeituraAnteriorAtNaPonta { get; set; }
        public decimal LeituraAnteriorAtForaPonta { get; set; }
        public decimal LeituraAtualAtNaPonta { get; set; }
        public decimal LeituraAtualAtForaPonta { get; set; }
        public decimal ConsumoAtNaPonta { get; set; }
        public decimal ConsumoAtForaPonta { get; set; }
        public decimal DemandaNaPonta { get; set; }
        public decimal DemandaForaPonta { get; set; }
        public decimal UferNaPonta { get; set; }
        public decimal UferForaPonta { get; set; }
        public decimal DmcrMaxima { get; set; }
        public decimal TusdgGMaxima { get; set; }
    }

    /// <summary>
    /// Injection readings for every post (conventional, irrigation, peak, off-peak and
    /// intermediate): the previous and current GD readings and the injected amount of each post sit
    /// side by side.
    /// </summary>
    public class LeiturasInjecao
    {
        public decimal LeituraAnteriorGdConvencional { get; set; }
        public decimal LeituraAtualGdConvencional { get; set; }
        public decimal InjetadoConvencional { get; set; }
        public decimal LeituraAnteriorGdIrrigante { get; set; }
        public decimal LeituraAtualGdIrrigante { get; set; }
        public decimal InjetadoIrrigante { get; set; }
        public decimal LeituraAnteriorGdNp { get; set; }
        public decimal LeituraAnteriorGdFp { get; set; }
        public decimal LeituraAnteriorGdIntermediario { get; set; }
        public decimal LeituraAtualGdNp { get; set; }
        public decimal LeituraAtualGdFp { get; set; }
        public decimal LeituraAtualGdIntermediario { get; set; }
        public decimal InjetadoNaPonta { get; set; }
        public decimal InjetadoForaPonta { get; set; }
        public decimal InjetadoIntermediario { get; set; }
    }

    /// <summary>
    /// A bill of a unit, keyed by its sequence code: the energy bill of a month or, when Outra, another bill
    /// (services, installments).
    /// </summary>
    public class FaturaUc
    {
        public int Id { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoConsumidor { get; set; }
        public int AnoMes { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorImposto { get; set; }
        public DateTime DataVencimento { get; set; }
        /// <summary>
        /// Null while the bill is open.
        /// </summary>
        public DateTime? DataPagamento { get; set; }
        /// <summary>
        /// A second copy of this bill may not be issued.
        /// </summary>
        public bool Restricao2Via { get; set; }
        public bool Outra { get; set; }
    }

    /// <summary>
    /// Unlike FaturaUc, DataPagamento is not nullable here, so an unset payment date reads as
    /// DateTime.MinValue rather than null.
    /// </summary>
    public class UltimaFaturaPagaUc
    {
        public int CodigoFatura { get; set; }
        public int AnoMes { get; set; }
        public decimal Valor { get; set; }
        public DateTime DataPagamento { get; set; }
    }

    /// <summary>
    /// One row of a unit's bills listed for a chosen year.
    /// </summary>
    public class DadosRecuperarFaturasPorAnoDTO
    {
        public int CodigoFatura { get; set; }
        public int AnoMes { get; set; }
        public decimal Valor { get; set; }
        public DateTime DataVencimento { get; set; }
    }

    /// <summary>
    /// Single-field row type for a list of years; AnoComImposto below has the same shape.
    /// </summary>
    public class AnoComFatura
    {
        public int Ano { get; set; }
    }

    public class AnoComImposto
    {
        public int Ano { get; set; }
    }

    /// <summary>
    /// A unit of the consumer with a notice for open bills.
    /// </summary>
    public class AvisoFaturaAberta
    {
        public long CodigoUc { get; set; }
    }

    /// <summary>
    /// Carries a bill's typeable line as text; HistoricoOutrasFaturasDTO has a field of the same
    /// name.
    /// </summary>
    public class CodigoDeBarrasDTO
    {
        public string LinhaDigitavel { get; set; }
    }

    /// <summary>
    /// A bill other than the energy bill (services, installments), found by its sequence code.
    /// </summary>
    public class HistoricoOutrasFaturasDTO
    {
        public int CodigoSequencial { get; set; }
        public long CodigoUc { get; set; }
        public decimal Valor { get; set; }
        public DateTime DataVencimento { get; set; }
        /// <summary>
        /// The fiscal number is held both as an int and as text in NumeroFiscalStr. These are
        /// separate fields, and nothing here keeps them in step.
        /// </summary>
        public int NumeroFiscal { get; set; }
        public string NumeroFiscalStr { get; set; }
        public string LinhaDigitavel { get; set; }
    }
}
