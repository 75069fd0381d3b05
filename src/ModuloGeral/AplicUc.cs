/*
 * Application service for consumer units (Uc) that mostly passes requests to IRepUc, calling
 * PersistirTransacao after repository updates and inserts to commit them. A few methods build
 * their own results. Document emission and attachment upload both need the external agency key,
 * the API base URLs and the BANCOE2 connection string, which are read fresh on every call. The
 * consumption summary is computed from the history rows. Invoice details are sorted into reading
 * groups by tariff group, modality and season. The scheduled-outage list can be swapped for
 * grouped maneuvers. The injected repositories and configuration are the only state the methods
 * share.
 */
using System.Linq;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System;
using Dominio.ModuloGeral;
using Microsoft.Extensions.Configuration;
using Dominio.Infra;
using Aplicacao.Usuarios;
using Seldavio.E2.IntegracaoDocs.Client;
using Aplicacao.Infra;
using Seldavio.E2.IntegracaoDocs.Client.DTOs;
using Seldavio.FlexPag.Client;

namespace Aplicacao.ModuloGeral
{
    /// <summary>
    /// The constructor hands the unit of work and repUc to the generic base, which provides the
    /// PersistirTransacao used after writes below.
    /// </summary>
    public class AplicUc : AplicListaLongBase<Uc, IRepUc, UcView>, IAplicUc
    {
        #region Variáveis de instância

        /// <summary>
        /// This is the same repository the base receives, kept with its specific type so the
        /// Uc-only queries and updates can be called.
        /// </summary>
        private readonly IRepUc _repUc;
        /// <summary>
        /// This registry of systems supplies the API URL of entry 505 and is given to
        /// HelperSeldavioDocs to build the document integration client.
        /// </summary>
        private readonly IRepUseSistemas _repUseSistemas;
        /// <summary>
        /// Its first row is the external authentication key needed for PDF generation and for
        /// getting a token.
        /// </summary>
        private readonly IRepAutenticacaoExternaAgencia _repAutenticacaoExternaAgencia;
        /// <summary>
        /// Configuration supplies the UrlImpressaoDocsWeb section and the BANCOE2 connection
        /// string.
        /// </summary>
        private readonly IConfiguration _configuracao;
        private readonly IAplicUsuario _aplicUsuario;

        #endregion

        #region Construtores

