/*
 * Company address and contact data. The city is nested as its own DTO with a name and a state
 * abbreviation. The street number is an int, while phone and area code are text.
 */
namespace Dominio.ModuloGeral
{
    public class EmpresaDTO
    {
        public string Nome { get; set; }
        public string DddFone { get; set; }
        public string Fone { get; set; }
        public string Email { get; set; }
        public string Cep { get; set; }
        public string Bairro { get; set; }
        public int NumeroEnd { get; set; }
        public string Endereco { get; set; }
        public string ComplEndereco { get; set; }
        public string Inscricao { get; set; }
        public CidadeDTO Cidade { get; set; }
    }

    public class CidadeDTO
    {
        public string Nome { get; set; }
        public string Uf { get; set; }
    }
}
