// Stand-in for the maker's payment-link client: builds the payment page URL locally, no network.
using System;
using System.Collections.Generic;
using System.Text;
using Seldavio.FlexPag.Client.DTOs;

namespace Seldavio.FlexPag.Client
{
    public static class FlexPagClient
    {
        private const string UrlBase = "https://pagamento.seldavio.local/pagar";

        public static string GerarUrlPagamento(GerarUrlPagamentoDTO dto)
        {
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            if (dto.Uc == null || string.IsNullOrWhiteSpace(dto.Uc.Uc))
            {
                throw new Exception("Unidade consumidora não informada para o link de pagamento.");
            }

            var cliente = dto.Cliente ?? new GerarUrlPagamentoClienteDTO();

            var parametros = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("uc", dto.Uc.Uc),
                new KeyValuePair<string, string>("cpfCnpj", cliente.CpfCnpj),
                new KeyValuePair<string, string>("tipoDocumento", cliente.TipoDocumento),
                new KeyValuePair<string, string>("nome", cliente.Nome)
            };

            var url = new StringBuilder(UrlBase);
            var separador = '?';
            foreach (var parametro in parametros)
            {
                url.Append(separador);
                url.Append(parametro.Key);
                url.Append('=');
                url.Append(Uri.EscapeDataString(parametro.Value ?? string.Empty));
                separador = '&';
            }

            return url.ToString();
        }
    }
}

namespace Seldavio.FlexPag.Client.DTOs
{
    public class GerarUrlPagamentoDTO
    {
        public string IsCallCpfCnpj { get; set; }
        public GerarUrlPagamentoClienteDTO Cliente { get; set; }
        public GerarUrlPagamentoUcDTO Uc { get; set; }
    }

    public class GerarUrlPagamentoClienteDTO
    {
        public string Nome { get; set; }
        public string TipoDocumento { get; set; }
        public string CpfCnpj { get; set; }
        public DateTime DataNascimento { get; set; }
        public string Email { get; set; }
        public GerarUrlPagamentoClienteEnderecoDTO Endereco { get; set; }
    }

    public class GerarUrlPagamentoClienteEnderecoDTO
    {
        public string Logradouro { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string Municipio { get; set; }
        public string Numero { get; set; }
        public string Uf { get; set; }
    }

    public class GerarUrlPagamentoUcDTO
    {
        public string Uc { get; set; }
    }
}
