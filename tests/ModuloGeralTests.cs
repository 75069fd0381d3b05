/*
 * Integration tests that drive the general-module HTTP endpoints through the shared ApiFixture,
 * then check the responses and the rows or files the endpoints leave behind. Each test seeds data
 * with Inserir, calls the API with Get or Post, and reads the database back through Ler. The
 * assertions therefore cover what was stored as well as the returned JSON. The tests share one
 * fixture and database, so each uses its own block of codes in the 4000s and reads back only rows
 * that carry those codes.
 */
using System;
using System.IO;
using System.Linq;
using static System.Net.HttpStatusCode;
using System.Text.Json;
using System.Threading.Tasks;
using Dominio.Infra;
using Dominio.ModuloGeral;
using Dominio.ModuloGeral.Contratos;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Classes in the "api" collection share one ApiFixture instance, and xUnit does not run them
    /// in parallel with each other.
    /// </summary>
    [Collection("api")]
    public class ModuloGeralTests
    {
        /// <summary>
        /// Docs is the folder where the document endpoints are expected to write attachments; Mg is
        /// the route prefix of the microgeneration controller.
        /// </summary>
        private const string Docs = "/var/tmp/seldavio-docs/", Mg = "/api/UcMicrogeracao/";
        private readonly ApiFixture f;

        public ModuloGeralTests(ApiFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// Parses a response body so that single properties can be asserted.
        /// </summary>
        private static JsonElement J(string corpo) => JsonDocument.Parse(corpo).RootElement;

        /// <summary>
        /// Builds an attachment payload; the bytes 1, 2, 3 are what the document test expects to
        /// find written to disk.
        /// </summary>
        private static object Anexo(string nome) => new { titulo = "Doc", nomeArquivo = nome, foto = new byte[] { 1, 2, 3 } };

        [Fact]
        public async Task UcAdicionalRecusaSegundaEArquivaDocumentos()
        {
            var uc = new { inscricaoUsuario = "4001", codigoUcAdd = 4001L, status = 1 };
            Assert.Equal(OK, (await f.Post("/api/CrmUcAdd/InserirCrmUcAdd", uc)).Status);
            // Posting the same UC code a second time must be refused with this exact message, and
            // the count below proves the duplicate was not stored.
            var r = await f.Post("/api/CrmUcAdd/InserirCrmUcAdd", uc);
            Assert.Equal(BadRequest, r.Status);
            Assert.Equal("Erro ao salvar UC adicional: UC adicional já cadastrada", r.Corpo);
            Assert.Equal(1, f.Ler(c => c.Set<CrmUcAdd>().Count(x => x.CodigoUcAdd == 4001)));

            // Deleting the target files first keeps files left by an earlier run from satisfying
            // the checks below.
            File.Delete(Docs + "g12-4001.pdf");
            File.Delete(Docs + "g12-4002.jpg");
            r = await f.Post("/api/CrmUcAdd/InserirCrmUcAddDocs", new { codigoAtendimento = 4001, codigoConsumidor = 4001, listaAnexos = new[] { Anexo("g12-4001.pdf"), Anexo("g12-4002.jpg") } });
            Assert.Equal(OK, r.Status);
            // Each attachment is written under Docs by its own nomeArquivo with its raw bytes
            // unchanged, plus a .json file beside it that mentions code 4001.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Docs + "g12-4002.jpg"));
            Assert.Contains("4001", File.ReadAllText(Docs + "g12-4001.pdf.json"));
        }

        [Fact]
        public async Task EmpresaEParametrosCrm()
        {
            // City code 4999 has no UseCidades row, so the first company lookup must still
            // succeed, with an empty city name and state.
            f.Inserir(new UseUf { Id = 4001, Sigla = "SC" }, new UseCidades { Id = 4001, Nome = "Lages", CodigoUf = 4001 },
                new UseEmpresas { Id = 1, Nome = "Coop 4001", Fone = "3222", Email = "c@4001", Inscricao = "4001", CodigoCidade = 4999 },
                new ParamCrm { Id = 4001, UrlPoliticaPrivacidadeAv = "u/pp", UrlEntendaSuaContaAv = "u/ec", TituloMsgFaltaEnergiaAv = "falta",
                    TituloMsgRemocaoPostesAv = "postes", UrlCadastro = "u/cad" });

            const string u = "/api/UseEmpresas/BuscaInformacoesEmpresa";
            var e = (await f.Get(u)).Corpo;
            Assert.Contains("\"nome\":\"Coop 4001\"", e);
            Assert.Contains("\"cidade\":{\"nome\":\"\",\"uf\":\"\"}", e);
            // Pointing the company at city 4001 makes the same endpoint resolve the city name and,
            // through CodigoUf, the state abbreviation.
            f.Ler(c => { c.Set<UseEmpresas>().Find(1).CodigoCidade = 4001; return c.SaveChanges(); });
            Assert.Contains("\"cidade\":{\"nome\":\"Lages\",\"uf\":\"SC\"}", (await f.Get(u)).Corpo);

            // Expected values come from the first ParamCrm row in the database, not from the
            // literals above, because that row is what the endpoints are compared against.
            var p = f.Ler(c => c.Set<ParamCrm>().First());
            // Each pair maps an endpoint suffix to the column it should return; LinksRedeSocial
            // returns UrlCadastro and does not start with "Url", so it is always checked for
            // content.
            foreach (var (m, v) in new[] { ("UrlPoliticaPrivacidade", p.UrlPoliticaPrivacidadeAv), ("UrlEntendaSuaConta", p.UrlEntendaSuaContaAv),
                ("DadosMsgFaltaDeEnergia", p.TituloMsgFaltaEnergiaAv), ("DadosMsgRemocaoPostesAv", p.TituloMsgRemocaoPostesAv), ("LinksRedeSocial", p.UrlCadastro) })
            {
                var r = await f.Get("/api/ParamCrm/Recuperar" + m);
                // An endpoint whose name starts with "Url" must answer BadRequest when its column
                // is blank; every other case must contain the value serialized as JSON, quotes
                // included.
                if (m.StartsWith("Url") && string.IsNullOrWhiteSpace(v))
                    Assert.Equal(BadRequest, r.Status);
                else
                    Assert.Contains(JsonSerializer.Serialize(v), r.Corpo);
            }
            Assert.Contains("\"Coop 4001\"", (await f.Get("/api/ParamCrm/BuscaInformacoesEmpresa")).Corpo);
        }

        /// <summary>
        /// Builds a supply request for consumer 4001 with an empty fone and no beneficiary name,
        /// which the first test uses to check stored defaults; each equipment has quantity 2 and
        /// 100 watts.
        /// </summary>
        private static object Solicitacao(int atend, int[] equips, string[] emails, params object[] anexos) => new
        {
            codigoConsumidor = 4001, nome = "Ana", email = "a@4001", fone = "", codigoAtendimento = atend,
            listaSolicitacaoFornecimentoDocumentosAnexados = anexos,
            listaSolicitacaoFornecimentoEquiptos = equips.Select(x => new { codigoEquipamento = x, qtde = 2, watts = 100 }),
            listaSolicitacaoFornecimentoEmailAdd = emails.Select(x => new { email = x })
        };

        [Fact]
        public async Task SolicitacaoFornecimentoGravaTudo()
        {
            var r = await f.Post("/api/SolicitacaoFornecimento/Inserir", Solicitacao(4011, new[] { 7, 8 }, new[] { "x@4011", "y@4011" }, Anexo("g14-4011.pdf")));
            Assert.Equal(OK, r.Status);
            var s = f.Ler(c => c.Set<SolicitacaoFornecimento>().Single(x => x.CodigoAtendimento == 4011));
            // Empty or missing text fields are stored as a single space, PossuiComprovacaoCarga
            // defaults to "N", and a new request starts in status Inicio.
            Assert.Equal((" ", " ", "N", EnumStatusAtendWeb.Inicio), (s.Fone, s.NomeBeneficiario, s.PossuiComprovacaoCarga, s.Status));
            // The codigoEquipamento values become the Id of each equipment row, which links to the
            // request through CodigoSequenciaSolFornec.
            Assert.Equal(new[] { 7, 8 }, f.Ler(c => c.Set<SolfornecEquipamentos>().Where(x => x.CodigoSequenciaSolFornec == s.Id).Select(x => x.Id).OrderBy(x => x).ToArray()));
            // Additional emails are numbered from 1 in the order sent, so joining Id and address
            // gives "1x@4011" and "2y@4011".
            Assert.Equal(new[] { "1x@4011", "2y@4011" }, f.Ler(c => c.Set<SolfornecEmailAdd>().Where(x => x.CodigoSequenciaSolFornec == s.Id).Select(x => x.Id + x.Email).OrderBy(x => x).ToArray()));
        }

        [Fact]
        public async Task SolicitacaoFornecimentoComFalhaNaoDeixaNada()
        {
            // A repeated equipment code 7 must make the whole insert fail.
            var r = await f.Post("/api/SolicitacaoFornecimento/Inserir", Solicitacao(4012, new[] { 7, 7 }, new string[0]));
            Assert.Equal(BadRequest, r.Status);
            // A null additional email must also make the insert fail.
            r = await f.Post("/api/SolicitacaoFornecimento/Inserir", Solicitacao(4013, new[] { 7 }, new[] { "x@4013", null }));
            Assert.Equal(BadRequest, r.Status);
            // Neither failed request may leave its header row behind, so the header and its child
            // rows are expected to be saved together or not at all.
            Assert.Equal(0, f.Ler(c => c.Set<SolicitacaoFornecimento>().Count(x => x.CodigoAtendimento == 4012 || x.CodigoAtendimento == 4013)));
        }

        [Fact]
        public async Task IluminacaoPublicaVigenteNoMes()
        {
            // All three rows share region code 4021 and are dated relative to the first day of the
            // current month: one started two years ago, one starts now and one starts next month.
            var mes = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            f.Inserir(new TarifasIlpParam { Id = 4021, InicioVigencia = mes.AddYears(-2), TituloMensagemAv = "antiga", GerarServicoAv = "N" },
                new TarifasIlpParam { Id = 4021, InicioVigencia = mes, TituloMensagemAv = "vigente", GerarServicoAv = "S" },
                new TarifasIlpParam { Id = 4021, InicioVigencia = mes.AddMonths(1), TituloMensagemAv = "futura", GerarServicoAv = "N" });
            const string msg = "/api/TarifasIlpParam/RecuperarDadosMsgIluminacaoPublica?codigoRegiao=", ger = "/api/TarifasIlpParam/RecuperarGerarServicoIluminacaoPublica?codigoRegiao=";
            // Only the current row is expected, so the endpoint must pick the latest start date
            // already reached and ignore both the older and the future row.
            Assert.Equal("vigente", J((await f.Get(msg + 4021)).Corpo).GetProperty("tituloMensagemAv").GetString());
            // The flag comes back as a bare JSON string.
            Assert.Equal("\"S\"", (await f.Get(ger + 4021)).Corpo);
            // A region with no parameter rows gives BadRequest on both endpoints.
            Assert.Equal(BadRequest, (await f.Get(msg + 4029)).Status);
            Assert.Equal(BadRequest, (await f.Get(ger + 4029)).Status);
        }

        [Fact]
        public async Task SaldoGdSomaPeriodosEVinculadas()
        {
            var a = new DateTime(2024, 1, 1);
            // Builds a linked-UC balance whose earliest expiry dates are all 2024-01-01, except
            // MenorMesKwh, which is one month later; the expected proximoSaldoVencer is the
            // earliest of them.
            DadosSaldoGdVinculada V(long uc, decimal kwh) => new DadosSaldoGdVinculada { CodigoUc = uc, MenorMesKwh = a.AddMonths(1), MenorMesKwhNp = a, MenorMesKwhFp = a, MenorMesInt = a, MenorMesIrrig = a, SaldoKwh = kwh, NomeConsumidor = "N" + uc };
            f.Inserir(new DadosSaldoGd { CodigoUc = 4031, SaldoExpirarMes = 35 },
                new DadosSaldoGdVencimento { CodigoUc = 4031, AnoMes = a, SaldoKwh = 100, SaldoKwhNp = 0, SaldoKwhFp = 20 },
                new DadosSaldoGdVencimento { CodigoUc = 4031, AnoMes = a.AddMonths(1), SaldoKwh = 0, SaldoKwhNp = 50 },
                V(4032, 40), V(4033, 0));

            // saldoNp is expected to be 150, the SaldoKwh and SaldoKwhNp of both periods added
            // (100 + 0 + 0 + 50). saldoFp is 20, saldoVencer is SaldoExpirarMes (35), and no
            // period has an Int value, so saldoInt is null.
            var s = J((await f.Get(Mg + "BuscaDadosSaldoGd?codigoUc=4031&ucVinculada=N")).Corpo);
            Assert.Equal((150m, 20m, 35m), (s.GetProperty("saldoNp").GetDecimal(), s.GetProperty("saldoFp").GetDecimal(), s.GetProperty("saldoVencer").GetDecimal()));
            Assert.Equal(JsonValueKind.Null, s.GetProperty("saldoInt").ValueKind);

            // The body is a list of linked UC codes, and the answer holds one entry per code in
            // the order sent.
            var v = J((await f.Post(Mg + "BuscaDadosSaldoGdVinculadas", new[] { new { codigoUcVinc = 4032 }, new { codigoUcVinc = 4033 } })).Corpo);
            var d = v[0].GetProperty("dadosSaldoGdVinculada");
            Assert.Equal(("N4032", a, 40m), (v[0].GetProperty("nomeConsumidor").GetString(), d.GetProperty("proximoSaldoVencer").GetDateTime(), d.GetProperty("saldoNp").GetDecimal()));
            // UC 4033 has a zero balance, so its next expiry comes back as the default DateTime.
            Assert.Equal(default, v[1].GetProperty("dadosSaldoGdVinculada").GetProperty("proximoSaldoVencer").GetDateTime());
            // A list containing only an unknown code gives BadRequest.
            Assert.Equal(BadRequest, (await f.Post(Mg + "BuscaDadosSaldoGdVinculadas", new[] { new { codigoUcVinc = 4039 } })).Status);
        }

        [Fact]
        public async Task HistoricoGeracaoPorCanalEDozeMeses()
        {
            var m = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // Builds a fora-ponta history entry for UC 4041; DataHora is the exit month when one
            // is set, otherwise the entry month.
            DadosHistoricoGeracaoConsumo C(int id, string acao, int kwh, int acum, DateTime ent, DateTime sai) => new DadosHistoricoGeracaoConsumo
                { Id = id, CodigoUc = 4041, Canal = EnumCanalUcMicroGeracaoHistorico.ForaPonta, Acao = acao, QtdeKwh = kwh, Acumulado = acum, DataHora = sai.Year > 1900 ? sai : ent, AnoMesEntrada = ent, AnoMesSaida = sai };
            // 1900-01-01 marks an entry that has no exit month.
            var nd = new DateTime(1900, 1, 1);
            // The three records on separate channels (the last one with no channel set) feed the
            // per-channel lists. The three history entries feed the monthly series: one generated
            // two months ago, one credit that entered then and left last month, and one two years
            // old.
            f.Inserir(new DadosHistoricoGeracao { Id = 4041, CodigoUc = 4041, Canal = EnumCanalUcMicroGeracaoHistorico.Ponta, Acao = "S", QtdeKwh = 120, AnoMesEntrada = m },
                new DadosHistoricoGeracao { Id = 4042, CodigoUc = 4041, Canal = EnumCanalUcMicroGeracaoHistorico.Irrigante, Acao = "C", ValorCreditoC3 = 3 },
                new DadosHistoricoGeracao { Id = 4043, CodigoUc = 4041, Acao = "S" },
                C(4041, "S", 100, 100, m.AddMonths(-2), nd), C(4042, "C", -30, 70, m.AddMonths(-2), m.AddMonths(-1)), C(4043, "S", 900, 900, m.AddYears(-2), nd));

            var h = J((await f.Get(Mg + "BuscaDadosHistoricoGeracao?codigoUc=4041")).Corpo);
            Assert.Equal(120, h.GetProperty("retornoDadosHistoricoGeracaoPonta")[0].GetProperty("kwhGerado").GetInt32());
            Assert.Equal(3, h.GetProperty("retornoDadosHistoricoGeracaoIrrigante")[0].GetProperty("valorCreditado").GetDecimal());
            // Exactly one record is expected in the normal-kWh list.
            Assert.Equal(1, h.GetProperty("retornoDadosHistoricoGeracaoKwhNormal").GetArrayLength());

            var c = J((await f.Get(Mg + "BuscaDadosHistoricoGeracaoConsumo?codigoUc=4041")).Corpo);
            var fp = c.GetProperty("retornoDadosHistoricoGeracaoConsumoForaPonta");
            // Both series span twelve months, including months with no entries, and end at the
            // current month in index 11.
            Assert.Equal((12, 12), (fp.GetArrayLength(), c.GetProperty("retornoDadosHistoricoGeracaoConsumoPonta").GetArrayLength()));
            Assert.Equal(m, fp[11].GetProperty("anoMes").GetDateTime());
            var t = fp.EnumerateArray().Select(x => (x.GetProperty("kwhGerado").GetInt32(), x.GetProperty("kwhCreditado").GetInt32(), x.GetProperty("saldo").GetInt32())).ToArray();
            // Index 9 is two months ago: 100 generated, balance 100. Index 10 is last month, when
            // the credit of -30 exits: 30 credited, balance 70. Index 11 is empty, and the
            // two-year-old entry falls outside the window, so the first nine months stay zero.
            Assert.Equal(new[] { (100, 0, 100), (0, 30, 70), (0, 0, 0) }, t.Skip(9));
            Assert.All(t.Take(9), x => Assert.Equal((0, 0, 0), x));
        }

        [Fact]
        public async Task ContratosAdesaoPendentesEImpressao()
        {
            // Builds a contract for consumer 4051; the 0 passed below is the enum's zero value,
            // used for contracts not yet printed.
            ContratoAdesaoImpressao K(int id, long uc, EnumSimNaoNulo imp) => new ContratoAdesaoImpressao { Id = id, CodigoUc = uc, CodigoConsumidor = 4051, Impresso = imp };
            // Contract 4053 is already printed and 4054 belongs to another UC, so only 4051 and
            // 4052 start out pending.
            f.Inserir(K(4051, 4051, 0), K(4052, 4051, 0), K(4053, 4051, EnumSimNaoNulo.Sim), K(4054, 4052, 0));
            const string u = "/api/ContratoAdesaoImpressao/";
            async Task<int[]> Pendentes() => J((await f.Get(u + "RecuperarContratosPendentesDeImpressaoCrm?CodigoUc=4051&CodigoConsumidor=4051")).Corpo)
                .EnumerateArray().Select(x => x.GetProperty("id").GetInt32()).ToArray();
            Assert.Equal(new[] { 4051, 4052 }, await Pendentes());

            // Confirming the printing of 4051 and storing its atendimento 4551 remove it from the
            // pending list.
            Assert.Equal(OK, (await f.Post(u + "ConfirmarImpressaoContratoAneel", new { id = 4051 })).Status);
            Assert.Equal(OK, (await f.Post(u + "AtualizarAtendimentoImpressaoContratoAneel", new { id = 4051, codigoAtendimento = 4551 })).Status);
            Assert.Equal(new[] { 4052 }, await Pendentes());
            Assert.Equal(4551, f.Ler(c => c.Set<ContratoAdesaoImpressao>().Find(4051).CodigoAtendimento));
            // An unknown contract id gives BadRequest.
            Assert.Equal(BadRequest, (await f.Post(u + "ConfirmarImpressaoContratoAneel", new { id = 4059 })).Status);
        }

        [Fact]
        public async Task SimulacaoFaturamentoValoraCadaItem()
        {
            f.Inserir(new CalcItem { Id = 4061, Descricao = "TE 4061", Tarifa = 0.35m }, new CalcItem { Id = 4062, Descricao = "TUSD 4062", Tarifa = 0.42m });
            var r = J((await f.Post("/api/SimulacaoFaturamentoTmp/SimulacaoFaturamento", new { consumoKwh = 150 })).Corpo).EnumerateArray()
                .ToDictionary(x => x.GetProperty("descricao").GetString(), x => x.GetProperty("valor").GetDecimal());
            // Each item is valued as consumption times tariff: 150 × 0.35 = 52.5 and 150 × 0.42 =
            // 63.
            Assert.Equal(52.5m, r["TE 4061"]);
            Assert.Equal(63m, r["TUSD 4062"]);
            // One line is expected for every CalcItem row in the database, not only the two
            // inserted here.
            Assert.Equal(f.Ler(c => c.Set<CalcItem>().Count()), r.Count);
        }
    }
}
