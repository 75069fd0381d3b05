/*
 * Boots an ASP.NET Core API on PostgreSQL that wires services by reflection and publishes each
 * method of every IAplic* interface as an endpoint. At startup it registers the concrete classes
 * of the IAplicUsuario, Usuario and Contexto assemblies against their own non-generic interfaces.
 * It then builds the app, creates the schema if it is absent and runs an optional SQL script. Each
 * request goes through Invocar, which builds arguments from the query string or the JSON body,
 * resolves the service in the request scope and calls the method. It answers with JSON, an empty
 * 200, or the error message as a 400.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Aplicacao.Usuarios;
using Dominio.Usuarios;
using Infra;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Seldavio.NetCore.Domain.Base.Interfaces;

// Must run before Npgsql is first used; it keeps the legacy DateTime-to-timestamp mapping, so
// DateTime values of any Kind are written.
AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
var builder = WebApplication.CreateBuilder(args);

builder.Services.AddDbContext<Contexto>(o => o.UseNpgsql(builder.Configuration.GetConnectionString("BANCOE2")));
// Resolves to the request's own scoped Contexto, so a unit of work commits the same changes the
// repositories tracked.
builder.Services.AddScoped<IUnitOfWork>(s => s.GetRequiredService<Contexto>());
builder.Services.AddHttpContextAccessor();

// Every repository, service, mapper and validator is registered, scoped, for the project's own interfaces.
var assemblies = new[] { typeof(IAplicUsuario).Assembly, typeof(Usuario).Assembly, typeof(Contexto).Assembly };
foreach (var tipo in assemblies.SelectMany(a => a.GetTypes()).Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition))
{
    // A repository implementing IRepUc is registered as IRepUc only; its inherited
    // IRepositorioBase<Uc> is skipped because it is generic and comes from another assembly.
    foreach (var contrato in tipo.GetInterfaces().Where(i => assemblies.Contains(i.Assembly) && !i.IsGenericType))
        builder.Services.AddScoped(contrato, tipo);
}

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    var contexto = scope.ServiceProvider.GetRequiredService<Contexto>();
    // Creates the database and tables only when the database is missing; an existing schema is
    // left unchanged.
    contexto.Database.EnsureCreated();
    // Rows that point the program at this machine's services (sign-in and document stand-ins).
    var configuracao = Path.Combine(app.Environment.ContentRootPath, "configuracao.sql");
    if (File.Exists(configuracao))
        contexto.Database.ExecuteSqlRaw(File.ReadAllText(configuracao));
}

var json = new JsonSerializerOptions(JsonSerializerDefaults.Web) { ReferenceHandler = ReferenceHandler.IgnoreCycles };

// One endpoint per method of each IAplic* interface: GET with query values for plain arguments, POST with a JSON body otherwise.
foreach (var servico in typeof(IAplicUsuario).Assembly.GetTypes().Where(t => t.IsInterface && t.Name.StartsWith("IAplic")))
{
    foreach (var metodo in servico.GetMethods())
    {
        // A method with no parameters passes All trivially, so it becomes GET.
        var verbo = metodo.GetParameters().All(p => Simples(p.ParameterType)) ? "GET" : "POST";
        app.MapMethods($"/api/{servico.Name.Substring(6)}/{metodo.Name}", new[] { verbo },
            new Func<HttpContext, Task<IResult>>(contexto => Invocar(contexto, servico, metodo, json)));
    }
}

app.Run();

static bool Simples(Type tipo)
{
    tipo = Nullable.GetUnderlyingType(tipo) ?? tipo;
    return tipo.IsPrimitive || tipo.IsEnum || tipo == typeof(string) || tipo == typeof(decimal) || tipo == typeof(Guid) || tipo == typeof(DateTime);
}

static async Task<IResult> Invocar(HttpContext contexto, Type servico, MethodInfo metodo, JsonSerializerOptions json)
{
    try
    {
        var argumentos = new List<object>();
        foreach (var parametro in metodo.GetParameters())
        {
            // When a query value is missing, the argument gets its type's default: 0 for int, null
            // for int? or string.
            if (!Simples(parametro.ParameterType))
                argumentos.Add(await JsonSerializer.DeserializeAsync(contexto.Request.Body, parametro.ParameterType, json));
            else if (string.IsNullOrEmpty(contexto.Request.Query[parametro.Name]))
                argumentos.Add(parametro.ParameterType.IsValueType ? Activator.CreateInstance(parametro.ParameterType) : null);
            else
                argumentos.Add(TypeDescriptor.GetConverter(parametro.ParameterType).ConvertFromInvariantString(contexto.Request.Query[parametro.Name]));
        }
        var retorno = metodo.Invoke(contexto.RequestServices.GetRequiredService(servico), argumentos.ToArray());
        return metodo.ReturnType == typeof(void) ? Results.Ok() : Results.Json(retorno, json);
    }
    catch (Exception ex)
    {
        // Unwraps the invoked method's own exception, so its message is returned instead of the
        // reflection wrapper's text.
        var erro = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
        return Results.Text(erro.Message, "text/plain", null, StatusCodes.Status400BadRequest);
    }
}

public partial class Program { }
