/*
 * Application service that turns micro-generation repository rows into balance summaries and
 * history views for a consumer unit. BuscaDadosSaldoGd calls BuscaDadosSaldoCompetencia for the
 * per-month balances and totals them by Canal. BuscaDadosSaldoGdVinculadas fills a balance block
 * on each link item it is given. BuscaDadosHistoricoGeracao sorts history rows into per-Canal
 * collections through MontaDadosHistoricoGeracao. BuscaDadosHistoricoGeracaoConsumo builds a
 * twelve-month grid per Canal and folds rows into it with MontaDadosHistoricoGeracaoConsumo. Every
 * query goes through the one repository instance that the constructor also hands to the base
 * class.
 */
using Dominio.Infra;
using Dominio.ModuloGeral;
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.ModuloGeral
{
    public class AplicUcMicrogeracao : AplicListaBase<UcMicrogeracao, IRepUcMicrogeracao, Dominio.Usuarios.View.UcMicrogeracaoView>, IAplicUcMicrogeracao
    {
        /// <summary>
        /// Holds the same repository instance passed to the base constructor, typed as
        /// IRepUcMicrogeracao, which exposes the balance and history queries used by every method
        /// below.
        /// </summary>
        private readonly IRepUcMicrogeracao _repUcMicrogeracao;

        public AplicUcMicrogeracao(IUnitOfWork unitOfWork, IRepUcMicrogeracao repUcMicrogeracao) : base(unitOfWork, repUcMicrogeracao)
        {
            _repUcMicrogeracao = repUcMicrogeracao;
        }

        public RetornoDadosSaldoGd BuscaDadosSaldoGd(long codigoUc, string ucVinculada)
        {
            var dadosSaldoGd = _repUcMicrogeracao.BuscaDadosSaldoGd(codigoUc, ucVinculada);
            var retorno = new RetornoDadosSaldoGd();
            retorno.ValorProximoSaldoVencer = 0;
            // These two defaults are never overwritten in this method, so callers always get zero
            // and the year-1900 sentinel date here; the same sentinel stands for "no date"
            // elsewhere in this class.
            retorno.ProximoSaldoVencer = new DateTime(1900, 1, 1);

            // The monthly list is loaded before the null check, so it is returned even when the
            // repository finds no summary row; in that case the four totals and SaldoVencer are
            // left unset.
            retorno.DadosSaldoCompetencia = this.BuscaDadosSaldoCompetencia(codigoUc);
            if(dadosSaldoGd != null)
            {
                // A LINQ Sum over nullable values skips nulls and returns 0 for an empty or
                // all-null sequence, so the Any check is what yields null instead. For example,
                // months with SaldoNp 10, null and 5 give 15; months that are all null, or no
                // months at all, give null. The next three lines follow the same rule for their
                // own columns.
                retorno.SaldoNp = retorno.DadosSaldoCompetencia.Where(p => p.SaldoNp != null).Any() ? retorno.DadosSaldoCompetencia.Select(x => x.SaldoNp).Sum() : null;
                retorno.SaldoFp = retorno.DadosSaldoCompetencia.Where(p => p.SaldoFp != null).Any() ? retorno.DadosSaldoCompetencia.Select(x => x.SaldoFp).Sum() : null;
                retorno.SaldoInt = retorno.DadosSaldoCompetencia.Where(p => p.SaldoInt != null).Any() ? retorno.DadosSaldoCompetencia.Select(x => x.SaldoInt).Sum() : null;
                retorno.SaldoIrrig = retorno.DadosSaldoCompetencia.Where(p => p.SaldoIrrig != null).Any() ? retorno.DadosSaldoCompetencia.Select(x => x.SaldoIrrig).Sum() : null;
                // The amount due to expire comes from the summary row, not from the monthly list.
                retorno.SaldoVencer = dadosSaldoGd.SaldoExpirarMes;
            }
            return retorno;
        }

        /// <summary>
        /// Produces one DadosSaldoCompetencia per repository row, in the order the repository
        /// returns them, and makes no further calls; an empty result gives an empty list.
        /// </summary>
        public List<DadosSaldoCompetencia> BuscaDadosSaldoCompetencia(long codigoUc)
        {
            var dadosSaldoGdVencimento = _repUcMicrogeracao.BuscaDadosSaldoGdVencimento(codigoUc);

            var listaRetorno = new List<DadosSaldoCompetencia>();
            foreach(var item in dadosSaldoGdVencimento)
            {
                // SaldoNp merges two repository columns. For example, SaldoKwhNp 30 plus SaldoKwh
                // 20 gives SaldoNp 50. BuscaDadosSaldoGdVinculadas applies the same merge, so the
                // two balance views stay consistent.
                var saldoGdVencimento = new DadosSaldoCompetencia()
                {
                    AnoMes = item.AnoMes,
                    VencimentoSaldo = item.VencimentoSaldo,
                    SaldoNp = item.SaldoKwhNp + item.SaldoKwh,
                    SaldoFp = item.SaldoKwhFp,
                    SaldoInt = item.SaldoKwhInt,
                    SaldoIrrig = item.SaldoKwhIrrig
                }; 
                listaRetorno.Add(saldoGdVencimento);
            }
            return listaRetorno;
        }

        /// <summary>
        /// The items passed in are changed in place, and the returned list holds those same
        /// references. Iterating a ToList copy leaves the input list itself unchanged in size and
        /// order. The method makes one lookup per item before the date check.
        /// </summary>
        public List<UcMicrogeracaoVinc> BuscaDadosSaldoGdVinculadas(List<UcMicrogeracaoVinc> dto)
        {
            var iRetorno = new List<UcMicrogeracaoVinc>();
            foreach (var item in dto.ToList())
            {
                var ucColetiva = _repUcMicrogeracao.BuscaDadosSaldoGdVinculada(item.CodigoUcVinc, item.CodigoUcExterna);
                // These are the five earliest months with a balance, one per column. Min picks the
                // overall earliest. For example, if only MenorMesKwh falls before 2050 and it is
                // the earliest, the result is that month.
                var proxVencimento = new List<DateTime>
                    {
                        ucColetiva.MenorMesInt,
                        ucColetiva.MenorMesIrrig,
                        ucColetiva.MenorMesKwh,
                        ucColetiva.MenorMesKwhFp,
                        ucColetiva.MenorMesKwhNp
                    };
                var minimoMesCompetencia = proxVencimento.Min();
                item.DadosSaldoGdVinculada = new RetornoDadosSaldoGd();

                // Only a minimum earlier than 2050-01-01 is treated as a real month; otherwise
                // AnoMes and ProximoSaldoVencer keep whatever RetornoDadosSaldoGd starts with.
                if (minimoMesCompetencia < new DateTime(2050, 1, 1))
                {
                    _repUcMicrogeracao.BuscaDadosSaldoGdVincPorCompetencia(item.CodigoUcVinc, minimoMesCompetencia);

                    // The month is recorded only when at least one balance column is positive. A
                    // unit whose columns are all zero or negative gets its totals but no
                    // next-expiry month.
                    if (ucColetiva.SaldoKwh > 0 || ucColetiva.SaldoKwhNp > 0 || ucColetiva.SaldoKwhFp > 0 ||
                        ucColetiva.SaldoKwhInt > 0 || ucColetiva.SaldoKwhIrrig > 0)
                    {
                        item.DadosSaldoGdVinculada.AnoMes = minimoMesCompetencia;
                        item.DadosSaldoGdVinculada.ProximoSaldoVencer = minimoMesCompetencia;
                    }
                }

                // The totals are set for every item, whether or not the date checks above passed.
                // SaldoNp combines SaldoKwh and SaldoKwhNp, as BuscaDadosSaldoCompetencia does.
                item.DadosSaldoGdVinculada.SaldoNp = ucColetiva.SaldoKwh + ucColetiva.SaldoKwhNp;
                item.DadosSaldoGdVinculada.SaldoFp = ucColetiva.SaldoKwhFp;
                item.DadosSaldoGdVinculada.SaldoInt = ucColetiva.SaldoKwhInt;
                item.DadosSaldoGdVinculada.SaldoIrrig = ucColetiva.SaldoKwhIrrig;
                item.DadosSaldoGdVinculada.SaldoVencer = ucColetiva.SaldoExpirarMes;
                item.NomeConsumidor = ucColetiva.NomeConsumidor;
                iRetorno.Add(item);
            }
            return iRetorno;
        }

        /// <summary>
        /// All five containers are created up front, so each one is present in the result even when
        /// no row has that Canal. Rows are mapped one by one and appended in repository order.
        /// </summary>
        public RetornoDadosHistoricoGeracaoCanais BuscaDadosHistoricoGeracao(long codigoUc)
        {
            var RetornoDadosHistoricoGeracaoPonta = new RetornoDadosHistoricoGeracaoPonta();
            var RetornoDadosHistoricoGeracaoForaPonta = new RetornoDadosHistoricoGeracaoForaPonta();
            var RetornoDadosHistoricoGeracaoIrrigante = new RetornoDadosHistoricoGeracaoIrrigante();
            var RetornoDadosHistoricoGeracaoIntermediario = new RetornoDadosHistoricoGeracaoIntermediario();
            var RetornoDadosHistoricoGeracaoKwhNormal = new RetornoDadosHistoricoGeracaoKwhNormal();
            var RetornoDadosHistoricoGeracaoCanais = new RetornoDadosHistoricoGeracaoCanais
            {
                RetornoDadosHistoricoGeracaoPonta = RetornoDadosHistoricoGeracaoPonta,
                RetornoDadosHistoricoGeracaoForaPonta = RetornoDadosHistoricoGeracaoForaPonta,
                RetornoDadosHistoricoGeracaoIrrigante = RetornoDadosHistoricoGeracaoIrrigante,
                RetornoDadosHistoricoGeracaoIntermediario = RetornoDadosHistoricoGeracaoIntermediario,
                RetornoDadosHistoricoGeracaoKwhNormal = RetornoDadosHistoricoGeracaoKwhNormal
            };
            var DadosHistoricoGeracao = _repUcMicrogeracao.BuscaHistoricoGeracao(codigoUc);

            foreach (var dto in DadosHistoricoGeracao.ToList())
            {
                if(dto.Canal == EnumCanalUcMicroGeracaoHistorico.Ponta)
                {
                    var retornoDadosHistoricoGeracao = this.MontaDadosHistoricoGeracao(dto);

                    RetornoDadosHistoricoGeracaoCanais.RetornoDadosHistoricoGeracaoPonta.Add(retornoDadosHistoricoGeracao);
                }
                else if (dto.Canal == EnumCanalUcMicroGeracaoHistorico.ForaPonta)
                {
                    var retornoDadosHistoricoGeracao = this.MontaDadosHistoricoGeracao(dto);

                    RetornoDadosHistoricoGeracaoCanais.RetornoDadosHistoricoGeracaoForaPonta.Add(retornoDadosHistoricoGeracao);
                }
                else if (dto.Canal == EnumCanalUcMicroGeracaoHistorico.Intermediario)
                {
                    var retornoDadosHistoricoGeracao = this.MontaDadosHistoricoGeracao(dto);

                    RetornoDadosHistoricoGeracaoCanais.RetornoDadosHistoricoGeracaoIntermediario.Add(retornoDadosHistoricoGeracao);
                }
                else if (dto.Canal == EnumCanalUcMicroGeracaoHistorico.Irrigante)
                {
                    var retornoDadosHistoricoGeracao = this.MontaDadosHistoricoGeracao(dto);

                    RetornoDadosHistoricoGeracaoCanais.RetornoDadosHistoricoGeracaoIrrigante.Add(retornoDadosHistoricoGeracao);
                }
                else
                {
                    // Any Canal other than the four tested above, including values added to the
                    // enum later, ends up in the KwhNormal collection.
                    var retornoDadosHistoricoGeracao = this.MontaDadosHistoricoGeracao(dto);

                    RetornoDadosHistoricoGeracaoCanais.RetornoDadosHistoricoGeracaoKwhNormal.Add(retornoDadosHistoricoGeracao);
                }

            }

            return RetornoDadosHistoricoGeracaoCanais;
        }

        /// <summary>
        /// Maps a single history row. Acao equal to "S" is treated as a generation entry and fills
        /// MesGeracao and KwhGerado; any other value fills MesFaturamento and kwhCreditado. The
        /// comparison is ordinal and case-sensitive, so "s" takes the second branch.
        /// </summary>
        public RetornoDadosHistoricoGeracao MontaDadosHistoricoGeracao(DadosHistoricoGeracao dto)
        {
            var retornoDadosHistoricoGeracao = new RetornoDadosHistoricoGeracao();

            retornoDadosHistoricoGeracao.Canal = dto.Canal;
            // The int cast drops any fraction, rounding toward zero, so an Acumulado of 12.9
            // becomes 12. QtdeKwh is cast the same way below.
            retornoDadosHistoricoGeracao.Saldo = (int)dto.Acumulado;
            retornoDadosHistoricoGeracao.Operacao = dto.DescricaoHistorico;
            retornoDadosHistoricoGeracao.AnoMesEntradaOriginal = dto.AnoMesEntradaOriginal;
            retornoDadosHistoricoGeracao.GrupoTransicaoLei14300 = dto.GrupoTransicaoLei14300;

            if (dto.Acao.Equals("S"))
            {
                retornoDadosHistoricoGeracao.MesGeracao = dto.AnoMesEntrada;
                retornoDadosHistoricoGeracao.KwhGerado = (int)dto.QtdeKwh;
            }
            else
            {
                retornoDadosHistoricoGeracao.MesFaturamento = dto.AnoMesSaida;
                retornoDadosHistoricoGeracao.kwhCreditado = (int)dto.QtdeKwh;
            }


            // Each Canal reads its own credit column: Ponta reads C1, ForaPonta reads C2,
            // Intermediario reads C4 and Irrigante reads C3. Any other Canal falls back to C1.
            switch (retornoDadosHistoricoGeracao.Canal)
            {
                case EnumCanalUcMicroGeracaoHistorico.Ponta:
                    retornoDadosHistoricoGeracao.ValorCreditado = dto.ValorCreditoC1;
                    break;
                case EnumCanalUcMicroGeracaoHistorico.ForaPonta:
                    retornoDadosHistoricoGeracao.ValorCreditado = dto.ValorCreditoC2;
                    break;
                case EnumCanalUcMicroGeracaoHistorico.Intermediario:
                    retornoDadosHistoricoGeracao.ValorCreditado = dto.ValorCreditoC4;
                    break;
                case EnumCanalUcMicroGeracaoHistorico.Irrigante:
                    retornoDadosHistoricoGeracao.ValorCreditado = dto.ValorCreditoC3;
                    break;
                default:
                    retornoDadosHistoricoGeracao.ValorCreditado = dto.ValorCreditoC1;
                    break;
            }

            return retornoDadosHistoricoGeracao;
        }

        /// <summary>
        /// Returns five collections, one per Canal, each with exactly twelve entries in month
        /// order. Months without rows still appear, with only AnoMes and the sentinel DataHoraSaldo
        /// set.
        /// </summary>
        public RetornoDadosHistoricoGeracaoConsumoCanais BuscaDadosHistoricoGeracaoConsumo(long codigoUc)
        {
            var RetornoDadosHistoricoGeracaoConsumoCanais = new RetornoDadosHistoricoGeracaoConsumoCanais
            {
                RetornoDadosHistoricoGeracaoConsumoPonta = new RetornoDadosHistoricoGeracaoConsumoPonta(),
                RetornoDadosHistoricoGeracaoConsumoForaPonta = new RetornoDadosHistoricoGeracaoConsumoForaPonta(),
                RetornoDadosHistoricoGeracaoConsumoIrrigante = new RetornoDadosHistoricoGeracaoConsumoIrrigante(),
                RetornoDadosHistoricoGeracaoConsumoIntermediario = new RetornoDadosHistoricoGeracaoConsumoIntermediario(),
                RetornoDadosHistoricoGeracaoConsumoKwhNormal = new RetornoDadosHistoricoGeracaoConsumoKwhNormal()
            };
            // The window is the first day of the current month and the eleven months before it.
            // For example, any day in May gives June of the previous year through May, twelve
            // month starts in all, which the loop below walks.
            var primeiroAno = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-11);
            var ultimoAno = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            var DadosHistoricoGeracaoConsumo = _repUcMicrogeracao.BuscaHistoricoGeracaoConsumo(codigoUc, primeiroAno, ultimoAno);

            var anoMesAtivo = primeiroAno;
            for (int i = 0; i < 12; i++)
            {
                // DataHoraSaldo starts at the year-1900 sentinel, so the first row with a later
                // DataHora sets Saldo in MontaDadosHistoricoGeracaoConsumo.
                var retornoDadosHistoricoGeracaoConsumoPonta = new RetornoDadosHistoricoGeracaoConsumo
                {
                    AnoMes = anoMesAtivo,
                    DataHoraSaldo = new DateTime(1900, 1, 1)
                };

                var retornoDadosHistoricoGeracaoConsumoForaPonta = new RetornoDadosHistoricoGeracaoConsumo
                {
                    AnoMes = anoMesAtivo,
                    DataHoraSaldo = new DateTime(1900, 1, 1)
                };
                var retornoDadosHistoricoGeracaoConsumoIntermediario = new RetornoDadosHistoricoGeracaoConsumo
                {
                    AnoMes = anoMesAtivo,
                    DataHoraSaldo = new DateTime(1900, 1, 1)
                };
                var retornoDadosHistoricoGeracaoConsumoIrrigante = new RetornoDadosHistoricoGeracaoConsumo
                {
                    AnoMes = anoMesAtivo,
                    DataHoraSaldo = new DateTime(1900, 1, 1)
                };
                var retornoDadosHistoricoGeracaoConsumoKwhNormal = new RetornoDadosHistoricoGeracaoConsumo
                {
                    AnoMes = anoMesAtivo,
                    DataHoraSaldo = new DateTime(1900, 1, 1)
                };
                // The && binds tighter than the ||, so a row matches when its entry month is the
                // current month and its exit month is the sentinel, or when its exit month is the
                // current month. For example, a row entering in March with no exit counts in
                // March, while a row entering in March and exiting in May counts only in May.
                foreach (var dadosHistoricoGeracaoConsumo in DadosHistoricoGeracaoConsumo.Where(p => p.AnoMesEntrada == anoMesAtivo && p.AnoMesSaida == new DateTime(1900, 1, 1) || p.AnoMesSaida == anoMesAtivo).ToList())
                {
                    if (anoMesAtivo == dadosHistoricoGeracaoConsumo.AnoMesEntrada || anoMesAtivo == dadosHistoricoGeracaoConsumo.AnoMesSaida)
                    {
                        // Routing follows BuscaDadosHistoricoGeracao, so any unmatched Canal
                        // accumulates into the KwhNormal entry.
                        if (dadosHistoricoGeracaoConsumo.Canal == EnumCanalUcMicroGeracaoHistorico.Ponta)
                        {
                            this.MontaDadosHistoricoGeracaoConsumo(retornoDadosHistoricoGeracaoConsumoPonta, dadosHistoricoGeracaoConsumo);
                        }
                        else if (dadosHistoricoGeracaoConsumo.Canal == EnumCanalUcMicroGeracaoHistorico.ForaPonta)
                        {
                            this.MontaDadosHistoricoGeracaoConsumo(retornoDadosHistoricoGeracaoConsumoForaPonta, dadosHistoricoGeracaoConsumo);
                        }
                        else if (dadosHistoricoGeracaoConsumo.Canal == EnumCanalUcMicroGeracaoHistorico.Intermediario)
                        {
                            this.MontaDadosHistoricoGeracaoConsumo(retornoDadosHistoricoGeracaoConsumoIntermediario, dadosHistoricoGeracaoConsumo);
                        }
                        else if (dadosHistoricoGeracaoConsumo.Canal == EnumCanalUcMicroGeracaoHistorico.Irrigante)
                        {
                            this.MontaDadosHistoricoGeracaoConsumo(retornoDadosHistoricoGeracaoConsumoIrrigante, dadosHistoricoGeracaoConsumo);
                        }
                        else
                        {
                            this.MontaDadosHistoricoGeracaoConsumo(retornoDadosHistoricoGeracaoConsumoKwhNormal, dadosHistoricoGeracaoConsumo);
                        }
                    }
                }
                // Each month's five entries are appended only after all of that month's rows have
                // been folded in. This keeps the five collections index-aligned by month.
                RetornoDadosHistoricoGeracaoConsumoCanais.RetornoDadosHistoricoGeracaoConsumoPonta.Add(retornoDadosHistoricoGeracaoConsumoPonta);
                RetornoDadosHistoricoGeracaoConsumoCanais.RetornoDadosHistoricoGeracaoConsumoForaPonta.Add(retornoDadosHistoricoGeracaoConsumoForaPonta);
                RetornoDadosHistoricoGeracaoConsumoCanais.RetornoDadosHistoricoGeracaoConsumoIntermediario.Add(retornoDadosHistoricoGeracaoConsumoIntermediario);
                RetornoDadosHistoricoGeracaoConsumoCanais.RetornoDadosHistoricoGeracaoConsumoIrrigante.Add(retornoDadosHistoricoGeracaoConsumoIrrigante);
                RetornoDadosHistoricoGeracaoConsumoCanais.RetornoDadosHistoricoGeracaoConsumoKwhNormal.Add(retornoDadosHistoricoGeracaoConsumoKwhNormal);

                anoMesAtivo = anoMesAtivo.AddMonths(1);

            }

            return RetornoDadosHistoricoGeracaoConsumoCanais;
        }

        /// <summary>
        /// Accumulates one row into the given entry, changing it in place and returning the same
        /// object. Calls for the same month therefore add up across rows.
        /// </summary>
        public RetornoDadosHistoricoGeracaoConsumo MontaDadosHistoricoGeracaoConsumo(RetornoDadosHistoricoGeracaoConsumo retornoDadosHistoricoGeracaoConsumo, DadosHistoricoGeracaoConsumo dadosHistoricoGeracaoConsumo)
        {
            // The strict comparison keeps the Acumulado of the latest DataHora seen, whatever
            // order the rows arrive in, and a tie keeps the earlier-processed row. For example,
            // rows at 09:00 with Acumulado 80 and at 10:00 with Acumulado 100 give a Saldo of 100.
            if (dadosHistoricoGeracaoConsumo.DataHora > retornoDadosHistoricoGeracaoConsumo.DataHoraSaldo)
            {
                retornoDadosHistoricoGeracaoConsumo.Saldo = (int)dadosHistoricoGeracaoConsumo.Acumulado;
                retornoDadosHistoricoGeracaoConsumo.DataHoraSaldo = dadosHistoricoGeracaoConsumo.DataHora;
            }

            if (dadosHistoricoGeracaoConsumo.Acao.Equals("S"))
            {
                retornoDadosHistoricoGeracaoConsumo.KwhGerado += (int)dadosHistoricoGeracaoConsumo.QtdeKwh;
            }
            else
            {
                // Credited amounts are added as absolute values after the cast, so -40 and 25 add
                // up to 65. Generated amounts keep their sign.
                retornoDadosHistoricoGeracaoConsumo.kwhCreditado += Math.Abs((int)dadosHistoricoGeracaoConsumo.QtdeKwh);
            }
            return retornoDadosHistoricoGeracaoConsumo;
        }
    }
}
