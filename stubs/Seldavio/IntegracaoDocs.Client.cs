// Stand-in for the maker's document service client: stores each document under the folder its file: URL names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Seldavio.E2.IntegracaoDocs.Client.DTOs;

namespace Seldavio.E2.IntegracaoDocs.Client
{
    public class IntegracaoDocsClient
    {
        private readonly string _url;

        public IntegracaoDocsClient(string url)
        {
            _url = url;
        }

        public void Inserir(string authorization, InserirAnexoDTO dto)
        {
            const string prefixo = "Bearer ";
            if (authorization == null
                || !authorization.StartsWith(prefixo, StringComparison.Ordinal)
                || string.IsNullOrWhiteSpace(authorization.Substring(prefixo.Length)))
            {
                throw new Exception("Integração de documentos: autorização ausente ou inválida (esperado \"Bearer <token>\").");
            }

            if (dto == null)
            {
                throw new Exception("Integração de documentos: nenhum documento informado.");
            }

            if (dto.Arquivo == null)
            {
                throw new Exception("Integração de documentos: arquivo não informado.");
            }

            string nomeArquivo = Path.GetFileName(dto.NomeArquivo ?? string.Empty);
            if (string.IsNullOrWhiteSpace(nomeArquivo) || nomeArquivo == "." || nomeArquivo == "..")
            {
                throw new Exception("Integração de documentos: nome do arquivo inválido.");
            }

            string pasta = RecuperarPasta();
            Directory.CreateDirectory(pasta);

            File.WriteAllBytes(Path.Combine(pasta, nomeArquivo), dto.Arquivo);

            var processos = new List<Dictionary<string, object>>();
            if (dto.Processos != null)
            {
                foreach (var processo in dto.Processos)
                {
                    processos.Add(new Dictionary<string, object>
                    {
                        { "Tabela", processo.Tabela },
                        { "Coluna", processo.Coluna },
                        { "DadoNumerico", processo.DadoNumerico }
                    });
                }
            }

            var dados = new Dictionary<string, object>
            {
                { "Titulo", dto.Titulo },
                { "Origem", dto.Origem },
                { "CodigoOrigem", dto.CodigoOrigem },
                { "CodigoSistema", dto.CodigoSistema },
                { "Processos", processos }
            };

            string json = JsonSerializer.Serialize(dados, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(Path.Combine(pasta, nomeArquivo + ".json"), json);
        }

        private string RecuperarPasta()
        {
            Uri uri;
            if (string.IsNullOrWhiteSpace(_url)
                || !Uri.TryCreate(_url, UriKind.Absolute, out uri)
                || !uri.IsFile)
            {
                throw new Exception("Integração de documentos: este serviço substituto só atende pastas file: (URL recebida: " + _url + ").");
            }

            return uri.LocalPath;
        }
    }
}

namespace Seldavio.E2.IntegracaoDocs.Client.DTOs
{
    public class InserirAnexoDTO
    {
        public byte[] Arquivo { get; set; }
        public int CodigoOrigem { get; set; }
        public int CodigoSistema { get; set; }
        public string NomeArquivo { get; set; }
        public int Origem { get; set; }
        public List<AnexoProcessoDTO> Processos { get; set; }
        public string Titulo { get; set; }
    }

    public class AnexoProcessoDTO
    {
        public string Coluna { get; set; }
        public string Tabela { get; set; }
        public long? DadoNumerico { get; set; }
    }
}
