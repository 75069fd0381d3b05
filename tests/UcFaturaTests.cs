/*
 * Integration tests for the /api/Uc invoice, reading, outage, preference and document endpoints.
 * Small helpers shorten the calls: S returns a GET body as text, G parses it, P posts and parses,
 * and N reads one decimal out of a leituras group. The builders D and F fill every field the
 * endpoints read with distinct values, so each assertion shows which stored field reached which
 * output. Rows use codes in the 3000s to stay apart from the other test classes on the shared
 * database.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using Dominio.ModuloGeral;
using Xunit;

namespace Tests
{
    [Collection("api")]
    public class UcFaturaTests
    {
        private const string U = "/api/Uc/";
        private readonly ApiFixture _f;

        public UcFaturaTests(ApiFixture f)
        {
            _f = f;
        }

        private static JsonElement J(string s) => JsonDocument.Parse(s).RootElement;

        private async Task<string> S(string q) => (await _f.Get(U + q)).Corpo;

        private async Task<JsonElement> G(string q) => J(await S(q));

        private async Task<JsonElement> P(string m, object b) => J((await _f.Post(U + m, b)).Corpo);

        /// <summary>
        /// Reads leituras{grupo}.{campo}; for example, grupo "Injecao" with campo
        /// "injetadoConvencional".
        /// </summary>
        private static decimal N(JsonElement e, string grupo, string campo) => e.GetProperty("leituras" + grupo).GetProperty(campo).GetDecimal();

        /// <summary>
        /// Builds a bill detail read from 2024-02-09 to 2024-03-10 whose reading fields hold 1 to
        /// 7, one value per field, so a returned number identifies its source column.
        /// </summary>
        private static DadosDetalheFatura D(int id, string g, int m, int irr, string s, string mg) => new DadosDetalheFatura
        {
            Id = id, Grupo = g, Modalidade = m, EnergiaIrrigacao = irr, LeituraSazonal = s, MicroGeracao = mg,
            DataLeituraAnterior = new DateTime(2024, 2, 9), DataLeitura = new DateTime(2024, 3, 10),
            LeituraAtualConvencional = 1, InjetadoNaPonta = 2, LeituraAtualGdFp = 3, DemandaNaPonta = 4, DemandaMaxima = 5, ConsumoIrrigante = 6, ConsumoBrancaNp = 7
        };

        /// <summary>
        /// Builds a consumer 3200 invoice worth 10, due on the 10th of the month that am encodes as
        /// yyyyMM; for example, 202311 gives 2023-11-10.
        /// </summary>
        private static FaturaUc F(int id, long uc, int am, decimal imp, DateTime? pago, bool restr = false, bool outra = false) => new FaturaUc
        {
            Id = id, CodigoUc = uc, CodigoConsumidor = 3200, AnoMes = am, Valor = 10, ValorImposto = imp,
            DataVencimento = new DateTime(am / 100, am % 100, 10), DataPagamento = pago, Restricao2Via = restr, Outra = outra
        };

        [Fact]
        public async Task DetalheFaturaPreencheAsLeiturasDoGrupoEModalidade()
        {
            const string Q = "RecuperaDetalhesFatura?codigoFatura=";
            // Two group B rows use modalities 1 and 2 with microgeneration "S"; two group A rows
            // use modality 4 and differ in LeituraSazonal and EnergiaIrrigacao.
            _f.Inserir(D(3101, "B", 1, 0, null, "S"), D(3102, "B", 2, 0, null, "S"), D(3103, "A", 4, 2, "A", "N"), D(3104, "A", 4, 1, "V", "N"));
            var b1 = await G(Q + 3101);
            Assert.Equal(new DateTime(2024, 3, 10), b1.GetProperty("dataLeitura").GetDateTime());
            Assert.Equal(1, N(b1, "ConsumoBtConvencional", "leituraAtualConvencional"));
            // With microgeneration, injetadoConvencional is filled from InjetadoNaPonta (2), while
            // the GD fora-ponta and branca readings stay 0 under modality 1.
            Assert.Equal(2, N(b1, "Injecao", "injetadoConvencional"));
            Assert.Equal(0, N(b1, "Injecao", "leituraAtualGdFp"));
            Assert.Equal(0, N(b1, "ConsumoBtBranca", "consumoBrancaNp"));
            var b2 = await G(Q + 3102);
            // Modality 2 fills the branca reading (7) and the GD fora-ponta reading (3).
            Assert.Equal(7, N(b2, "ConsumoBtBranca", "consumoBrancaNp"));
            Assert.Equal(3, N(b2, "Injecao", "leituraAtualGdFp"));
            var azul = await G(Q + 3103);
            // The "A" row fills only the azul group and the irrigante reading; without
            // microgeneration, the injection group stays 0.
            Assert.Equal(4, N(azul, "ConsumoAtAzul", "demandaNaPonta"));
            Assert.Equal(0, N(azul, "ConsumoAtVerde", "demandaMaxima"));
            Assert.Equal(6, N(azul, "ConsumoIrrigante", "consumoIrrigante"));
            Assert.Equal(0, N(azul, "Injecao", "injetadoConvencional"));
            var verde = await G(Q + 3104);
            // The "V" row fills the verde demand and leaves azul and irrigante at 0.
            Assert.Equal(5, N(verde, "ConsumoAtVerde", "demandaMaxima"));
            Assert.Equal(0, N(verde, "ConsumoAtAzul", "demandaNaPonta"));
            Assert.Equal(0, N(verde, "ConsumoIrrigante", "consumoIrrigante"));
        }

        [Fact]
        public async Task DesligamentosSaoTrocadosPorManobrasSoComEnvio1Agrupado()
        {
            // d is midnight two days ahead, so maneuvers ending at d + 1h and d + 8h report hours
            // 1 and 8.
            var d = DateTime.Today.AddDays(2);
            // Outage 3102 ended six days ago, so only 3101 is current; both are linked to UC 3101,
            // and only 3101 has maneuvers.
            _f.Inserir(
                new DadosDesligamentosProgramadosDTO { Id = 3101, DataHoraInicio = d, DataHoraFim = d.AddHours(8), Endereco = "Rua Alfa, 1", Observacao = "Poda" },
                new DadosDesligamentosProgramadosDTO { Id = 3102, DataHoraInicio = d.AddDays(-9), DataHoraFim = d.AddDays(-8), Endereco = "Rua Alfa, 2", Observacao = "Antigo" },
                new DesligamentoProgramadoUc { CodigoDesligamento = 3101, CodigoUc = 3101 },
                new DesligamentoProgramadoUc { CodigoDesligamento = 3102, CodigoUc = 3101 },
                new ManobraDesligamento { Id = 3101, CodigoDesligamento = 3101, DataHoraInicio = d, DataHoraFim = d.AddHours(1) },
                new ManobraDesligamento { Id = 3102, CodigoDesligamento = 3101, DataHoraInicio = d.AddHours(7), DataHoraFim = d.AddHours(8) });
            var corpo = new { codigoUc = 3101 };
            const string D1 = "RecuperarDesligamentosProgramados";
            // With no ParamEnvioDesligamento row, the outage itself is returned.
            var r = await P(D1, corpo);
            Assert.Equal(3101, r.EnumerateArray().Single().GetProperty("id").GetInt32());

            // FormaEnvioDesligamento 1 with grouping "S" makes the endpoint return the maneuvers
            // instead, each carrying the outage's address and note.
            _f.Inserir(new ParamEnvioDesligamento { Id = 3100, FormaEnvioDesligamento = 1, AgrupaEnvioDesligamento = "S" });
            r = await P(D1, corpo);
            Assert.Equal(new[] { 1, 8 }, r.EnumerateArray().Select(x => x.GetProperty("dataHoraFim").GetDateTime().Hour));
            Assert.All(r.EnumerateArray(), x => Assert.Equal("Rua Alfa, 1|Poda", x.GetProperty("endereco").GetString() + "|" + x.GetProperty("observacao").GetString()));

            _f.Ler(c => { c.Set<ParamEnvioDesligamento>().Find(3100).AgrupaEnvioDesligamento = "N"; return c.SaveChanges(); });
            r = await P(D1, corpo);
            // With grouping "N", the first entry ends at hour 8, which is the end of both the
            // outage and its last maneuver.
            Assert.Equal(8, r[0].GetProperty("dataHoraFim").GetDateTime().Hour);
            // Removing the parameter row restores the default behaviour for later calls on the
            // shared database.
            _f.Ler(c => { c.Remove(c.Set<ParamEnvioDesligamento>().Find(3100)); return c.SaveChanges(); });

            // The address search ignores case and matches part of the address; the past outage on
            // the same street is left out.
            r = await P(D1 + "PorEndereco", new { endereco = "rua ALFA" });
            Assert.Equal(3101, r.EnumerateArray().Single().GetProperty("id").GetInt32());
            // A blank address gives BadRequest.
            Assert.Equal(HttpStatusCode.BadRequest, (await _f.Post(U + D1 + "PorEndereco", new { endereco = " " })).Status);
        }

        [Fact]
        public async Task PreferenciasDaUcInseremEAtualizam()
        {
            _f.Inserir(new Consumidor { Id = 3100, Nome = "Ana" }, new Uc { Id = 3101, CodigoConsumidor = 3100 });
            // The first call inserts the preferences and the second updates the same UC; an
            // unknown UC is refused.
            Assert.Equal(HttpStatusCode.OK, (await _f.Post(U + "SalvarAvUc", new { codigoUc = 3101, faturaEmail = true, email = "a@x.br" })).Status);
            await _f.Post(U + "SalvarAvUc", new { codigoUc = 3101, faturaEmail = false, email = "b@x.br" });
            Assert.Equal(HttpStatusCode.BadRequest, (await _f.Post(U + "SalvarAvUc", new { codigoUc = 3999, faturaEmail = true })).Status);
            // Unknown UCs in the list are skipped, and the stored row holds the values from the
            // second call.
            var r = (await P("RecuperarAvUc", new[] { 3101L, 3999L })).EnumerateArray().Single();
            Assert.Equal("b@x.br", r.GetProperty("email").GetString());
            Assert.False(r.GetProperty("faturaEmail").GetBoolean());
        }

        [Fact]
        public async Task FaturasDaUcPorAnoPagasAbertasERestricao()
        {
            // UC 3201 has invoices paid in 2023 and 2024, one unpaid invoice with a second-copy
            // restriction and one unpaid "outra" invoice from 2022; UC 3202 of the same consumer
            // has one paid invoice.
            _f.Inserir(new Consumidor { Id = 3200, Nome = "Bia" }, new Uc { Id = 3201, CodigoConsumidor = 3200 }, new Uc { Id = 3202, CodigoConsumidor = 3200 },
                F(3201, 3201, 202311, 0, new DateTime(2023, 12, 8)), F(3202, 3201, 202401, 1, new DateTime(2024, 2, 15)),
                F(3203, 3201, 202402, 2, null, restr: true), F(3204, 3201, 202205, 3, null, outra: true), F(3205, 3202, 202402, 0, new DateTime(2024, 3, 1)));
            const string q = "?codigoUc=3201&codigoConsumidor=3200";
            // The last paid invoice of UC 3201 is 3202, paid 2024-02-15; 3205 was paid later but
            // belongs to UC 3202.
            Assert.Equal(3202, (await G("RecuperarUltimaFaturaPagaUc" + q)).GetProperty("codigoFatura").GetInt32());
            // Invoices come newest first by AnoMes, and the "outra" invoice 3204 is never listed,
            // with or without the year filter.
            Assert.Equal("[3203,3202]", Ids(await S("RecuperarFaturasPorAno" + q + "&ano=2024")));
            Assert.Equal("[3203,3202,3201]", Ids(await S("RecuperarFaturasPorAno" + q)));
            // 2022 appears only on the "outra" invoice, and 2023 is left out of the tax years
            // because its only invoice has ValorImposto 0.
            Assert.Equal("[2024,2023]", await S("RecuperarAnosComFatura?codigoUc=3201"));
            Assert.Equal("[2024]", await S("RecuperarAnosComImposto?codigoUc=3201"));
            // Consumer 3200 has open invoices only on UC 3201.
            Assert.Equal("[3201]", await S("BuscaAvisosComFaturasAbertas?codigoConsumidor=3200"));
            var v = "VerificarRestricao2ViaFatura" + q + "&codigoFatura=";
            // 3202 has no restriction and 3203 has Restricao2Via set; 3205 belongs to UC 3202
            // while the query names UC 3201, and it is reported as restricted as well.
            Assert.Equal("false|true|true", await S(v + 3202) + "|" + await S(v + 3203) + "|" + await S(v + 3205));
        }

        /// <summary>
        /// Turns a list of invoices into a bracketed list of their codigoFatura values, in response
        /// order.
        /// </summary>
        private static string Ids(string corpo) => "[" + string.Join(",", J(corpo).EnumerateArray().Select(x => x.GetProperty("codigoFatura").GetInt32())) + "]";

        [Fact]
        public async Task OutraFaturaTemLinhaDigitavelComDigitosEZeroFiscal()
        {
            // Only 3301 is marked Outra; 3302 of the same UC is an ordinary invoice.
            _f.Inserir(new FaturaUc { Id = 3301, CodigoUc = 3301, Valor = 45.50m, DataVencimento = new DateTime(2024, 4, 20), Outra = true },
                new FaturaUc { Id = 3302, CodigoUc = 3301, Valor = 1, DataVencimento = new DateTime(2024, 4, 20) });
            const string linha = "836100000006455000012027404200000002000000033019";
            // Both endpoints must return the same digit line for the Outra invoice.
            Assert.Equal(linha, (await G("GerarCodigoDeBarra?codigoSequencial=3301")).GetProperty("linhaDigitavel").GetString());
            var r = await G("RecuperarOutraFatura?codigoSequencial=3301");
            Assert.Equal(linha, r.GetProperty("linhaDigitavel").GetString());
            // With no fiscal number stored, the formatted number is all zeros.
            Assert.Equal("000.000.000", r.GetProperty("numeroFiscalStr").GetString());
            Assert.Equal(45.50m, r.GetProperty("valor").GetDecimal());
            // An ordinary invoice is not served as Outra, and an unknown code has no barcode.
            Assert.Equal(HttpStatusCode.BadRequest, (await _f.Get(U + "RecuperarOutraFatura?codigoSequencial=3302")).Status);
            Assert.Equal(HttpStatusCode.BadRequest, (await _f.Get(U + "GerarCodigoDeBarra?codigoSequencial=3999")).Status);
        }

        [Fact]
        public async Task AnexoChegaAPastaDoServicoDeDocumentos()
        {
            // A random suffix gives each run its own file name.
            var nome = "uc3000-" + Guid.NewGuid().ToString("N");
            var arq = Path.Combine("/var/tmp/seldavio-docs", nome + ".pdf");
            // The bytes 37, 80, 68, 70 are the ASCII text "%PDF", which the file on disk must hold
            // unchanged.
            var r = await _f.Post(U + "InserirDocsServicos", new { codigoAtendimento = 3001, titulo = "Conta", nomeArquivo = nome + ".pdf", foto = new byte[] { 37, 80, 68, 70 } });
            Assert.Equal(HttpStatusCode.OK, r.Status);
            Assert.Equal("%PDF", File.ReadAllText(arq));
            // A .json file beside the attachment records atendimento 3001.
            Assert.Contains("3001", File.ReadAllText(arq + ".json"));
            File.Delete(arq);
            File.Delete(arq + ".json");
            // An empty file name gives BadRequest.
            Assert.Equal(HttpStatusCode.BadRequest, (await _f.Post(U + "InserirDocsServicos", new { codigoAtendimento = 3001, nomeArquivo = "", foto = new byte[] { 1 } })).Status);
        }
    }
}
