/*
 * Integration tests that drive the user API over HTTP through a shared fixture, which seeds rows
 * with Inserir, sends requests with Get and Post, and reads the data store with Ler to check side
 * effects. Each test seeds its own accounts, consumers and units with distinct emails and codes,
 * calls the endpoints in the order a client would, and then asserts on status codes, message texts
 * or parsed JSON bodies. The small helpers turn response bodies into tokens, IDs and sorted unit
 * lists, so assertions do not depend on the order of the JSON.
 */
using System;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using Aplicacao.Usuarios;
using Dominio.Infra;
using Dominio.ModuloGeral;
using Dominio.Usuarios;
using Xunit;
using static System.Net.HttpStatusCode;
using static Dominio.Usuarios.EnumValidacaoToken;

namespace Tests
{
    /// <summary>
    /// Classes in the same xUnit collection are never run in parallel, so these tests do not race
    /// other classes that share this API fixture.
    /// </summary>
    [Collection("api")]
    public class UsuarioTests
    {
        /// <summary>
        /// Base route that every endpoint name below is appended to.
        /// </summary>
        private const string U = "/api/Usuario/";
        private readonly ApiFixture _api;

        public UsuarioTests(ApiFixture api)
        {
            _api = api;
        }

        private static JsonElement Json(string corpo) => JsonDocument.Parse(corpo).RootElement;

        private static string Token(string corpo) => Json(corpo).GetProperty("token").GetString();

        /// <summary>
        /// Sorts the unit codes in ascending order, so comparisons with the expected arrays ignore
        /// the order the server returns them in.
        /// </summary>
        private static long[] Ucs(string corpo) => Json(corpo).GetProperty("listaUc").EnumerateArray().Select(x => x.GetInt64()).OrderBy(x => x).ToArray();

        /// <summary>
        /// The same field takes either an email or a CPF/CNPJ, so the tests log in with both.
        /// </summary>
        private Task<(HttpStatusCode Status, string Corpo)> Login(string login, string senha) =>
            _api.Post(U + "Autenticar", new { emailInscricao = login, senha });

        private Task<(HttpStatusCode Status, string Corpo)> GerarToken(string email, EnumValidacaoToken tipo) =>
            _api.Post(U + "GerarTokenEmail", new { email, tipoVerificacao = tipo });

        /// <summary>
        /// Builds a user row to insert straight into the store, bypassing registration. The
        /// password hash is always for "Senha-u1". When verificado is null, EmailVerificado falls
        /// back to "N" and no token is stored; otherwise the token is the new id followed by
        /// colon-separated fields.
        /// </summary>
        private static Usuario Conta(string email, string cpf, bool ativo, string verificado)
        {
            var id = Guid.NewGuid();
            return new Usuario
            {
                Id = id, Nome = "U1", Email = email, Inscricao = cpf, Ativo = ativo ? EnumSimNao.Sim : EnumSimNao.Nao, EmailVerificado = verificado ?? "N",
                Senha = new HasherUsuario().HashPassword(null, "Senha-u1"), AceitePoliticaPrivacidade = "N",
                TokenVerificacaoEmail = verificado == null ? null : id + ":VerificarEmail:20300101000000:111111"
            };
        }

