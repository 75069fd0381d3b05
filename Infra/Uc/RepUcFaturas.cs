/*
 * Reads a unit's bills, scheduled outages and notice preferences, and builds a bill's payment
 * line. Energy-bill queries go through FaturasDeEnergia, which drops bills flagged Outra;
 * RecuperarOutraFatura reads only those. Reads are untracked or projected; only SalvarAvUc changes
 * tracked data, leaving the save to the caller.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Infra
{
    public partial class RepUc
    {
        /// <summary>
        /// The utility's code in the collection network (FEBRABAN), positions 16-19 of the bar code.
        /// </summary>
        private const string CodigoEmpresaArrecadacao = "0001";

        /// <summary>
        /// Null when no detail row has that code.
        /// </summary>
        public DadosDetalheFatura RecuperarDetalhesFatura(int codigoFatura)
        {
            return Contexto.Set<DadosDetalheFatura>().AsNoTracking().FirstOrDefault(x => x.Id == codigoFatura);
        }

        /// <summary>
        /// The outages of the unit that have not ended yet, materialised: the service edits the rows it enumerates.
        /// </summary>
        public IQueryable<DadosDesligamentosProgramadosDTO> RecuperarDesligamentosProgramados(RecuperarDesligamentosProgramadosDTO dto)
        {
            var agora = DateTime.Now;
            // Deferred and embedded as a subquery below, so the codes are never loaded on their
            // own.
            var codigos = Contexto.Set<DesligamentoProgramadoUc>().Where(x => x.CodigoUc == dto.CodigoUc).Select(x => x.CodigoDesligamento);
            // DataHoraFim on or after now keeps outages in progress as well as future ones. ToList
            // runs the query and AsQueryable wraps the list, so the caller's further LINQ runs in
            // memory; being untracked, edits to these rows are not seen by the context.
            return Contexto.Set<DadosDesligamentosProgramadosDTO>().AsNoTracking()
                .Where(x => codigos.Contains(x.Id) && x.DataHoraFim >= agora)
                .OrderBy(x => x.DataHoraInicio)
                .ToList().AsQueryable();
        }

        /// <summary>
        /// The first settings row; without one, notices are not sent by maneuver.
        /// </summary>
        public ParamEnvioDesligamento VerificaEnvioDesligamentoPorManobra()
        {
            // Never null: with no row, a new ParamEnvioDesligamento with default values is
            // returned.
            return Contexto.Set<ParamEnvioDesligamento>().AsNoTracking().OrderBy(x => x.Id).FirstOrDefault() ?? new ParamEnvioDesligamento();
        }

        public IQueryable<DadosDesligamentosProgramadosDTO> RecuperarManobrasDesligamentoProgramado(List<int> listaCodigoDesligamento)
        {
            // Id carries the outage code, so an outage with several maneuvers gives several
            // entries with the same Id.
            return Contexto.Set<ManobraDesligamento>()
                .Where(x => listaCodigoDesligamento.Contains(x.CodigoDesligamento))
                .OrderBy(x => x.DataHoraInicio)
                .Select(x => new DadosDesligamentosProgramadosDTO { Id = x.CodigoDesligamento, DataHoraInicio = x.DataHoraInicio, DataHoraFim = x.DataHoraFim })
                .ToList().AsQueryable();
        }

        public List<DadosDesligamentosProgramadosDTO> RecuperarDesligamentosProgramadosPorEndereco(DesligamentosProgramadosPorEnderecoDTO dto)
        {
            if (dto == null || string.IsNullOrWhiteSpace(dto.Endereco))
                throw new Exception("Informe o endereço do desligamento programado.");

            var agora = DateTime.Now;
            // Term and column are both lowered, so the match is a case-insensitive substring:
            // "centro" finds an Endereco containing "Centro".
            var termo = dto.Endereco.Trim().ToLower();
            return Contexto.Set<DadosDesligamentosProgramadosDTO>().AsNoTracking()
                .Where(x => x.DataHoraFim >= agora && x.Endereco.ToLower().Contains(termo))
                .OrderBy(x => x.DataHoraInicio)
                .ToList();
        }

        public List<AvUcDTO> RecuperarAvUc(List<long> listaCodigoUc)
        {
            return Contexto.Set<AvUcDTO>().AsNoTracking().Where(x => listaCodigoUc.Contains(x.CodigoUc)).OrderBy(x => x.CodigoUc).ToList();
        }

        /// <summary>
        /// Inserts or updates the unit's preferences; the service saves.
        /// </summary>
        public AvUcDTO SalvarAvUc(AvUcDTO dto)
        {
            if (dto == null || !Contexto.Set<Uc>().Any(x => x.Id == dto.CodigoUc))
                throw new Exception("Unidade consumidora não encontrada.");

            var preferencias = Contexto.Set<AvUcDTO>().Find(dto.CodigoUc);
            if (preferencias == null)
            {
                // The caller's own object becomes tracked and is returned as the stored instance.
                Contexto.Set<AvUcDTO>().Add(dto);
                return dto;
            }
            // Only FaturaEmail and Email are copied onto an existing row.
            preferencias.FaturaEmail = dto.FaturaEmail;
            preferencias.Email = dto.Email;
            return preferencias;
        }

        public UltimaFaturaPagaUc RecuperarUltimaFaturaPagaUc(long codigoUc, int codigoConsumidor)
        {
            // Latest DataPagamento first, ties going to the later AnoMes; null when no paid energy
            // bill exists.
            return FaturasDeEnergia(codigoUc).Where(x => x.CodigoConsumidor == codigoConsumidor && x.DataPagamento != null)
                .OrderByDescending(x => x.DataPagamento).ThenByDescending(x => x.AnoMes)
                .Select(x => new UltimaFaturaPagaUc { CodigoFatura = x.Id, AnoMes = x.AnoMes, Valor = x.Valor, DataPagamento = x.DataPagamento.Value })
                .FirstOrDefault();
        }

        /// <summary>
        /// The energy bills of the unit and consumer in that year of reference, or in every year when it is null.
        /// </summary>
        public List<DadosRecuperarFaturasPorAnoDTO> RecuperarFaturasPorAno(long codigoUc, int codigoConsumidor, int? ano)
        {
            var faturas = FaturasDeEnergia(codigoUc).Where(x => x.CodigoConsumidor == codigoConsumidor);
            // AnoMes in yyyyMM form divided by 100 leaves the year, so only that year's months
            // remain.
            if (ano != null)
                faturas = faturas.Where(x => x.AnoMes / 100 == ano.Value);

            return faturas.OrderByDescending(x => x.AnoMes)
                .Select(x => new DadosRecuperarFaturasPorAnoDTO { CodigoFatura = x.Id, AnoMes = x.AnoMes, Valor = x.Valor, DataVencimento = x.DataVencimento })
                .ToList();
        }

        /// <summary>
        /// Payment line (48 digits) of a collection bar code: product 8, segment 3 (energy), value identifier 6
        /// (value in cents, modulo 10), general check digit, value, company code, then the due date (yyyyMMdd)
        /// and the sequence code; each of the four blocks of 11 digits is followed by its modulo-10 digit.
        /// </summary>
        public CodigoDeBarrasDTO GerarCodigoDeBarra(int codigoSequencial)
        {
            var fatura = Contexto.Set<FaturaUc>().AsNoTracking().FirstOrDefault(x => x.Id == codigoSequencial);
            if (fatura == null)
                throw new Exception("Fatura " + codigoSequencial + " não encontrada.");

            // Rounded half away from zero: a Valor of 123.455 becomes 12346 cents.
            var centavos = (long)decimal.Round(fatura.Valor * 100, 0, MidpointRounding.AwayFromZero);
            // More than eleven digits would widen the D11 field and shift every later position, so
            // larger values and negatives are rejected.
            if (centavos < 0 || centavos > 99999999999)
                throw new Exception("Valor da fatura " + codigoSequencial + " fora do limite do código de barras.");

            // 3 + 11 + 4 + 8 + 17 = 43 digits before the general check digit.
            var semDigito = "836" + centavos.ToString("D11", CultureInfo.InvariantCulture) + CodigoEmpresaArrecadacao
                + fatura.DataVencimento.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + codigoSequencial.ToString("D17", CultureInfo.InvariantCulture);
            // The general digit is computed over those 43 digits and inserted after the first
            // three, giving 44.
            var codigo = semDigito.Substring(0, 3) + Modulo10(semDigito) + semDigito.Substring(3);

            // Four blocks of 11, each followed by its own Modulo10 digit, make the 48 characters.
            var linha = string.Concat(Enumerable.Range(0, 4).Select(i => codigo.Substring(i * 11, 11) + Modulo10(codigo.Substring(i * 11, 11))));
            return new CodigoDeBarrasDTO { LinhaDigitavel = linha };
        }

        public HistoricoOutrasFaturasDTO RecuperarOutraFatura(int codigoSequencial)
        {
            // Only bills flagged Outra; a missing code or an energy bill throws.
            var fatura = Contexto.Set<FaturaUc>().Where(x => x.Id == codigoSequencial && x.Outra)
                .Select(x => new HistoricoOutrasFaturasDTO { CodigoSequencial = x.Id, CodigoUc = x.CodigoUc, Valor = x.Valor, DataVencimento = x.DataVencimento })
                .FirstOrDefault();
            if (fatura == null)
                throw new Exception("Fatura " + codigoSequencial + " não encontrada.");
            return fatura;
        }

        /// <summary>
        /// True unless the bill is the unit's and consumer's and carries no restriction.
        /// </summary>
        public bool VerificarRestricao2ViaFatura(long codigoUc, int codigoConsumidor, int codigoFatura)
        {
            // A missing bill, or one of another unit or consumer, also gives true.
            return !Contexto.Set<FaturaUc>().Any(x => x.Id == codigoFatura && x.CodigoUc == codigoUc && x.CodigoConsumidor == codigoConsumidor && !x.Restricao2Via);
        }

        /// <summary>
        /// The units of the list where the consumer has an unpaid bill.
        /// </summary>
        public List<AvisoFaturaAberta> BuscaAvisosComFaturasAbertas(int codigoConsumidor, List<long> listaCodigoUc)
        {
            // Distinct codes are sorted in the database, then wrapped in memory; an empty list
            // gives no notices.
            return Contexto.Set<FaturaUc>()
                .Where(x => x.CodigoConsumidor == codigoConsumidor && listaCodigoUc.Contains(x.CodigoUc) && x.DataPagamento == null)
                .Select(x => x.CodigoUc).Distinct().OrderBy(x => x).ToList()
                .Select(x => new AvisoFaturaAberta { CodigoUc = x }).ToList();
        }

        public List<AnoComFatura> RecuperarAnosComFatura(long codigoUc)
        {
            return FaturasDeEnergia(codigoUc).Select(x => x.AnoMes / 100).Distinct().OrderByDescending(x => x).ToList()
                .Select(x => new AnoComFatura { Ano = x }).ToList();
        }

        public List<AnoComImposto> RecuperarAnosComImposto(long codigoUc)
        {
            // Only bills with ValorImposto above zero count; years appear once each, newest first.
            return FaturasDeEnergia(codigoUc).Where(x => x.ValorImposto > 0).Select(x => x.AnoMes / 100).Distinct().OrderByDescending(x => x).ToList()
                .Select(x => new AnoComImposto { Ano = x }).ToList();
        }

        private IQueryable<FaturaUc> FaturasDeEnergia(long codigoUc)
        {
            return Contexto.Set<FaturaUc>().AsNoTracking().Where(x => x.CodigoUc == codigoUc && !x.Outra);
        }

        private static int Modulo10(string numero)
        {
            // Weights alternate 2, 1, 2 from the rightmost digit and a product above 9 loses 9 (14
            // counts as 5). For "12": 2×2=4, 1×1=1, sum 5, digit (10−5)%10 = 5; a sum ending in 0
            // gives 0.
            int soma = 0, peso = 2;
            for (int i = numero.Length - 1; i >= 0; i--)
            {
                int produto = (numero[i] - '0') * peso;
                soma += produto > 9 ? produto - 9 : produto;
                peso = peso == 2 ? 1 : 2;
            }
            return (10 - soma % 10) % 10;
        }
    }
}
