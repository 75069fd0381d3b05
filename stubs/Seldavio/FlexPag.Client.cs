// Stand-in for the maker's payment-link client: builds the payment page URL locally, no network.
using System;
using Seldavio.FlexPag.Client.DTOs;

namespace Seldavio.FlexPag.Client
{
    public static class FlexPagClient
    {
        private const string UrlBase = "https://pagamento.seldavio.local/pagar";

        public static string GerarUrlPagamento(GerarUrlPagamentoDTO dto)
        {
            return UrlBase
                + "?uc=" + Uri.EscapeDataString(dto.Uc.Uc)
                + "&cpfCnpj=" + Uri.EscapeDataString(dto.Cliente.CpfCnpj ?? "")
                + "&tipoDocumento=" + Uri.EscapeDataString(dto.Cliente.TipoDocumento ?? "")
                + "&nome=" + Uri.EscapeDataString(dto.Cliente.Nome ?? "");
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