        [Fact]
        public async Task CadastroVerificacaoELogin()
        {
            // The expected units are 1001 and 1002 from the consumer, 1003 from the added entry
            // with status Sim, and 1005 from the old-unit table; 1004 is left out because its
            // status is Nao.
            _api.Inserir(new Consumidor { Id = 1001, Inscricao = "1001001" },
                new Uc { Id = 1001, CodigoConsumidor = 1001 }, new Uc { Id = 1002, CodigoConsumidor = 1001 },
                new CrmUcAdd { Id = 1001, InscricaoUsuario = "1001001", CodigoUcAdd = 1003, Status = EnumSimNaoNulo.Sim },
                new CrmUcAdd { Id = 1002, InscricaoUsuario = "1001001", CodigoUcAdd = 1004, Status = EnumSimNaoNulo.Nao },
                new UcAntigaConsumidor { Inscricao = "1001001", CodigoUc = 1005 });

            var c = await _api.Post(U + "Inserir", N("Ana", "a.u1@t", "100.10-01", "S-u1"));
            Assert.Equal(OK, c.Status);
            Assert.Equal(new long[] { 1001, 1002, 1003, 1005 }, Ucs(c.Corpo));
            var id = Json(c.Corpo).GetProperty("id").GetGuid();
            // A new registration cannot log in until its email is verified.
            Assert.Equal("Usuário inativo.", (await Login("a.u1@t", "S-u1")).Corpo);

            // The token is requested by CPF/CNPJ rather than email, and the tampered copy keeps
            // everything except its last six characters.
            var t = Token((await GerarToken("1001001", VerificarEmail)).Corpo);
            var errado = await _api.Post(U + "ValidarTokenEmail", new { token = t[..^6] + "abcdef", tipoVerificacao = 1 });
            Assert.Equal(BadRequest, errado.Status);
            Assert.Equal(OK, (await _api.Post(U + "ValidarTokenEmail", new { token = t, tipoVerificacao = 1 })).Status);

            var l = await Login("a.u1@t", "S-u1");
            Assert.Equal(OK, l.Status);
            Assert.Equal(new long[] { 1001, 1002, 1003, 1005 }, Ucs(l.Corpo));
            Assert.Equal(OK, (await Login("1001001", "S-u1")).Status);
            Assert.Equal("Senha incorreta.", (await Login("1001001", "S-u2")).Corpo);

            // Only the two successful logins count; the rejected ones before verification and with
            // the wrong password are expected to write no log row.
            var logs = _api.Ler(x => x.Set<LogConexao>().Where(g => g.CodigoAvUsuario == id).ToList());
            Assert.Equal(2, logs.Count);
            Assert.All(logs, g => Assert.Equal(("127.0.0.1", Environment.MachineName, "LOGIN"), (g.IP, g.Maquina, g.Observacao)));
        }

        [Fact]
        public async Task LoginRecusado()
        {
            // An active account whose email is not verified must be refused by both password login
            // and social login.
            _api.Inserir(Conta("nv.u1@t", "1001002", true, "N"));
            Assert.Equal("Usuário não encontrado.", (await Login("ninguem.u1@t", "S")).Corpo);
            Assert.Equal("E-mail não verificado.", (await Login("nv.u1@t", "Senha-u1")).Corpo);
            Assert.Equal("E-mail não verificado.", (await _api.Post(U + "AutenticarSocial", new { emailInscricao = "1001002" })).Corpo);
        }

        private static object N(string nome, string email, string inscricao, string senha) => new { nome, email, inscricao, senha };

        [Fact]
        public async Task ValidadorDoCadastro()
        {
            _api.Inserir(Conta("ativo.u1@t", "1001003", true, "S"),
                Conta("inativo.u1@t", "1001004", false, null));
            // Each case breaks one rule and is matched only by the end of the message. The last
            // two show that duplicate checks ignore case, surrounding spaces and CPF punctuation:
            // " ATIVO.u1@t" collides with "ativo.u1@t", and "100.10-03" collides with "1001003".
            var casos = new[]
            {
                (N("", "n.u1@t", "1001005", "s"), "o nome."),
                (N("N", " ", "1001005", "s"), "o e-mail."),
                (N("N", "n.u1@t", "-", "s"), "o CPF/CNPJ."),
                (N("N", "n.u1@t", "1001005", ""), "a senha."),
                (N("N", " ATIVO.u1@t", "1001005", "s"), "este e-mail."),
                (N("N", "n.u1@t", "100.10-03", "s"), "este CPF/CNPJ."),
            };
            foreach (var (dto, msg) in casos)
            {
                Assert.EndsWith(msg, (await _api.Post(U + "Inserir", dto)).Corpo);
            }
            // Reusing the email and CPF of an inactive, unverified account is accepted.
            var ok = await _api.Post(U + "Inserir", N("N", "inativo.u1@t", "1001004", "s"));
            Assert.Equal(OK, ok.Status);
        }

