/*
 * Starts the whole API in memory for tests, with its BANCOE2 connection string pointed at a
 * database whose name is new for each fixture instance. Tests seed and inspect rows through the
 * app's own Contexto, each time in a fresh DI scope, and call endpoints with a new test client per
 * request. ApiCollection makes every test class marked [Collection("api")] share one instance, so
 * all their rows land in the same database. DisposeAsync stops the host and then drops that
 * database.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Infra;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Hosts the API on a fresh PostgreSQL database for the whole test run; tests call it as a caller would.
    /// </summary>
    public class ApiFixture : WebApplicationFactory<Program>
    {
        private const string Servidor = "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres";
        /// <summary>
        /// "N" gives 32 lowercase hex digits with no hyphens, so the name needs no quoting as a
        /// PostgreSQL identifier and the DROP below can splice it in as is.
        /// </summary>
        private readonly string _banco = "teste_" + Guid.NewGuid().ToString("N");

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            // UseSetting overrides the configuration key the app reads, so the app's Contexto
            // connects to the per-run database and not to the configured one.
            builder.UseSetting("ConnectionStrings:BANCOE2", $"{Servidor};Database={_banco}");
            // The test server gives a request no remote address; a caller over the network has one.
            builder.ConfigureServices(s => s.AddTransient<IStartupFilter, IpDoChamador>());
        }

        /// <summary>
        /// Each call saves in its own scope and context. AddRange also adds related objects set on
        /// navigation properties, as when a Uc carries a new Consumidor.
        /// </summary>
        public void Inserir(params object[] linhas)
        {
            using var scope = Services.CreateScope();
            var contexto = scope.ServiceProvider.GetRequiredService<Contexto>();
            contexto.AddRange(linhas);
            contexto.SaveChanges();
        }

        /// <summary>
        /// The query runs while the scope is alive and must finish its work inside (ToArray,
        /// Single, Find, SaveChanges); a deferred IQueryable returned from here would reach a
        /// disposed context. Tests also use it to change rows and save.
        /// </summary>
        public T Ler<T>(Func<Contexto, T> consulta)
        {
            using var scope = Services.CreateScope();
            return consulta(scope.ServiceProvider.GetRequiredService<Contexto>());
        }

        public async Task<(HttpStatusCode Status, string Corpo)> Get(string url)
        {
            var resposta = await CreateClient().GetAsync(url);
            return (resposta.StatusCode, await resposta.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// PostAsJsonAsync uses the web serializer defaults. The raw body is returned with the
        /// status so tests can compare both in one tuple.
        /// </summary>
        public async Task<(HttpStatusCode Status, string Corpo)> Post(string url, object corpo)
        {
            var resposta = await CreateClient().PostAsJsonAsync(url, corpo);
            return (resposta.StatusCode, await resposta.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// The order matters. Stopping the host first releases the app's connections, and
        /// ClearAllPools closes idle pooled ones. The drop runs from a connection that names no
        /// database, because PostgreSQL cannot drop the database a session is connected to. WITH
        /// (FORCE) ends any sessions still open.
        /// </summary>
        public override async ValueTask DisposeAsync()
        {
            await base.DisposeAsync();
            NpgsqlConnection.ClearAllPools();
            using var conexao = new NpgsqlConnection(Servidor);
            conexao.Open();
            using var comando = new NpgsqlCommand($"DROP DATABASE IF EXISTS {_banco} WITH (FORCE)", conexao);
            comando.ExecuteNonQuery();
        }

        /// <summary>
        /// Registering the middleware before calling next(app) puts it ahead of every middleware in
        /// the app. ??= only fills in a missing address, so a real one is kept.
        /// </summary>
        private class IpDoChamador : IStartupFilter
        {
            public Action<IApplicationBuilder> Configure(Action<IApplicationBuilder> next)
            {
                return app =>
                {
                    app.Use((contexto, proximo) =>
                    {
                        contexto.Connection.RemoteIpAddress ??= IPAddress.Loopback;
                        return proximo(contexto);
                    });
                    next(app);
                };
            }
        }
    }

    /// <summary>
    /// xUnit gives every class in this collection the same ApiFixture and does not run those
    /// classes in parallel with each other.
    /// </summary>
    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<ApiFixture>
    {
    }
}
