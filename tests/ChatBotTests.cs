/*
 * Tests for the chatbot endpoints under /api/AtendChatBot/: cut-off notices, debts, last paid
 * bill, self-reading window, reconnection, Pix, protocol numbers and payment link. The helpers Uc
 * and Fat seed consumers, UCs and bills in the 5010–5099 range of the shared database. Many checks
 * use Contains on a fragment of serialized JSON, so they pin the names, values and adjacency of
 * the properties inside that fragment.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Dominio.ChatBot;
using Dominio.ModuloGeral;
using Seldavio.EncurtadorLinkClient;
using Seldavio.FlexPag.Client;
using Seldavio.FlexPag.Client.DTOs;
using Xunit;

namespace Tests
{
    [Collection("api")]
    public class ChatBotTests
    {
        private const string U = "/api/AtendChatBot/";
        private readonly ApiFixture _api;

        public ChatBotTests(ApiFixture api)
        {
            _api = api;
        }

        /// <summary>
        /// The consumer and the UC share the given id. It is cast to int for the consumer, so it
        /// must fit an int. The calendar code is null unless given.
        /// </summary>
        private void Uc(long id, string nome = "ANA", string insc = "11122233344", int? cal = null)
        {
            _api.Inserir(new Consumidor { Id = (int)id, Nome = nome, Inscricao = insc }, new Uc { Id = id, CodigoConsumidor = (int)id, CodigoCalendario = cal });
        }

        /// <summary>
        /// The bill's UC is its code rounded down to tens (5021 belongs to UC 5020). Its consumer
        /// is the same value unless cons is given, so Fat(5023, 7, true, 5029) gives UC 5020 with
        /// consumer 5029.
        /// </summary>
        private static FaturaChatBotDTO Fat(int cod, decimal v, bool aberta, int cons = 0)
        {
            return new FaturaChatBotDTO { CodigoFatura = cod, ValorTotal = v, CodigoUc = cod / 10 * 10, CodigoConsumidor = cons == 0 ? cod / 10 * 10 : cons, Aberta = aberta };
        }

        [Fact]
        public async Task DadosUcAvisaCorteSoPorReavisoDeFaturaAberta()
        {
            Uc(5010);
            Uc(5011);
            // Both bills belong to UC 5010, since 5011 / 10 * 10 = 5010. Bill 5010 is open with a
            // cut-off on 2030-03-10, and bill 5011 is closed with 2030-01-01.
            _api.Inserir(Fat(5010, 10, true), Fat(5011, 10, false),
                new Reaviso { Id = 5010, CodigoFatura = 5010, DataCorte = new DateTime(2030, 3, 10) },
                new Reaviso { Id = 5011, CodigoFatura = 5011, DataCorte = new DateTime(2030, 1, 1) });
            var r = await _api.Get(U + "RecuperarDadosUc?codigoUc=5010");
            // Only the open bill's notice counts: the date is 2030-03-10, and the reaviso count
            // below is 1, not 2.
            Assert.Contains("\"codigoConsumidor\":5010,\"avisoCorte\":true,\"dataCorte\":\"2030-03-10", r.Corpo);
            Assert.Contains("\"qtdeReavisos\":1,", (await _api.Get(U + "RecuperarDadosCorte?codigoUc=5010&codigoConsumidor=5010")).Corpo);
            // UC 5011 has no bills at all, so it gets avisoCorte false and the 1900-01-01 fallback
            // date.
            Assert.Contains("\"avisoCorte\":false,\"dataCorte\":\"1900-01-01", (await _api.Get(U + "RecuperarDadosUc?codigoUc=5011")).Corpo);
            r = await _api.Get(U + "RecuperarDadosUc?codigoUc=5019");
            Assert.Equal(HttpStatusCode.BadRequest, r.Status);
            Assert.Contains("não encontrada", r.Corpo);
        }

        [Fact]
        public async Task DebitosSomamFaturasAbertasDoConsumidor()
        {
            // All four bills belong to UC 5020. 5022 is closed, and 5023 belongs to consumer 5029.
            _api.Inserir(Fat(5020, 10.5m, true), Fat(5021, 4.25m, true), Fat(5022, 100, false), Fat(5023, 7, true, 5029));
            var r = await _api.Get(U + "RecuperarDadosDebitos?codigoUc=5020&codigoConsumidor=5020");
            Assert.Contains("5021", r.Corpo);
            Assert.DoesNotContain("5022", r.Corpo);
            Assert.DoesNotContain("5023", r.Corpo);
            // Only the open bills of UC and consumer 5020 are summed: 10.5 + 4.25 = 14.75 over 2
            // bills.
            Assert.Contains("{\"totalDebitos\":14.75,\"qtdeFaturas\":2}", (await _api.Get(U + "RecuperarDadosTotalDebitos?codigoUc=5020&codigoConsumidor=5020")).Corpo);
            // A UC with no bills gives zeros, not a BadRequest.
            Assert.Contains("{\"totalDebitos\":0,\"qtdeFaturas\":0}", (await _api.Get(U + "RecuperarDadosTotalDebitos?codigoUc=5028&codigoConsumidor=5028")).Corpo);
        }

        [Fact]
        public async Task UltimaFaturaContaAsPagas()
        {
            // All three bills belong to UC 5090. 5090 is open, 5091 is paid, and 5092 is open for
            // consumer 5099.
            _api.Inserir(Fat(5090, 1, true), Fat(5091, 1, false), Fat(5092, 1, true, 5099));
            // The only paid bill of UC 5090 for consumer 5090 is 5091, so open bills are skipped.
            Assert.Equal("{\"codigoFatura\":5091}", (await _api.Get(U + "RecuperarUltimaFaturaUc?codigoUc=5090&codigoConsumidor=5090")).Corpo);
            // A consumer with no paid bill on the UC gives 400.
            Assert.Equal(HttpStatusCode.BadRequest, (await _api.Get(U + "RecuperarUltimaFaturaUc?codigoUc=5090&codigoConsumidor=5098")).Status);
        }

        [Fact]
        public async Task AutoLeituraDaOPeriodoAtual()
        {
            Uc(5030, cal: 5030);
            Uc(5031);
            var d = DateTime.Today;
            // Three windows for calendar 5030 relative to today: one already ended, one running
            // (yesterday to two days ahead), and one a month away.
            _api.Inserir(new DadosCalendarioLeituraChatBotDTO { CodigoCalendario = 5030, DataInicioAutoLeitura = d.AddDays(-9), DataFimAutoLeitura = d.AddDays(-5) },
                new DadosCalendarioLeituraChatBotDTO { CodigoCalendario = 5030, DataInicioAutoLeitura = d.AddDays(-1), DataFimAutoLeitura = d.AddDays(2) },
                new DadosCalendarioLeituraChatBotDTO { CodigoCalendario = 5030, DataInicioAutoLeitura = d.AddDays(30), DataFimAutoLeitura = d.AddDays(33) });
            // Only the window that contains today is returned.
            Assert.Contains($"\"dataInicioAutoLeitura\":\"{d.AddDays(-1):yyyy-MM-dd}", (await _api.Get(U + "RecuperaDadosInformarAutoLeitura?codigoUc=5030")).Corpo);
            // UC 5031 was seeded with no calendar code and gets 400.
            Assert.Equal(HttpStatusCode.BadRequest, (await _api.Get(U + "RecuperaDadosInformarAutoLeitura?codigoUc=5031")).Status);
        }

        [Fact]
        public async Task ReligacaoPendenteOuPermitidaOuNao()
        {
            var p = new DateTime(2030, 5, 5);
            // UC 5040 has a pending reconnection dated 2030-05-05, although its permission row
            // says it may reconnect on trust. UC 5041 has no pending one and carries deadlines and
            // prices.
            _api.Inserir(new GeraReligacaoChatBotDTO { Id = 5040, CodigoUc = 5040, DataPrazo = p, LigacaoEmConfianca = 'S' },
                new PermiteReligacoesDTO { CodigoUc = 5040, UcPodeReligarEmConfianca = true },
                new PermiteReligacoesDTO { CodigoUc = 5041, UcPodeReligarEmConfianca = true },
                new DadosReligacaoDTO { CodigoUc = 5041, DataPrazoReligacaoNormal = p, DataPrazoReligacaoUrgencia = p, ValorReligacaoNormal = 12.5m, ValorReligacaoUrgencia = 45.9m });
            var r = (await _api.Get(U + "RecuperarDadosParaReligacao?codigoUc=5040")).Corpo;
            // A pending reconnection is reported and permiteReligacao comes back false despite the
            // permission row.
            Assert.Contains("\"religacaoPendente\":true,\"dataPrazoReligPendente\":\"2030-05-05T00:00:00\",\"permiteReligacao\":false", r);
            r = (await _api.Get(U + "RecuperarDadosParaReligacao?codigoUc=5041")).Corpo;
            Assert.Contains("\"permiteReligacao\":true,\"dataPrazoReligNormal\":\"2030-05-05", r);
            // The prices are serialized as strings ("12.5", "45.9"), not numbers.
            Assert.Contains("\"custoReligNormal\":\"12.5\",\"custoReligUrgente\":\"45.9\"", r);
            // A UC with no rows gets false, the 1900-01-01 fallback and false, not a BadRequest.
            Assert.Contains("\"religacaoPendente\":false,\"dataPrazoReligPendente\":\"1900-01-01T00:00:00\",\"permiteReligacao\":false", (await _api.Get(U + "RecuperarDadosParaReligacao?codigoUc=5042")).Corpo);
        }

        [Fact]
        public async Task GerarReligacaoGravaProcessoEAtendimentoOuNada()
        {
            Uc(5050, "JOSE");
            var urg = new DateTime(2030, 6, 1);
            // The team and service-point codes come from the DadosEquipePostoAtendimentoWeb row.
            // UC 5050's urgent deadline is two days before its normal one.
            _api.Inserir(new DadosEquipePostoAtendimentoWeb { CodigoEquipeWeb = 5050, CodigoPostoAtendimentoWeb = 5051 },
                new DadosReligacaoDTO { CodigoUc = 5050, DataPrazoReligacaoNormal = urg.AddDays(2), DataPrazoReligacaoUrgencia = urg },
                new DadosReligacaoDTO { CodigoUc = 5059, DataPrazoReligacaoNormal = urg, DataPrazoReligacaoUrgencia = urg });
            // urgencia "S" requests an urgent reconnection, and the 300-character note checks
            // truncation.
            var r = await _api.Post(U + "GerarReligacaoChatBot", new { codigoUc = 5050, urgencia = "S", observacao = new string('o', 300) });
            Assert.Equal(HttpStatusCode.OK, r.Status);
            // The body is the id of the new service record, which points to the reconnection
            // process through CodigoProcesso.
            var a = _api.Ler(c => c.Set<InsereAtendimentoChatBotDTO>().Single(x => x.Id == int.Parse(r.Corpo)));
            var p = _api.Ler(c => c.Set<GeraReligacaoChatBotDTO>().Single(x => x.Id == a.CodigoProcesso));
            // Requerente takes the consumer's name, and the service point comes from the seeded
            // 5051.
            Assert.Equal((5050L, 1, "JOSE", 5051), (a.CodigoUc, a.Detalhe, a.Requerente, a.CodigoPostoAtendimento));
            // The urgent request gets TipoReligacao.Urgente and the urgent deadline (2030-06-01,
            // not the normal one). The note is cut to 255 characters.
            Assert.Equal((5050L, TipoReligacao.Urgente, urg, 5050, 255), (p.CodigoUc, p.TipoReligacao, p.DataPrazo, p.CodigoEquipeAtendimentoWeb, p.Observacao.Length));
            // The process just created now shows up as a pending reconnection with that deadline.
            Assert.Contains("\"dataPrazoReligPendente\":\"2030-06-01", (await _api.Get(U + "RecuperarDadosParaReligacao?codigoUc=5050")).Corpo);
            // UC 5059 has deadlines but no UC or consumer rows. The call gives 400, and no
            // reconnection process row is written for it.
            r = await _api.Post(U + "GerarReligacaoChatBot", new { codigoUc = 5059, urgencia = "N" });
            Assert.Equal(HttpStatusCode.BadRequest, r.Status);
            Assert.False(_api.Ler(c => c.Set<GeraReligacaoChatBotDTO>().Any(x => x.CodigoUc == 5059)));
        }

        [Fact]
        public async Task PixDaFatura()
        {
            _api.Inserir(new DadosPixDTO { CodigoFatura = 5060, CodigoPix = "000201PIX", Valor = 9.9m });
            Assert.Contains("\"codigoPix\":\"000201PIX\",\"valor\":9.9", (await _api.Get(U + "RecuperarDadosPix?codigoFatura=5060")).Corpo);
            // An unknown bill code gives 400.
            Assert.Equal(HttpStatusCode.BadRequest, (await _api.Get(U + "RecuperarDadosPix?codigoFatura=5069")).Status);
        }

        [Fact]
        public async Task ProtocoloComAnoEVinculoAoAtendimentoWeb()
        {
            Uc(5070, "CARLOS");
            _api.Inserir(new DadosUcAtendChatBotDTO { CodigoUc = 5070, Fone = "4899" });
            // Each POST returns a new protocol number, which is also the key of the AtendChatBot
            // row read below.
            var a = int.Parse((await _api.Post(U + "GeraProtocoloInsereAtendChatBot", new { codigoUc = 5070 })).Corpo);
            var b = int.Parse((await _api.Post(U + "GeraProtocoloInsereAtendChatBot", new { codigoUc = 5070 })).Corpo);
            Assert.NotEqual(a, b);
            // The protocol number ends with the current two-digit year.
            Assert.EndsWith(DateTime.Now.ToString("yy"), b.ToString());
            Assert.Equal(HttpStatusCode.OK, (await _api.Get(U + $"VincularChatBotAtendWeb?codigoAtendChatbot={a}&codigoAtendimento=5071")).Status);
            var x = _api.Ler(c => c.Set<AtendChatBot>().Find(a));
            // The record takes the consumer's name and the UC's phone, and now holds the linked
            // service code 5071.
            Assert.Equal(("CARLOS", "4899", (int?)5071), (x.Nome, x.Fone, x.CodigoAtendimentoWeb));
            // An unknown chatbot record gives 400.
            Assert.Equal(HttpStatusCode.BadRequest, (await _api.Get(U + "VincularChatBotAtendWeb?codigoAtendChatbot=5&codigoAtendimento=5071")).Status);
        }

        [Fact]
        public async Task LinkDePagamentoComDadosDoConsumidor()
        {
            Uc(5080, "LOJA", "12345678000199");
            Uc(5081);
            _api.Inserir(new DadosFlexPagDTO { CodigoUc = 5080, TipoInscricao = Dominio.Usuarios.EnumTipoInscricao.J });
            // The expected link is built in the test from the same name, document type "J" (the
            // consumer's TipoInscricao), CNPJ and UC code. The endpoint must pass exactly these
            // values. Encurtar hashes the URL, so the same URL always gives the same short link.
            var url = FlexPagClient.GerarUrlPagamento(new GerarUrlPagamentoDTO
            {
                Cliente = new GerarUrlPagamentoClienteDTO { Nome = "LOJA", TipoDocumento = "J", CpfCnpj = "12345678000199" },
                Uc = new GerarUrlPagamentoUcDTO { Uc = "5080" }
            });
            Assert.Equal($"{{\"link\":\"{new EncurtadorLinkClient().Encurtar(url)}\"}}", (await _api.Get(U + "RecuperarLinkPagtoFlexpag?codigoUc=5080")).Corpo);
            // UC 5081 has no DadosFlexPagDTO row and gets 400.
            Assert.Equal(HttpStatusCode.BadRequest, (await _api.Get(U + "RecuperarLinkPagtoFlexpag?codigoUc=5081")).Status);
        }
    }
}