        [Fact]
        public async Task RedefinicaoDeSenha()
        {
            _api.Inserir(Conta("rs.u1@t", "1001006", true, "S"));
            var t = Token((await GerarToken("rs.u1@t", RedefinirSenha)).Corpo);
            // Validation is by CPF/CNPJ, and a code that does not match is rejected with a
            // message.
            var c = await _api.Post(U + "ValidarCodigoRedefinicaoSenha", new { email = "1001006", codigo = "x" });
            Assert.Equal("Código de redefinição de senha inválido.", c.Corpo);
            // The code is the fourth colon-separated field of the token, and the response body is
            // a JSON string holding the token used to reset the password.
            c = await _api.Post(U + "ValidarCodigoRedefinicaoSenha", new { email = "1001006", codigo = t.Split(':')[3] });
            var dto = new { token = JsonSerializer.Deserialize<string>(c.Corpo), novaSenha = "Nova-u1" };
            Assert.Equal(OK, (await _api.Post(U + "RedefinirSenha", dto)).Status);
            // The second reset with the same token fails, so a reset token works only once.
            Assert.Equal(BadRequest, (await _api.Post(U + "RedefinirSenha", dto)).Status);
            Assert.Equal("Senha incorreta.", (await Login("rs.u1@t", "Senha-u1")).Corpo);
            Assert.Equal(OK, (await Login("rs.u1@t", "Nova-u1")).Status);
        }

        [Fact]
        public async Task AlteracaoDeEmail()
        {
            _api.Inserir(Conta("ae.u1@t", "1001007", true, "S"), Conta("outro.u1@t", "1001008", true, "S"));
            // A token of the password-reset type is generated only to check that it is rejected by
            // the email-change endpoint.
            var rs = Token((await GerarToken("ae.u1@t", RedefinirSenha)).Corpo);
            var t = Token((await GerarToken("ae.u1@t", AlterarEmail)).Corpo);
            Task<(HttpStatusCode Status, string Corpo)> Ae(string tk, string e) => _api.Post(U + "AlterarEmail", new { token = tk, novoEmail = e });
            Assert.Equal("Informe o novo e-mail.", (await Ae(t, "")).Corpo);
            // Changing to an email another account already uses gives BadRequest.
            Assert.Equal(BadRequest, (await Ae(t, "outro.u1@t")).Status);
            Assert.Equal(BadRequest, (await Ae(rs, "ae2.u1@t")).Status);
            Assert.Equal(OK, (await Ae(t, "ae2.u1@t")).Status);
            Assert.Equal(OK, (await Login("ae2.u1@t", "Senha-u1")).Status);
            // After the change, the old email no longer finds the account.
            Assert.Equal("Usuário não encontrado.", (await Login("ae.u1@t", "Senha-u1")).Corpo);
        }

        [Fact]
        public async Task SocialEChatBot()
        {
            _api.Inserir(Conta("so.u1@t", "1001009", true, "S"),
                new Consumidor { Id = 1003, Inscricao = "1001009" }, new Uc { Id = 1006, CodigoConsumidor = 1003 });
            var s = await _api.Post(U + "AutenticarSocial", new { emailInscricao = "so.u1@t" });
            Assert.Equal(new long[] { 1006 }, Ucs(s.Corpo));
            Assert.Equal(OK, (await _api.Post(U + "AutenticarChatBot", new { codigoUc = 1006, inscricao = "1001009" })).Status);
            // The chatbot accepts a unit only when it belongs to the consumer with the given
            // CPF/CNPJ, so the wrong CPF and the unknown unit 1999 each get their own message.
            Assert.Contains("com este CPF/CNPJ", (await _api.Post(U + "AutenticarChatBot", new { codigoUc = 1006, inscricao = "1001001" })).Corpo);
            Assert.Contains("a sua Unidade", (await _api.Post(U + "AutenticarChatBot", new { codigoUc = 1999, inscricao = "1001009" })).Corpo);
        }

        [Fact]
        public async Task AceitePoliticaPrivacidade()
        {
            _api.Inserir(Conta("pp.u1@t", "1001010", true, "S"));
            // The lookup matches the email regardless of case, and the value comes back as a JSON
            // string, hence the quotes.
            Assert.Equal("\"N\"", (await _api.Get(U + "RecuperarAceitePoliticaPrivacidade?emailInscricao=PP.u1@t")).Corpo);
            // The update finds the same account by its formatted CPF.
            await _api.Post(U + "AtualizarAceitePoliticaPrivacidade", new { emailInscricao = "100.10-10", aceitePoliticaPrivacidade = "S" });
            Assert.Equal("\"S\"", (await _api.Get(U + "RecuperarAceitePoliticaPrivacidade?emailInscricao=pp.u1@t")).Corpo);
            // An unknown email gives BadRequest instead of a default value.
            Assert.Equal(BadRequest, (await _api.Get(U + "RecuperarAceitePoliticaPrivacidade?emailInscricao=x.u1@t")).Status);
        }

