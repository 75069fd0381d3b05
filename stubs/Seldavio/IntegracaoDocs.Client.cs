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
            if (authorization == null || !authorization.StartsWith("Bearer ") || authorization.Substring(7).Trim() == "")
            {
                throw new Exception("Integração de documentos: autorização ausente ou inválida (esperado \"Bearer <token>\").");
            }

            var pasta = new Uri(_url).LocalPath;
            var arquivo = Path.Combine(pasta, Path.GetFileName(dto.NomeArquivo));
            Directory.CreateDirectory(pasta);
            File.WriteAllBytes(arquivo, dto.Arquivo);
            File.WriteAllText(arquivo + ".json", JsonSerializer.Serialize(new { dto.Titulo, dto.Origem, dto.CodigoOrigem, dto.CodigoSistema, dto.Processos }));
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
