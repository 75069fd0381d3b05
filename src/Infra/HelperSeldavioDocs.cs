/*
 * Prepares uploads for the document-integration client. It reads an uploaded file into bytes,
 * builds the client from a configured system URL, and assembles the DTOs the client expects. The
 * helpers chain together: the bytes feed MontarDtoAnexoDocs, and that result plus a list of
 * AnexoProcessoDTO links to a process or atendimento row feeds MontarDtoInserirDocumento.
 */
using Dominio.ModuloGeral;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Seldavio.E2.IntegracaoDocs.Client;
using Seldavio.E2.IntegracaoDocs.Client.DTOs;

namespace Aplicacao.Infra
{
    public class HelperSeldavioDocs
    {
        private readonly IRepUseSistemas _repUseSistemas;

        public HelperSeldavioDocs(IRepUseSistemas repUseSistemas)
        {
            _repUseSistemas = repUseSistemas;
        }

        public byte[] ConvertIFormFileToByteArray(IFormFile file)
        {
           
            // An empty upload throws instead of returning an empty array; otherwise the whole
            // stream is copied into memory.
            if (file.Length > 0)
            {
                var ms = new MemoryStream();
                file.CopyTo(ms);
                return ms.ToArray();
            }
            else
            {
                throw new Exception("Arquivo inválido");
            }    
        }

        public IntegracaoDocsClient CriarIntegracaoDocs()
        {

            // The integration URL comes from the system row with this fixed id; if no such row
            // exists, the service is treated as not configured.
            var useSistemaIntegracaoDocs = _repUseSistemas.Recuperar().Where(x => x.Id == 609).FirstOrDefault();
            if (useSistemaIntegracaoDocs == null)
                throw new Exception("Serviço de Integração de Documentos não configurado. Entre em contato com a Seldavio.");

            string urlIntegracaoDocs = useSistemaIntegracaoDocs.UrlApi;

            // A trailing slash is added so relative paths join cleanly: a base ending in "docs"
            // becomes "docs/", and one already ending in "/" is left alone.
            if (!urlIntegracaoDocs.EndsWith("/"))
                urlIntegracaoDocs = urlIntegracaoDocs + "/";

            return new IntegracaoDocsClient(urlIntegracaoDocs);
        }

        /// <summary>
        /// Builds the link that attaches a document to a process row; MontaDadosAtendimento differs
        /// only in table and column.
        /// </summary>
        public AnexoProcessoDTO MontaDadosProcesso(int codProcesso)
        {
            return new AnexoProcessoDTO()
            {
                Coluna = "idprocesso",
                Tabela = "processos",
                DadoNumerico = codProcesso
            };
        }

        public AnexoProcessoDTO MontaDadosAtendimento(int codAtendimento)
        {
            return new AnexoProcessoDTO()
            {
                Coluna = "idatendimento",
                Tabela = "atendimento",
                DadoNumerico = codAtendimento
            };
        }

        public AnexoDocsDTO MontarDtoAnexoDocs(byte[] arquivo, string nomeArquivo, string titulo)
        {
            // For "conta.final.pdf" the extension is "pdf" and the name "conta.final"; only the
            // last extension is removed.
            string extensaoArquivo = Path.GetExtension(nomeArquivo).Replace(".", "");
            // Drops the extension together with its dot; a name without an extension stays whole
            // and gets an empty extension.
            string apenasNomeArquivo = nomeArquivo.Substring(0, nomeArquivo.Length - Path.GetExtension(nomeArquivo).Length);
            // Size in whole kilobytes, rounded down: 1500 bytes give 1, and anything under 1024
            // gives 0.
            int tamanhoKbArquivo = (int)(new MemoryStream(arquivo).Length / 1024);

            var anexoDocsDto = new AnexoDocsDTO()
            {
                Arquivo = arquivo,
                CodigoOrigem = 1,
                NomeArquivo = apenasNomeArquivo,
                ExtensaoArquivo = extensaoArquivo,
                Origem = 1,
                TamanhoKbArquivo = tamanhoKbArquivo,
                Titulo = titulo
            };

            return anexoDocsDto;
        }
        public InserirAnexoDTO MontarDtoInserirDocumento(AnexoDocsDTO dto, List<AnexoProcessoDTO> processosInclusaoDocumentos)
        {
            // Rejoins name and extension, so "conta.final" and "pdf" become "conta.final.pdf"
            // again.
            var dtoAnexoDocs = new InserirAnexoDTO()
            {
                Arquivo = dto.Arquivo,
                CodigoOrigem = dto.CodigoOrigem,
                CodigoSistema = 530,
                NomeArquivo = dto.NomeArquivo + "." + dto.ExtensaoArquivo,
                Origem = dto.Origem,
                Processos = processosInclusaoDocumentos,
                Titulo = dto.Titulo
            };

            return dtoAnexoDocs;
        }
    }

    /// <summary>
    /// Intermediate holder between the upload and the client DTO, keeping name and extension apart
    /// and carrying the size in KB.
    /// </summary>
    public class AnexoDocsDTO
    {
        public byte[] Arquivo { get; set; }
        public int CodigoOrigem { get; set; }
        public string NomeArquivo { get; set; }
        public string ExtensaoArquivo { get; set; }
        public int Origem { get; set; }
        public string Titulo { get; set; }
        public int TamanhoKbArquivo { get; set; }

    }
}
