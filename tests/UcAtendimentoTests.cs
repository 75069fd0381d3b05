/*
 * Integration tests for the UC service and atendimento endpoints under /api/Uc, /api/Usuario and
 * /api/UseSistemas. Each test seeds consumers, UCs or history rows through the shared fixture,
 * makes the calls, and checks the JSON, the status code or the updated rows. The Unidade helper
 * creates the consumer and UC pairs that the lookup and request tests rely on. Codes in the 2000s
 * keep these rows apart from other test classes on the same database.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using Dominio.ModuloGeral;
using Xunit;

namespace Tests
{
    [Collection("api")]
    public class UcAtendimentoTests
    {
        private readonly ApiFixture _api;

        public UcAtendimentoTests(ApiFixture api)
        {
            _api = api;
        }

        /// <summary>
        /// Inserts a consumer named "Cliente " followed by its code, plus a UC linked to it, so
        /// endpoints can resolve the name and inscrição from the UC.
        /// </summary>
        private void Unidade(long uc, int cons, string insc)
        {
            _api.Inserir(new Consumidor { Id = cons, Inscricao = insc, Nome = "Cliente " + cons }, new Uc { Id = uc, CodigoConsumidor = cons });
        }

        private static JsonElement Json(string corpo) => JsonDocument.Parse(corpo).RootElement;

        [Fact]
        public async Task EmissaoDocumentosDevolveLinkComToken()
        {
            var r = await _api.Post("/api/Uc/EmissaoDocumentos", new { Tipo = "DeclaracaoQuitacao", CodigoUc = 2001, Id = 2024 });
            Assert.Equal(HttpStatusCode.OK, r.Status);
            var link = Json(r.Corpo).GetProperty("linkPdf").GetString();
            // The link must carry the document type, uc and id, followed by a token; the fixed
            // prefix is 77 characters, so the length check requires a token of at least 14.
            Assert.StartsWith("http://127.0.0.1:5082/ImpressaoDocs/DeclaracaoQuitacao?uc=2001&id=2024&token=", link);
            Assert.True(link.Length > 90);
        }

        [Fact]
        public async Task DeclaracaoQuitacaoSoParaAnoQuitado()
        {
            _api.Inserir(new DeclaracaoQuitacaoDebitos { CodigoUc = 2010, Ano = 2998 }, new DeclaracaoQuitacaoDebitos { CodigoUc = 2011, Ano = 2999 });
            // The last adimplência year is the highest Ano across all rows, whatever UC they
            // belong to, and comes back as a bare number.
            Assert.Equal("2999", (await _api.Get("/api/Uc/RecuperarUltimoAnoAdimplencia")).Corpo);

            var r = await _api.Post("/api/Uc/ValidaImpressaoDeclaracaoQuitacaoDebitos", new { CodigoUc = 2010, Ano = 2998 });
            Assert.Equal(HttpStatusCode.OK, r.Status);
            // UC 2010 has a row only for 2998, so 2999 is refused with a message that names the
            // UC.
            r = await _api.Post("/api/Uc/ValidaImpressaoDeclaracaoQuitacaoDebitos", new { CodigoUc = 2010, Ano = 2999 });
            Assert.Equal(HttpStatusCode.BadRequest, r.Status);
            Assert.Contains("2010", r.Corpo);
        }

        [Fact]
        public async Task ResumoDoConsumoMediaDiariaSobreOPeriodoTodo()
        {
            // UC 2020 has three bills covering 2024-01-01 to 2024-03-31; the large bill of UC 2021
            // must not leak into that summary.
            _api.Inserir(
                new DadosConsumoHistorico { CodigoUc = 2020, AnoMes = 202401, MesFaturamentoInicial = new DateTime(2024, 1, 1), MesFaturamentoFinal = new DateTime(2024, 1, 31), Consumo = 300, ValorFatura = 250.5 },
                new DadosConsumoHistorico { CodigoUc = 2020, AnoMes = 202402, MesFaturamentoInicial = new DateTime(2024, 1, 31), MesFaturamentoFinal = new DateTime(2024, 3, 1), Consumo = 200, ValorFatura = 180.25 },
                new DadosConsumoHistorico { CodigoUc = 2020, AnoMes = 202403, MesFaturamentoInicial = new DateTime(2024, 3, 1), MesFaturamentoFinal = new DateTime(2024, 3, 31), Consumo = 400, ValorFatura = 320.75 },
                new DadosConsumoHistorico { CodigoUc = 2021, AnoMes = 202403, MesFaturamentoInicial = new DateTime(2024, 3, 1), MesFaturamentoFinal = new DateTime(2024, 3, 31), Consumo = 9000, ValorFatura = 1 });
            var j = Json((await _api.Get("/api/Uc/RecuperarDadosInfoConsumoHistorico?codigoUc=2020")).Corpo);
            Assert.Equal("2024-01-01T00:00:00", j.GetProperty("mesFaturamentoInicial").GetString());
            Assert.Equal("2024-03-31T00:00:00", j.GetProperty("mesFaturamentoFinal").GetString());
            // The daily mean divides total consumption by the days between the first start and the
            // last end: 2024-03-31 minus 2024-01-01 is 90 days, so 900 / 90 = 10. The monthly mean
            // is 900 / 3 = 300.
            Assert.Equal(10m, j.GetProperty("mediaDiaria").GetDecimal());
            Assert.Equal(300m, j.GetProperty("mediaMensal").GetDecimal());
            // The lowest and highest months are 202402 (200 kWh) and 202403 (400 kWh), each
            // reported with its own bill value.
            Assert.Equal(202402, j.GetProperty("mesMenorConsumo").GetInt32());
            Assert.Equal(180.25m, j.GetProperty("valorMenorConsumo").GetDecimal());
            Assert.Equal(202403, j.GetProperty("mesMaiorConsumo").GetInt32());
            Assert.Equal(320.75m, j.GetProperty("valorMaiorConsumo").GetDecimal());
        }

        [Fact]
        public async Task SolicitacaoWebVinculadaApareceNosAtendimentos()
        {
            Unidade(2030, 2030, "20300000000");
            Unidade(2031, 2031, "20310000000");
            var r = await _api.Post("/api/Uc/InsereSolicitacaoCrmSolicitacoes", new { CodigoUc = 2030, Fone = "119", Descricao = "Segunda via" });
            // Creating the request returns the new AtendWeb code; until an atendimento number is
            // linked, the request does not appear in VAtendimentoUc.
            var web = Json(r.Corpo).GetProperty("codigoAtendWeb").GetInt32();
            Assert.Equal("[]", (await _api.Get("/api/Uc/VAtendimentoUc?codigosUc=2030")).Corpo);

            // Each suffix names an update endpoint, and all five are expected to write
            // CodigoAtendimento on the same AtendWeb row, so the last one leaves 2034.
            var links = new[] { "CrmSolicitacoes", "Crm2Via", "AlteracaoCadastral", "DeclaracaoQuitacaoDebitos", "TarifasFaturaFaturamentoCobranca" };
            for (var i = 0; i < links.Length; i++)
            {
                Assert.Equal(HttpStatusCode.OK, (await _api.Post("/api/Uc/AtualizarAtendimento" + links[i], new { CodigoAtendWeb = web, CodigoAtendimento = 2030 + i })).Status);
                Assert.Equal(2030 + i, _api.Ler(c => c.Set<AtendWeb>().Find(web).CodigoAtendimento));
            }
            await _api.Post("/api/Uc/AtualizaTipoAtendWeb", new { CodigoAtendWeb = web, Tipo = 7 });
            Assert.Equal(7, _api.Ler(c => c.Set<AtendWeb>().Find(web).Tipo));

            // Of the two UCs asked for, only 2030 has a linked request, so exactly one row comes
            // back, carrying the last atendimento number and the description.
            var v = Json((await _api.Get("/api/Uc/VAtendimentoUc?codigosUc=2031,2030")).Corpo).EnumerateArray().Single();
            Assert.Equal(2034, v.GetProperty("codigoAtendimento").GetInt32());
            Assert.Equal("Segunda via", v.GetProperty("descricao").GetString());
            var s = Json((await _api.Post("/api/Usuario/RecuperarServicosSolicitados", new { CodigoConsumidor = 2030, CodigoUc = 2030 })).Corpo).GetProperty("servicos").EnumerateArray().Single();
            Assert.Equal(2034, s.GetProperty("codigoAtendimento").GetInt32());
            Assert.Equal("Inicio", s.GetProperty("status").GetString());
            // The consumer code must match the UC's owner: consumer 2031 with UC 2030 gives an
            // empty service list.
            Assert.Contains("[]", (await _api.Post("/api/Usuario/RecuperarServicosSolicitados", new { CodigoConsumidor = 2031, CodigoUc = 2030 })).Corpo);

            // An unknown UC cannot receive a request, and an unknown AtendWeb code is refused with
            // a message that names it.
            r = await _api.Post("/api/Uc/InsereSolicitacaoCrmSolicitacoes", new { CodigoUc = 2039, Fone = "1", Descricao = "x" });
            Assert.Equal(HttpStatusCode.BadRequest, r.Status);
            r = await _api.Post("/api/Uc/AtualizarAtendimentoTarifasFaturaFaturamentoCobranca", new { CodigoAtendWeb = 2999, CodigoAtendimento = 2039 });
            Assert.Equal(HttpStatusCode.BadRequest, r.Status);
            Assert.Contains("2999", r.Corpo);
        }

        [Fact]
        public async Task FaleConoscoAnexosEAtendimentosFilho()
        {
            Unidade(2040, 2040, "20400000000");
            Unidade(2041, 2041, "20410000000");
            var agora = DateTime.Now;
            // Atendimento 2041 is a child of 2040 through CodigoAtendimentoPai; 2042 and the
            // Outro.pdf attachment belong to the other UC.
            _api.Inserir(
                new AtendWeb { Id = 2040, CodigoUc = 2040, Descricao = "Pai", DataHora = agora, CodigoAtendimento = 2040 },
                new AtendWeb { Id = 2041, CodigoUc = 2040, Descricao = "Filho", DataHora = agora, CodigoAtendimento = 2041, CodigoAtendimentoPai = 2040 },
                new AtendWeb { Id = 2042, CodigoUc = 2041, Descricao = "Outro", DataHora = agora, CodigoAtendimento = 2042 },
                new ResBuscaAtendimentosComAnexos { CodigoAtendimento = 2041, DataHora = agora, Titulo = "RG.pdf" },
                new ResBuscaAtendimentosComAnexos { CodigoAtendimento = 2042, DataHora = agora, Titulo = "Outro.pdf" });

            var f = Json((await _api.Get("/api/Uc/BuscarDadosUcFaleConosco?codigoUc=2040")).Corpo);
            Assert.Equal("Cliente 2040", f.GetProperty("nome").GetString());
            Assert.Equal("20400000000", f.GetProperty("inscricao").GetString());

            // This lookup is keyed by the consumer's inscrição, despite the parameter name, and
            // returns only attachments of that consumer's atendimentos.
            var a = Json((await _api.Get("/api/Uc/BuscaAtendimentosComAnexos?codigoConsumidor=20400000000")).Corpo).EnumerateArray().Single();
            Assert.Equal("RG.pdf", a.GetProperty("titulo").GetString());

            // The service list shows parent atendimentos only; the child is reached through
            // RecuperarAtendimentosFilho with the parent's number.
            var s = Json((await _api.Post("/api/Usuario/RecuperarServicosSolicitados", new { CodigoConsumidor = 2040, CodigoUc = 2040 })).Corpo).GetProperty("servicos");
            Assert.Equal("Pai", s.EnumerateArray().Single().GetProperty("descricao").GetString());
            s = Json((await _api.Get("/api/Usuario/RecuperarAtendimentosFilho?atendimentoPai=2040")).Corpo).GetProperty("servicos");
            Assert.Equal(2041, s.EnumerateArray().Single().GetProperty("codigoAtendimento").GetInt32());

            // A UC list containing a non-numeric code gives BadRequest.
            Assert.Equal(HttpStatusCode.BadRequest, (await _api.Get("/api/Uc/VAtendimentoUc?codigosUc=20x0")).Status);
        }

        [Fact]
        public async Task TokenExternoEHashDeIntegracao()
        {
            // Before this test sets a token on system 505, asking for the external token gives
            // BadRequest.
            var r = await _api.Get("/api/UseSistemas/RecuperarTokenExterno");
            Assert.Equal(HttpStatusCode.BadRequest, r.Status);
            // Rows 505 and 609 are expected to exist already; Find returns them tracked, so
            // SaveChanges writes the new tokens.
            _api.Ler(c =>
            {
                c.Set<UseSistemas>().Find(505).Token = "tok-505";
                c.Set<UseSistemas>().Find(609).Token = "hash-609";
                return c.SaveChanges();
            });
            Assert.Equal("tok-505", Json((await _api.Get("/api/UseSistemas/RecuperarTokenExterno")).Corpo).GetProperty("token").GetString());
            // The integration hash comes back as a bare JSON string; the agency name checked next
            // is not written by this test.
            Assert.Equal("\"hash-609\"", (await _api.Get("/api/UseSistemas/RecuperarHashItegracaoDocs")).Corpo);
            Assert.Equal("agencia-virtual", Json((await _api.Get("/api/UseSistemas/RecuperarAutenticacaoExternaAgencia")).Corpo).GetProperty("agencia").GetString());
        }
    }
}
