using System;
using System.Collections.Generic;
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
        private static readonly HttpClient _httpClient = new HttpClient();

        /// <summary>
        /// Posts the agency key and the connection string (SC) to urlApiSeldavio + "api/Token" and
        /// returns the access_token of the answer; throws when the service refuses.
        /// </summary>
        public static string RecuperarTokenSeldavio(AutenticacaoExternaAgencia autenticacao, string urlApiSeldavio, string connectionString)
        {
            var formulario = new Dictionary<string, string>
            {
                { "grant_type", "client_credentials" },
                { "client_id", autenticacao.Agencia },
                { "client_secret", autenticacao.Chave },
                { "SC", connectionString ?? "" }
            };

            var resposta = _httpClient.PostAsync(urlApiSeldavio + "api/Token", new FormUrlEncodedContent(formulario)).Result;

            if (!resposta.IsSuccessStatusCode)
                throw new Exception("A API Seldavio recusou a autenticação da agência (HTTP " + (int)resposta.StatusCode + ").");

            using (var json = JsonDocument.Parse(resposta.Content.ReadAsStringAsync().Result))
            {
                return json.RootElement.GetProperty("access_token").GetString();
            }
        }
    }
}