        public AplicUc(IUnitOfWork unitOfWork, IRepUc repUc, IRepUseSistemas repUseSistemas, IRepAutenticacaoExternaAgencia repAutenticacaoExternaAgencia,
                        IConfiguration configuracao, IAplicUsuario aplicUsuario) : base(unitOfWork, repUc)
        {
            _repUc = repUc;
            _repUseSistemas = repUseSistemas;
            _repAutenticacaoExternaAgencia = repAutenticacaoExternaAgencia;
            _configuracao = configuracao;
            _aplicUsuario = aplicUsuario;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// All four settings are read before generation. If no authentication key is configured, an
        /// exception is thrown and GeradorPDFUtil is never called. Missing URLs reach it as empty
        /// strings, not nulls. Only the returned link is wrapped in the result DTO.
        /// </summary>
        public RetEmissaoDocumentosDTO EmissaoDocumentos(EmissaoDocumentosDTO dto)
        {
            var chaveAutenticacaoExternaAgencia = RecuperarAutenticacaoExternaAgencia();
            var urlApiImpressao = RecuperarUrlApiImpressaoDocsWeb();
            var urlApiSeldavio = RecuperarUrlApiSeldavio();
            var connectionString = RecuperarConnectionString();

            var url = GeradorPDFUtil.Gerar(chaveAutenticacaoExternaAgencia, urlApiImpressao, urlApiSeldavio, connectionString, dto.Tipo, dto.CodigoUc, dto.Id);

            return new RetEmissaoDocumentosDTO
            {
                LinkPdf = url
            };
        }

        /// <summary>
        /// Takes the first row the repository returns, with no ordering applied. An empty table
        /// raises a plain Exception instead of returning null, so every caller either gets a key or
        /// stops there.
        /// </summary>
        public AutenticacaoExternaAgencia RecuperarAutenticacaoExternaAgencia()
        {
            var autenticacaoExternaAgencia = _repAutenticacaoExternaAgencia.Recuperar().FirstOrDefault();
            if (autenticacaoExternaAgencia == null)
            {
                throw new Exception("Chave de autenticação externa do sistema E2 COM não configurada no sistema Seldavio.");
            }
            return autenticacaoExternaAgencia;
        }

        private string RecuperarUrlApiImpressaoDocsWeb()
        {
            var urlApi = _configuracao.GetSection("UrlImpressaoDocsWeb").Value;
            if (string.IsNullOrWhiteSpace(urlApi))
                return "";
            if (urlApi.Last() != '\\' && urlApi.Last() != '/')
                urlApi += "/";
            return urlApi;
        }

        /// <summary>
        /// Reads the UrlApi of registry entry 505, using the same empty-string and trailing-slash
        /// rules as the print URL.
        /// </summary>
        public string RecuperarUrlApiSeldavio()
        {
            var urlApi = _repUseSistemas.Recuperar().Where(p => p.Id == 505).Select(x => x.UrlApi).FirstOrDefault();
            if (string.IsNullOrWhiteSpace(urlApi))
                return "";
            if (urlApi.Last() != '\\' && urlApi.Last() != '/')
                urlApi += "/";

            return urlApi;
        }

        /// <summary>
        /// GetConnectionString returns null when no BANCOE2 entry exists, and that null is passed
        /// on unchanged.
        /// </summary>
        public string RecuperarConnectionString()
        {
            return _configuracao.GetConnectionString("BANCOE2");
        }

        public int RecuperarUltimoAnoAdimplencia()
        {
            return _repUc.RecuperarUltimoAnoAdimplencia();
        }

        public void ValidaImpressaoDeclaracaoQuitacaoDebitos(ValidaImpressaoDeclaracaoQuitacaoDebitosDTO dto)
        {
            // The check itself runs in the repository with the unit code and year, and nothing is
            // committed here.
            _repUc.ValidaImpressaoDeclaracaoQuitacaoDebitos(dto.CodigoUc, dto.Ano);
        }

        public void AtualizarAtendimentoDeclaracaoQuitacaoDebitos(AtualizarAtendimentoQuitacaoDebitosDTO dto)
        {
            // The repository records the change and PersistirTransacao then commits it; without
            // the second call the update would not be saved.
            _repUc.AtualizarAtendimentoDeclaracaoQuitacaoDebitos(dto);
            PersistirTransacao();
        }

        /// <summary>
        /// With no history rows, a newly constructed result is returned and none of its fields are
        /// set.
        /// </summary>
        public RetDadosInfoConsumoHistorico RecuperarDadosInfoConsumoHistorico(long codigoUc)
        {
            var retorno = new RetDadosInfoConsumoHistorico();
            var historico = _repUc.RecuperarDadosInfoConsumoHistorico(codigoUc);
            if (historico.Any())
            {
                // The covered range runs from the earliest start month to the latest end month
                // across all rows, which the daily average below then uses.
                retorno.MesFaturamentoInicial = historico.Select(x => x.MesFaturamentoInicial).Min();
                retorno.MesFaturamentoFinal = historico.Select(x => x.MesFaturamentoFinal).Max();
                // This takes the largest per-row monthly average, not the mean of them.
                retorno.MediaMensal = historico.Select(x => x.MediaMensal).Max();
                // The daily average divides total consumption over all returned periods by the
                // whole days between the two dates set just above, at least one. For example, 900 kWh
                // over a 90-day span gives 10 per day.
                retorno.MediaDiaria = (historico.Select(x => x.Consumo).Sum()) / Math.Max(1, (retorno.MesFaturamentoFinal - retorno.MesFaturamentoInicial).Days);
                retorno.MenorConsumo = historico.Select(x => x.Consumo).Min();
                // OrderBy keeps ties in their original order, so when two months share the lowest
                // consumption the earlier row in the history wins. The value at 135 follows the
                // same rule, so it is paired with this month.
                retorno.MesMenorConsumo = historico.OrderBy(x => x.Consumo).Select(x => x.AnoMes).FirstOrDefault();
                retorno.MaiorConsumo = historico.Select(x => x.Consumo).Max();
                retorno.MesMaiorConsumo = historico.OrderByDescending(x => x.Consumo).Select(x => x.AnoMes).FirstOrDefault();
                // Sorting by descending consumption again picks the same row as MesMaiorConsumo,
                // so the invoice value matches the month reported.
                retorno.ValorMaiorConsumo = (decimal)historico.OrderByDescending(x => x.Consumo).Select(x => x.ValorFatura).FirstOrDefault();
                retorno.ValorMenorConsumo = (decimal)historico.OrderBy(x => x.Consumo).Select(x => x.ValorFatura).FirstOrDefault();              
            }

            return retorno;
        }

        public RetInsereSolicitacaoCrmSolicitacoesDTO InsereSolicitacaoCrmSolicitacoes(InsereSolicitacaoCrmSolicitacoesDTO dto)
        {
            // The repository builds the returned DTO before the commit, and it is returned only
            // after the commit succeeds.
            var retorno = _repUc.InsereSolicitacaoCrmSolicitacoes(dto);
            PersistirTransacao();

            return retorno;
        }

        public void AtualizarAtendimentoCrmSolicitacoes(AtualizarAtendimentoCrmSolicitacoesDTO dto)
        {
            _repUc.AtualizarAtendimentoCrmSolicitacoes(dto);
            PersistirTransacao();
        }
        
        public void AtualizaTipoAtendWeb(AtualizaTipoAtendWebDTO dto)
        {
            _repUc.AtualizaTipoAtendWeb(dto);
            PersistirTransacao();
        }

        /// <summary>
        /// All six reading groups are created up front, so callers always get non-null group
        /// objects. When the invoice is not found, these stay empty and only the groups are set.
        /// </summary>
        public RetDadosDetalheFatura RecuperaDetalhesFatura(int codigoFatura)
        {
            var detalheFatura = _repUc.RecuperarDetalhesFatura(codigoFatura);
            var convencional = new LeiturasConsumoBtConvencional();
            var branca = new LeiturasConsumoBtBranca();
            var irrigante = new LeiturasConsumoIrrigante();
            var injecao = new LeiturasInjecao();
            var atverde = new LeiturasConsumoAtVerde();
            var atazul = new LeiturasConsumoAtAzul();

            var retorno = new RetDadosDetalheFatura
            {
                LeiturasConsumoBtConvencional = convencional,
                LeiturasConsumoBtBranca = branca,
                LeiturasConsumoIrrigante = irrigante,
                LeiturasInjecao = injecao,
                LeiturasConsumoAtVerde = atverde,
                LeiturasConsumoAtAzul = atazul
            };

            if (detalheFatura != null)
            {
                retorno.DataApresentacao = detalheFatura.DataApresentacao;
                retorno.Grupo = detalheFatura.Grupo;
                retorno.Modalidade = detalheFatura.Modalidade;
                retorno.EnergiaIrrigacao = detalheFatura.EnergiaIrrigacao;
                retorno.LeituraSazonal = detalheFatura.LeituraSazonal;
                retorno.DataProximaLeitura = detalheFatura.DataProximaLeitura;
                retorno.DataLeituraAnterior = detalheFatura.DataLeituraAnterior;
                retorno.MicroGeracao = detalheFatura.MicroGeracao;
                retorno.DataLeitura = detalheFatura.DataLeitura;
                retorno.ConsumoFaturado = detalheFatura.ConsumoFaturado;
                retorno.ConsumoDiario = detalheFatura.ConsumoDiario;
                retorno.ConstanteKwh = detalheFatura.ConstanteKwh;
                retorno.DiasConsumo = detalheFatura.DiasConsumo ;

                // In group B, modality 1 fills the conventional readings and modality 2 fills the
                // three time-of-use (branca) posts. Any other modality leaves both groups empty.
                if (retorno.Grupo.Equals("B"))
                {
                    if (retorno.Modalidade == 1)
                    {
                        retorno.LeiturasConsumoBtConvencional.LeituraAnteriorConvencional = detalheFatura.LeituraAnteriorConvencional;
                        retorno.LeiturasConsumoBtConvencional.LeituraAtualConvencional = detalheFatura.LeituraAtualConvencional;
                        retorno.LeiturasConsumoBtConvencional.ConsumoConvencional = detalheFatura.ConsumoConvencional;
                    }
                    
                    if (retorno.Modalidade == 2)
                    {
                        retorno.LeiturasConsumoBtBranca.LeituraAnteriorNaPonta = detalheFatura.LeituraAnteriorNaPonta;
                        retorno.LeiturasConsumoBtBranca.LeituraAnteriorIntermediario = detalheFatura.LeituraAnteriorIntermediario;
                        retorno.LeiturasConsumoBtBranca.LeituraAnteriorForaPonta = detalheFatura.LeituraAnteriorForaPonta;
                        retorno.LeiturasConsumoBtBranca.LeituraAtualNaPonta = detalheFatura.LeituraAtualNaPonta;
                        retorno.LeiturasConsumoBtBranca.LeituraAtualIntermediario = detalheFatura.LeituraAtualIntermediario;
                        retorno.LeiturasConsumoBtBranca.LeituraAtualForaPonta = detalheFatura.LeituraAtualForaPonta;
                        retorno.LeiturasConsumoBtBranca.ConsumoBrancaNp = detalheFatura.ConsumoBrancaNp;
                        retorno.LeiturasConsumoBtBranca.ConsumoBrancaIntermediario = detalheFatura.ConsumoBrancaIntermediario;
                        retorno.LeiturasConsumoBtBranca.ConsumoBrancaForaPonta = detalheFatura.ConsumoBrancaForaPonta;
                    }
                }
                // In group A, LeituraSazonal "V" fills the verde group, which has a single
                // DemandaMaxima, and "A" fills the azul group, which has separate peak and
                // off-peak demand. Any other value fills neither.
                if (retorno.Grupo.Equals("A"))
                {
                    if (retorno.LeituraSazonal.Equals("V"))
                    {
                        retorno.LeiturasConsumoAtVerde.LeituraAtualAtNaPonta = detalheFatura.LeituraAtualAtNaPonta ;
                        retorno.LeiturasConsumoAtVerde.LeituraAtualAtForaPonta = detalheFatura.LeituraAtualAtForaPonta;
                        retorno.LeiturasConsumoAtVerde.DemandaMaxima = detalheFatura.DemandaMaxima;
                        retorno.LeiturasConsumoAtVerde.UferNaPonta = detalheFatura.UferNaPonta;
                        retorno.LeiturasConsumoAtVerde.UferForaPonta = detalheFatura.UferForaPonta;
                        retorno.LeiturasConsumoAtVerde.DmcrMaxima = detalheFatura.DmcrMaxima;
                        retorno.LeiturasConsumoAtVerde.TusdgGMaxima = detalheFatura.TusdgGMaxima;
                        retorno.LeiturasConsumoAtVerde.ConsumoAtNaPonta = detalheFatura.ConsumoAtNaPonta;
                        retorno.LeiturasConsumoAtVerde.ConsumoAtForaPonta = detalheFatura.ConsumoAtForaPonta;
                        retorno.LeiturasConsumoAtVerde.LeituraAnteriorAtForaPonta = detalheFatura.LeituraAnteriorAtForaPonta;
                        retorno.LeiturasConsumoAtVerde.LeituraAnteriorAtNaPonta = detalheFatura.LeituraAnteriorAtNaPonta;
                    }

                    if (retorno.LeituraSazonal.Equals("A"))
                    {
                        retorno.LeiturasConsumoAtAzul.LeituraAtualAtNaPonta = detalheFatura.LeituraAtualAtNaPonta;
                        retorno.LeiturasConsumoAtAzul.LeituraAtualAtForaPonta = detalheFatura.LeituraAtualAtForaPonta;
                        retorno.LeiturasConsumoAtAzul.DemandaForaPonta = detalheFatura.DemandaForaPonta;
                        retorno.LeiturasConsumoAtAzul.DemandaNaPonta = detalheFatura.DemandaNaPonta;
                        retorno.LeiturasConsumoAtAzul.UferNaPonta = detalheFatura.UferNaPonta;
                        retorno.LeiturasConsumoAtAzul.UferForaPonta = detalheFatura.UferForaPonta;
                        retorno.LeiturasConsumoAtAzul.DmcrMaxima = detalheFatura.DmcrMaxima;
                        retorno.LeiturasConsumoAtAzul.TusdgGMaxima = detalheFatura.TusdgGMaxima;
                        retorno.LeiturasConsumoAtAzul.ConsumoAtNaPonta = detalheFatura.ConsumoAtNaPonta;
                        retorno.LeiturasConsumoAtAzul.ConsumoAtForaPonta = detalheFatura.ConsumoAtForaPonta;
                        retorno.LeiturasConsumoAtAzul.LeituraAnteriorAtForaPonta = detalheFatura.LeituraAnteriorAtForaPonta;
                        retorno.LeiturasConsumoAtAzul.LeituraAnteriorAtNaPonta = detalheFatura.LeituraAnteriorAtNaPonta;
                    }
                }

                // Irrigation readings are copied only when EnergiaIrrigacao is above 1. Values of
                // 0 or 1 leave the irrigante group empty.
                if (retorno.EnergiaIrrigacao > 1)
                {
                    retorno.LeiturasConsumoIrrigante.LeituraAnteriorIrrigante = detalheFatura.LeituraAnteriorIrrigante;
                    retorno.LeiturasConsumoIrrigante.LeituraAtualIrrigante = detalheFatura.LeituraAtualIrrigante;
                    retorno.LeiturasConsumoIrrigante.ConsumoIrrigante = detalheFatura.ConsumoIrrigante;
                }

                // For micro-generation ("S"), the conventional injection fields are taken from the
                // peak (Np) readings, and the irrigante injection fields are copied directly.
                if (retorno.MicroGeracao.Equals("S"))
                {
                    retorno.LeiturasInjecao.LeituraAnteriorGdConvencional = detalheFatura.LeituraAnteriorGdNp;
                    retorno.LeiturasInjecao.LeituraAtualGdConvencional = detalheFatura.LeituraAtualGdNp;
                    retorno.LeiturasInjecao.InjetadoConvencional = detalheFatura.InjetadoNaPonta;
                    retorno.LeiturasInjecao.LeituraAnteriorGdIrrigante = detalheFatura.LeituraAnteriorGdIrrigante;
                    retorno.LeiturasInjecao.LeituraAtualGdIrrigante = detalheFatura.LeituraAtualGdIrrigante;
                    retorno.LeiturasInjecao.InjetadoIrrigante = detalheFatura.InjetadoIrrigante;

                    // A group B, modality 1 unit returns with only the conventional and irrigante
                    // injection values. Every other combination goes on to get the per-post peak,
                    // off-peak and intermediate values as well.
                    if (retorno.Grupo.Equals("B") && retorno.Modalidade == 1)
                    {
                        return retorno;
                    }

                    retorno.LeiturasInjecao.LeituraAnteriorGdNp = detalheFatura.LeituraAnteriorGdNp;
                    retorno.LeiturasInjecao.LeituraAnteriorGdFp = detalheFatura.LeituraAnteriorGdFp;
                    retorno.LeiturasInjecao.LeituraAnteriorGdIntermediario = detalheFatura.LeituraAnteriorGdIntermediario;
                    retorno.LeiturasInjecao.LeituraAtualGdNp = detalheFatura.LeituraAtualGdNp;
                    retorno.LeiturasInjecao.LeituraAtualGdFp = detalheFatura.LeituraAtualGdFp;
                    retorno.LeiturasInjecao.LeituraAtualGdIntermediario = detalheFatura.LeituraAtualGdIntermediario;
                    retorno.LeiturasInjecao.InjetadoNaPonta = detalheFatura.InjetadoNaPonta;
                    retorno.LeiturasInjecao.InjetadoForaPonta = detalheFatura.InjetadoForaPonta;
                    retorno.LeiturasInjecao.InjetadoIntermediario = detalheFatura.InjetadoIntermediario;
                }
            }

            return retorno;
        }

        public List<AvUcDTO> RecuperarAvUc(List<long> listaCodigoUc)
        {
            return _repUc.RecuperarAvUc(listaCodigoUc);
        }

        public AvUcDTO SalvarAvUc(AvUcDTO dto)
        {
            // The saved DTO comes from the repository and is returned after the commit.
            AvUcDTO retorno = _repUc.SalvarAvUc(dto);
            PersistirTransacao();
            return retorno;
        }

        public UltimaFaturaPagaUc RecuperarUltimaFaturaPagaUc(long codigoUc, int codigoConsumidor)
        {
            return _repUc.RecuperarUltimaFaturaPagaUc(codigoUc, codigoConsumidor);
        }

        public List<DadosRecuperarFaturasPorAnoDTO> RecuperarFaturasPorAno(long codigoUc, int codigoConsumidor, int? ano)
        {
            return _repUc.RecuperarFaturasPorAno(codigoUc, codigoConsumidor, ano);
        }

        /// <summary>
        /// Builds the integration client from the system registry and gets a bearer token with the
        /// same key, URL and connection string used for PDF emission. It then sends the file,
        /// linked to a single process for the service request. No PersistirTransacao is called,
        /// because the document is stored through the external integration, not the unit of work.
        /// </summary>
        public void InserirDocsServicos(InserirDocsDTO dto)
        {
            var helperSeldavioDocs = new HelperSeldavioDocs(_repUseSistemas);
            var integracao = helperSeldavioDocs.CriarIntegracaoDocs();
            var tokenSeldavio = SeldavioUtil.RecuperarTokenSeldavio(RecuperarAutenticacaoExternaAgencia(), RecuperarUrlApiSeldavio(), RecuperarConnectionString());

            var foto = dto.Foto;
            var titulo = dto.Titulo;

            // The photo content, file name and title go into the attachment DTO exactly as
            // received.
            var anexo = helperSeldavioDocs.MontarDtoAnexoDocs(foto, dto.NomeArquivo, titulo);

            var processos = new List<AnexoProcessoDTO>
             {
                 helperSeldavioDocs.MontaDadosAtendimento(dto.CodigoAtendimento)
             };

            var inserirAnexo = helperSeldavioDocs.MontarDtoInserirDocumento(anexo, processos);

            // The token is sent with the "Bearer " prefix that the integration's Inserir call
            // expects here.
            integracao.Inserir("Bearer " + tokenSeldavio, inserirAnexo);
        }

        public CodigoDeBarrasDTO GerarCodigoDeBarra(int codigoSequencial)
        {
            return _repUc.GerarCodigoDeBarra(codigoSequencial);
        }

        public HistoricoOutrasFaturasDTO RecuperarOutraFatura(int codigoSequencial)
        {
            // The fiscal number fields from the repository are overwritten with fixed zero values
            // for this kind of invoice.
            var retorno = _repUc.RecuperarOutraFatura(codigoSequencial);

            retorno.NumeroFiscalStr = "000.000.000";
            retorno.NumeroFiscal = 0;

            // The barcode is generated through a second repository call with the same sequence
            // number, and only its typeable line is kept.
            retorno.LinhaDigitavel = GerarCodigoDeBarra(codigoSequencial).LinhaDigitavel;

            return retorno;
        }

        public bool VerificarRestricao2ViaFatura(long codigoUc, int codigoConsumidor, int codigoFatura)
        {
            return _repUc.VerificarRestricao2ViaFatura(codigoUc, codigoConsumidor, codigoFatura);
        }

        public void AtualizarAtendimentoCrm2Via(AtualizarAtendimentoCrm2ViaDTO dto)
        {
            _repUc.AtualizarAtendimentoCrm2Via(dto);
            PersistirTransacao();
        }

        public void AtualizarAtendimentoTarifasFaturaFaturamentoCobranca(AtualizarAtendimentoTarifasFaturaFaturamentoCobrancaDTO dto)
        {
            _repUc.AtualizarAtendimentoTarifasFaturaFaturamentoCobranca(dto);
            PersistirTransacao();
        }

        public List<long> BuscaAvisosComFaturasAbertas(int codigoConsumidor)
        {
            // Loads the Ids of every unit owned by the consumer, so the repository receives both
            // the consumer code and the unit list. Only the unit codes of the matching notices are
            // returned.
            List<long> ucs = _repUc.Recuperar().Where(p => p.CodigoConsumidor == codigoConsumidor).Select(x => x.Id).ToList();
            return _repUc.BuscaAvisosComFaturasAbertas(codigoConsumidor, ucs).Select(x => x.CodigoUc).ToList();
        }

        public List<int> RecuperarAnosComFatura(long codigoUc)
        {
            // Keeps only the year from each repository row, in the order the repository returns
            // them.
            return _repUc.RecuperarAnosComFatura(codigoUc).Select(x => x.Ano).ToList();
        }

        public List<VAtendimentoUc> VAtendimentoUc(string codigosUc)
        {
            return _repUc.VAtendimentoUc(codigosUc);
        }

        public List<int> RecuperarAnosComImposto(long codigoUc)
        {
            // Keeps only the year from each row, the same way as for invoice years.
            return _repUc.RecuperarAnosComImposto(codigoUc).Select(x => x.Ano).ToList();
        }

        public BuscarDadosUcFaleConoscoDTO BuscarDadosUcFaleConosco(long codigoUc)
        {
            return _repUc.BuscarDadosUcFaleConosco(codigoUc);
        }

        public List<DadosDesligamentosProgramadosDTO> RecuperarDesligamentosProgramadosPorEndereco(DesligamentosProgramadosPorEnderecoDTO dto)
        {
            return _repUc.RecuperarDesligamentosProgramadosPorEndereco(dto);
        }

        public List<ResBuscaAtendimentosComAnexos> BuscaAtendimentosComAnexos(string inscricaoConsumidor)
        {
            return _repUc.BuscaAtendimentosComAnexos(inscricaoConsumidor);
        }

        /// <summary>
        /// ToList runs the outage query once to check for results. With none, the query itself is
        /// returned without reading the shipping configuration.
        /// </summary>
        public IQueryable<DadosDesligamentosProgramadosDTO> RecuperarDesligamentosProgramados(RecuperarDesligamentosProgramadosDTO dto)
        {
            var retorno = _repUc.RecuperarDesligamentosProgramados(dto);
            if (retorno.ToList().Count() > 0)
            {
                var formaEnvio = _repUc.VerificaEnvioDesligamentoPorManobra();

                // Only when outages are sent by maneuver (FormaEnvioDesligamento 1) and grouped
                // ("S") are the outages replaced by their maneuvers. Otherwise the outage query is
                // returned.
                if (formaEnvio.FormaEnvioDesligamento.Equals(1) && formaEnvio.AgrupaEnvioDesligamento.Equals("S"))
                {
                    var manobras = _repUc.RecuperarManobrasDesligamentoProgramado(retorno.Select(x => x.Id).ToList());

                    foreach (var manobra in manobras)
                    {
                        // Each maneuver is matched to the outage with the same Id, which
                        // enumerates the query again, and copies that outage's observation and
                        // address.
                        var desligamento = retorno.FirstOrDefault(x => x.Id == manobra.Id);
                        manobra.Observacao = desligamento.Observacao;
                        manobra.Endereco = desligamento.Endereco;
                    }
                    return manobras;
                }
            }
            
            return retorno;
        }

        public void AtualizarAtendimentoAlteracaoCadastral(AtualizarAtendimentoAlteracaoCadastralDTO dto)
        {
            // The update is committed right away by PersistirTransacao.
            _repUc.AtualizarAtendimentoAlteracaoCadastral(dto);
            PersistirTransacao();
        }

        #endregion

    }

}