        [Fact]
        public async Task CadastrosRepetidosEListaDeUcs()
        {
            var ativo = Conta("dup.u1@t", "1001011", true, "S");
            // Two accounts share one email and CPF: an active, verified one and an inactive,
            // unverified one, both with stored tokens.
            var velho = Conta("dup.u1@t", "1001011", false, "N");
            _api.Inserir(ativo, velho, new Consumidor { Id = 1004, Inscricao = "1001011" }, new Uc { Id = 1007, CodigoConsumidor = 1004 });
            var l = await _api.Post(U + "RecuperarListaDeUcs", new { inscricao = "1001011" });
            Assert.Equal("[1007]", l.Corpo);
            // Given the active account's id, the endpoint returns the other registration with the
            // same data as the first array element.
            var o = await _api.Post(U + "OutrosCadastros", new { id = ativo.Id, email = "dup.u1@t", inscricao = "1001011" });
            Assert.Equal(velho.Id, Json(o.Corpo)[0].GetProperty("id").GetGuid());
            // A verification token is refused while a valid registration with that email already
            // exists.
            Assert.Contains("Já existe um cadastro válido", (await GerarToken("dup.u1@t", VerificarEmail)).Corpo);

            // Removing by the active account's token is expected to clear the token on the
            // duplicate row only, as the next two asserts check.
            await _api.Post(U + "RemoveTokenEmail", new { token = ativo.TokenVerificacaoEmail, tipoVerificacao = 1 });
            Assert.Null(_api.Ler(x => x.Set<Usuario>().Find(velho.Id).TokenVerificacaoEmail));
            Assert.NotNull(_api.Ler(x => x.Set<Usuario>().Find(ativo.Id).TokenVerificacaoEmail));
        }

        [Fact]
        public async Task LinksEConsumidorPorInscricao()
        {
            _api.Inserir(new Consumidor { Id = 1005, Inscricao = "1001012" });
            Assert.Contains("entenda-sua-conta", (await _api.Get(U + "RecuperarUrlEntendaSuaConta")).Corpo);
            Assert.Contains("politica-de-privacidade", (await _api.Get(U + "RecuperarUrlPoliticasPrivacidade")).Corpo);
            Assert.Equal("true", (await _api.Get(U + "ExisteConsumidorPorInscricao?inscricao=1001012")).Corpo);
            Assert.Equal("false", (await _api.Get(U + "ExisteConsumidorPorInscricao?inscricao=1001013")).Corpo);
            // Leaving out the inscricao query parameter gives BadRequest.
            Assert.Equal(BadRequest, (await _api.Get(U + "ExisteConsumidorPorInscricao")).Status);
        }

        [Fact]
        public async Task RecuperarERemover()
        {
            var c = Conta("rr.u1@t", "1001014", true, "S");
            _api.Inserir(c);
            Assert.Equal("rr.u1@t", Json((await _api.Get(U + "Recuperar?id=" + c.Id)).Corpo).GetProperty("email").GetString());
            // Removal is done with a GET request, and the next Recuperar returns the not-found
            // message instead of the account.
            Assert.Equal(OK, (await _api.Get(U + "Remover?id=" + c.Id)).Status);
            Assert.Equal("Usuário não encontrado.", (await _api.Get(U + "Recuperar?id=" + c.Id)).Corpo);
        }

        [Fact]
        public async Task SalvarLogConexao()
        {
            var id = Guid.NewGuid();
            // The user-route GET builds the observation text itself from tipo, segundaViaRapida
            // and codigoUc, and records the request's loopback IP and this machine's name.
            await _api.Get($"{U}SalvarLogConexao?codigoAvUsuario={id}&tipo=Login&segundaViaRapida=true&codigoUc=1008");
            await _api.Post("/api/LogConexao/SalvarLogConexao", new { tipo = 1, observacao = "APP u1", ip = "10.0.0.7", maquina = "m-u1", codigoAvUsuario = id });
            // Ordering by Id puts the rows in insertion order, so the GET row comes before the
            // POST row, which stores its IP, machine and observation exactly as sent.
            var logs = _api.Ler(x => x.Set<LogConexao>().Where(g => g.CodigoAvUsuario == id).OrderBy(g => g.Id)
                .Select(g => g.Observacao + "|" + g.IP + "|" + g.Maquina).ToList());
            Assert.Equal(new[] { "LOGIN - 2ª VIA RÁPIDA UC 1008|127.0.0.1|" + Environment.MachineName, "APP u1|10.0.0.7|m-u1" }, logs);
        }
    }
}
