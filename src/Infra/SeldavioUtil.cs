using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using Dominio.ModuloGeral;

namespace Aplicacao.Infra
{
    /// <summary>
    /// Asks the sign-in service for an access token with the agency key (client credentials).
    /// </summary>
    public static class SeldavioUtil
    {
        private static readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>
        /// Posts the agency key and the connection string (SC) to urlApiSeldavio + "api/Token" and
        /// returns the access_token of the answer. Throws when the URL or key is missing, or when
        /// the service refuses or cannot be reached.
        /// </summary>
        public static string RecuperarTokenSeldavio(AutenticacaoExternaAgencia autenticacao, string urlApiSeldavio, string connectionString)
        {
            if (string.IsNullOrWhiteSpace(urlApiSeldavio))
                throw new Exception("URL da API Seldavio não configurada.");

            if (autenticacao == null || string.IsNullOrWhiteSpace(autenticacao.Agencia) || string.IsNullOrWhiteSpace(autenticacao.Chave))
                throw new Exception("Chave de autenticação externa da agência não configurada.");

            if (!urlApiSeldavio.EndsWith("/"))
                urlApiSeldavio += "/";

            var formulario = new Dictionary<string, string>
            {
                { "grant_type", "client_credentials" },
                { "client_id", autenticacao.Agencia },
                { "client_secret", autenticacao.Chave },
                { "SC", connectionString ?? "" }
            };

            string conteudo;
            HttpResponseMessage resposta;
            try
            {
                var requisicao = new HttpRequestMessage(HttpMethod.Post, urlApiSeldavio + "api/Token")
                {
                    Content = new FormUrlEncodedContent(formulario)
                };
                resposta = _httpClient.Send(requisicao);
                using (var leitor = new StreamReader(resposta.Content.ReadAsStream()))
                {
                    conteudo = leitor.ReadToEnd();
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is System.Threading.Tasks.TaskCanceledException || ex is UriFormatException || ex is InvalidOperationException)
            {
                throw new Exception("Não foi possível conectar à API Seldavio para obter o token de acesso: " + ex.Message);
            }

            if (!resposta.IsSuccessStatusCode)
                throw new Exception("A API Seldavio recusou a autenticação da agência (HTTP " + (int)resposta.StatusCode + ").");

            string token = null;
            try
            {
                using (var json = JsonDocument.Parse(conteudo))
                {
                    if (json.RootElement.ValueKind == JsonValueKind.Object
                        && json.RootElement.TryGetProperty("access_token", out JsonElement elemento)
                        && elemento.ValueKind == JsonValueKind.String)
                    {
                        token = elemento.GetString();
                    }
                }
            }
            catch (JsonException)
            {
                token = null;
            }

            if (string.IsNullOrWhiteSpace(token))
                throw new Exception("A API Seldavio não retornou um token de acesso válido.");

            return token;
        }
    }
}
