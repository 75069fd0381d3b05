/*
 * Tests for the consumer-app and service endpoints. Each test seeds rows through the shared
 * fixture, calls the endpoint over HTTP, and checks the JSON body, or the rows read back through
 * Contexto. Each test uses its own code range (6000 to 6070) because every class in the collection
 * writes to one database. The assertions pin filtering, ordering, the 1900-01-01 and zero
 * fallbacks, and the exact plain-text BadRequest messages.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using Dominio.AppConsumidor.BandeirasTarifariasMensais;
using Dominio.AppConsumidor.CalendarioLeiturasMensais;
using Dominio.AppConsumidor.HistoricosDeConsumos;
using Dominio.AppConsumidor.HistoricosDeSolicitacoes;
using Dominio.AppConsumidor.Notificacoes;
using Dominio.AppConsumidor.Solicitacoes;
using Dominio.AppConsumidor.SolicitacoesManobrasUc;
using Dominio.Atendimentos;
using Dominio.Atendimentos.NiveisDeTensao;
using Dominio.ModuloGeral;
using Xunit;

namespace Tests
{
    [Collection("api")]
    public class AppAtendimentoTests
    {
        private readonly ApiFixture _f;

        public AppAtendimentoTests(ApiFixture f)
        {
            _f = f;
        }

        private static JsonElement Json(string corpo) => JsonDocument.Parse(corpo).RootElement;

        /// <summary>
        /// The body must be a JSON array of objects, and the property name is case-sensitive, hence
        /// camelCase. JsonElement.ToString returns a number's raw JSON text and a string's value
        /// without quotes, so 150.5 stays "150.5" and 140 stays "140".
        /// </summary>
        private static string[] Campo(string corpo, string nome) => Json(corpo).EnumerateArray().Select(x => x.GetProperty(nome).ToString()).ToArray();

        /// <summary>
        /// The first assertion expects "0" when no row exists for the current month. That holds
        /// only while no other test in the shared database has inserted one.
        /// </summary>
        [Fact]
        public async Task BandeiraDoMesAtual()
        {
            Assert.Equal("0", (await _f.Get("/api/BandeiraTarifariaMensal/RecuperarBandeiraTarifariaMesAtual")).Corpo);
            var mes = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The previous month's row (2/2) must not affect the answer: with the current month at
            // Bandeira 3 and patamar 1 the body is "3".
            _f.Inserir(new BandeiraTarifariaMensal { AnoMes = mes, Bandeira = 3, BandeiraPatamar = 1 },
                new BandeiraTarifariaMensal { AnoMes = mes.AddMonths(-1), Bandeira = 2, BandeiraPatamar = 2 });
            Assert.Equal("3", (await _f.Get("/api/BandeiraTarifariaMensal/RecuperarBandeiraTarifariaMesAtual")).Corpo);
            // Ler is used here to write. Raising the current month's patamar from 1 to 2 moves the
            // answer from "3" to "4", so the result depends on Bandeira and BandeiraPatamar
            // together.
            _f.Ler(c => { c.Set<BandeiraTarifariaMensal>().Single(x => x.AnoMes == mes).BandeiraPatamar = 2; return c.SaveChanges(); });
            Assert.Equal("4", (await _f.Get("/api/BandeiraTarifariaMensal/RecuperarBandeiraTarifariaMesAtual")).Corpo);
        }

        [Fact]
        public async Task CalendarioDaUc()
        {
            // The dates for calendar 6000 are inserted out of order, and a row for calendar 6001
            // is added that must not appear.
            _f.Inserir(new Uc { Id = 6000, CodigoCalendario = 6000, Consumidor = new Consumidor { Id = 6000, Nome = "Ana" } },
                new CalendarioLeituraMensal { CodigoCalendario = 6000, DataLeitura = new DateTime(2026, 3, 10) },
                new CalendarioLeituraMensal { CodigoCalendario = 6000, DataLeitura = new DateTime(2026, 2, 9) },
                new CalendarioLeituraMensal { CodigoCalendario = 6001, DataLeitura = new DateTime(2026, 2, 20) });
            var r = await _f.Get("/api/CalendarioLeituraMensal/RecuperarTodosPorCalendario?idcalendario=6000");
            // The result comes back in ascending date order, 2026-02-09 before 2026-03-10, with
            // the 6001 row excluded.
            Assert.Equal(new[] { "2026-02-09T00:00:00", "2026-03-10T00:00:00" }, Campo(r.Corpo, "dataLeitura"));
            r = await _f.Get("/api/CalendarioLeituraMensal/RecuperarTodosPorCalendario?idcalendario=6999");
            // Comparing the whole tuple means the BadRequest body must be exactly this plain text,
            // not JSON.
            Assert.Equal((HttpStatusCode.BadRequest, "UC não encontrada."), r);
        }

        [Fact]
        public async Task HistoricoDeConsumo()
        {
            var m = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // Four rows cover the cases: two recent months for UC 6010 and consumer 6010, one
            // three years back, and one for another consumer.
            _f.Inserir(new HistoricoDeConsumo { CodigoUc = 6010, CodigoConsumidor = 6010, AnoMes = m.AddMonths(-2), ConsumoKwh = 140, ValorFatura = 90 },
                new HistoricoDeConsumo { CodigoUc = 6010, CodigoConsumidor = 6010, AnoMes = m.AddMonths(-1), ConsumoKwh = 150.5m, ValorFatura = 98.3m },
                new HistoricoDeConsumo { CodigoUc = 6010, CodigoConsumidor = 6010, AnoMes = m.AddYears(-3), ConsumoKwh = 100, ValorFatura = 50 },
                new HistoricoDeConsumo { CodigoUc = 6010, CodigoConsumidor = 6011, AnoMes = m.AddMonths(-1), ConsumoKwh = 999, ValorFatura = 999 });
            var r = await _f.Get("/api/HistoricoDeConsumo/RecuperarHistoricoDeConsumo?qtdAnos=1&codigoUc=6010&codigoConsumidor=6010");
            // With qtdAnos=1, the row from three years ago and consumer 6011's row drop out. The
            // rest come newest first: last month's 150.5, then 140 from two months back.
            Assert.Equal(new[] { "150.5", "140" }, Campo(r.Corpo, "consumoKwh"));
            Assert.Equal(98.3m, Json(r.Corpo)[0].GetProperty("valorFatura").GetDecimal());
            r = await _f.Get("/api/HistoricoDeConsumo/RecuperarHistoricoDeConsumo?qtdAnos=1&codigoUc=6011&codigoConsumidor=6010");
            // A UC and consumer pair with no rows gives 400 with this exact text, not an empty
            // array.
            Assert.Equal((HttpStatusCode.BadRequest, "Não contém dados"), r);
        }

        [Fact]
        public async Task HistoricoDeSolicitacoesFiltraPorUcEConsumidor()
        {
            _f.Inserir(new HistoricoSolicitacoes { Id = 6020, CodigoUc = 6020, CodigoConsumidor = 6020, DataSolicitacao = new DateTime(2026, 1, 10), Descricao = "Religação", Status = "Concluída" },
                new HistoricoSolicitacoes { Id = 6021, CodigoUc = 6020, CodigoConsumidor = 6020, DataSolicitacao = new DateTime(2026, 2, 10), Descricao = "Vistoria", Status = "Aberta" },
                new HistoricoSolicitacoes { Id = 6022, CodigoUc = 6021, CodigoConsumidor = 6020, DataSolicitacao = new DateTime(2025, 12, 1), Descricao = "Ligação", Status = "Aberta" },
                new HistoricoSolicitacoes { Id = 6023, CodigoUc = 6020, CodigoConsumidor = 6021, DataSolicitacao = new DateTime(2026, 3, 1), Descricao = "Poda", Status = "Aberta" });
            const string u = "/api/HistoricoSolicitacoes/RecuperarHistoricoSolicitacoes?";
            // Filtering by UC only keeps all consumers' requests for UC 6020, ordered by date
            // descending: 6023 (2026-03-01), 6021 (2026-02-10), 6020 (2026-01-10).
            Assert.Equal(new[] { "6023", "6021", "6020" }, Campo((await _f.Get(u + "qtdServicos=5&codigoUc=6020")).Corpo, "codigoSolicitacao"));
            // Filtering by consumer only crosses UCs: 6022, from UC 6021 and dated 2025-12-01,
            // comes last.
            Assert.Equal(new[] { "6021", "6020", "6022" }, Campo((await _f.Get(u + "qtdServicos=5&codigoConsumidor=6020")).Corpo, "codigoSolicitacao"));
            // With both filters, 6023 (consumer 6021) and 6022 (UC 6021) are excluded, and
            // qtdServicos=1 keeps just the newest, 6021.
            Assert.Equal(new[] { "6021" }, Campo((await _f.Get(u + "qtdServicos=1&codigoUc=6020&codigoConsumidor=6020")).Corpo, "codigoSolicitacao"));
            Assert.Equal("Vistoria", Json((await _f.Get(u + "qtdServicos=1&codigoConsumidor=6020")).Corpo)[0].GetProperty("descricao").GetString());
        }

        [Fact]
        public async Task NotificacoesDaUc()
        {
            _f.Inserir(new NotificacoesPush { CodigoUc = 6030, Titulo = "Falta", Texto = "Equipe a caminho", DataHora = new DateTime(2026, 2, 1) },
                new NotificacoesPush { CodigoUc = 6030, Titulo = "Fatura", Texto = "Venceu", DataHora = new DateTime(2026, 2, 5) },
                new NotificacoesPush { CodigoUc = 6031, Titulo = "Outra", Texto = "x", DataHora = new DateTime(2026, 2, 5) });
            var r = await _f.Get("/api/Notificacao/RecuperaNotificacoes?codigoUc=6030");
            // Newest first (5 February before 1 February). UC 6031's notification is excluded.
            Assert.Equal(new[] { "Fatura", "Falta" }, Campo(r.Corpo, "titulo"));
        }

        [Fact]
        public async Task UcSemEnergiaComESemPrevisao()
        {
            var d = new DateTime(2026, 2, 10, 10, 0, 0);
            // Each Solicitacoes row is paired with a SolicitacoesManUc row carrying the same
            // number. Request 6041's forecast end equals its start time.
            _f.Inserir(new Solicitacoes { CodigoSolicitacao = 6040, dataSolicitacao = d, dataFinalizacaoPrevista = d.AddHours(8) },
                new Solicitacoes { CodigoSolicitacao = 6041, dataSolicitacao = d, dataFinalizacaoPrevista = d },
                new SolicitacoesManUc { Id = 6040, CodigoUc = 6040 }, new SolicitacoesManUc { Id = 6041, CodigoUc = 6041 });
            const string u = "/api/UcSemEnergia/VerificarSeUCJaEstaSemEnergia?codigoUc=";
            // The exact string also pins property names and their order. The forecast 8 hours
            // after 10:00 is returned as 18:00.
            Assert.Equal("{\"codigoSolicitacao\":6040,\"previsaoRetorno\":\"2026-02-10T18:00:00\",\"semEnergia\":true}", (await _f.Get(u + 6040)).Corpo);
            // When the forecast equals the request time, previsaoRetorno falls back to 1900-01-01,
            // while semEnergia stays true.
            Assert.Equal("{\"codigoSolicitacao\":6041,\"previsaoRetorno\":\"1900-01-01T00:00:00\",\"semEnergia\":true}", (await _f.Get(u + 6041)).Corpo);
            // A UC with no linked request gives codigoSolicitacao 0 and semEnergia false, not an
            // error.
            Assert.Equal("{\"codigoSolicitacao\":0,\"previsaoRetorno\":\"1900-01-01T00:00:00\",\"semEnergia\":false}", (await _f.Get(u + 6042)).Corpo);
        }

        [Fact]
        public async Task Crm2ViaInsereERemove()
        {
            // The body of Inserir is the new row's id as plain text. The first call sends DataHora
            // as UTC text with a Z suffix.
            var a = await _f.Post("/api/Crm2Via/Inserir", new { Fone = "65999990000", Status = 1, DataHora = "2026-12-14T08:20:00Z", CodigoAtendimento = 6050, AnoMes = new DateTime(2026, 1, 1), CodigoUc = 6050 });
            var b = await _f.Post("/api/Crm2Via/Inserir", new { Fone = "65999990001", Status = 1, DataHora = DateTime.Now, AnoMes = new DateTime(2026, 1, 1), CodigoUc = 6051 });
            int ia = int.Parse(a.Corpo), ib = int.Parse(b.Corpo);
            Assert.NotEqual(ia, ib);
            // DateTime equality ignores Kind, so this checks that the stored clock time is 08:20
            // as sent, whatever the machine's time zone.
            Assert.Equal((6050, new DateTime(2026, 12, 14, 8, 20, 0)), _f.Ler(c => { var v = c.Set<Crm2Via>().Find(ia); return (v.CodigoAtendimento, v.DataHora); }));
            Assert.Equal(HttpStatusCode.OK, (await _f.Get("/api/Crm2Via/Remover?id=" + ia)).Status);
            // After Remover (a GET with the id), only b's row is left, with CodigoUc 6051 as a
            // long.
            Assert.Equal(new[] { 6051L }, _f.Ler(c => c.Set<Crm2Via>().Where(x => x.Id == ia || x.Id == ib).Select(x => x.CodigoUc).ToArray()));
        }

        [Fact]
        public async Task LogImpressaoGravado()
        {
            var r = await _f.Post("/api/CrmLogsImpressao/Inserir", new { CodigoAtendimento = 6060, Origem = 1, Tipo = 2, Codigo = 6061, DataHora = new DateTime(2026, 2, 10), CodigoUc = 6060 });
            var l = _f.Ler(c => c.Set<CrmLogsImpressao>().Single(x => x.CodigoUc == 6060));
            // The body is the id of the saved row, and Codigo and Tipo are stored as posted.
            Assert.Equal((l.Id.ToString(), 6061, 2), (r.Corpo, l.Codigo, l.Tipo));
        }

        [Fact]
        public async Task ReclamacaoNivelDeTensao()
        {
            var o = new DateTime(2026, 2, 10, 14, 30, 0);
            var r = await _f.Post("/api/CrmNivelDeTensao/Inserir", new { CodigoUc = 6070, Celular = "65999990000", Descricao = "luzes piscando", DataHoraOcorrencia = o, DescricaoHorario = "x", FormaComunicacaoCons = "SMS" });
            Assert.Equal(HttpStatusCode.OK, r.Status);
            var n = _f.Ler(c => c.Set<CrmNivelDeTensao>().Single(x => x.CodigoUc == 6070));
            // The posted DescricaoHorario "x" is not kept. The stored value is the occurrence time
            // formatted as string.Format formats it here, then " - ", then the description. Status
            // is set to 1, and Observacao holds the description.
            Assert.Equal((string.Format("{0} - luzes piscando", o), 1, "SMS", "luzes piscando"), (n.DescricaoHorario, n.Status, n.FormaComunicacaoCons, n.Observacao));
        }
    }
}
