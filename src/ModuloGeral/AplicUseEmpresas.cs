/*
 * Assembles the company record with id 1 into an EmpresaDTO. It loads that company's city and the
 * city's state through separate repositories and flattens them into name and UF strings.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;


namespace Aplicacao.ModuloGeral
{
    public class AplicUseEmpresas : AplicListaBase<UseEmpresas, IRepUseEmpresas, UseEmpresasView>, IAplicUseEmpresas
    {
        private readonly IRepUseEmpresas _repUseEmpresas;
        private readonly IRepUseCidades _repUseCidades;
        private readonly IRepUseUf _repUseUf;

        public AplicUseEmpresas (IUnitOfWork unitOfWork, IRepUseEmpresas repUseEmpresas, IRepUseCidades repUseCidades, IRepUseUf repUseUf) : base(unitOfWork, repUseEmpresas)
        {
            _repUseEmpresas = repUseEmpresas;
            _repUseCidades = repUseCidades;
            _repUseUf = repUseUf;
        }

        public EmpresaDTO BuscaInformacoesEmpresa()
        {
            // The company is always read with the fixed id 1.
            var empresa = _repUseEmpresas.RecuperarPorId(1);
            // The city is loaded by the company's city code and may be absent; the state lookup
            // runs only when a city was found.
            empresa.UseCidades = _repUseCidades.RecuperarPorId(empresa.CodigoCidade);

            if(empresa.UseCidades != null)
                empresa.UseCidades.UseUf = _repUseUf.RecuperarPorId(empresa.UseCidades.CodigoUf);

            // Missing links become empty strings: with no city both Nome and Uf are empty, and a
            // city without a state gives its name with an empty Uf.
            return new EmpresaDTO
            {
                Nome = empresa.Nome,
                DddFone = empresa.DddFone,
                Fone = empresa.Fone,
                Email = empresa.Email,
                Cep = empresa.Cep,
                Bairro = empresa.Bairro,
                NumeroEnd = empresa.NumeroEnd,
                Endereco = empresa.Endereco,
                ComplEndereco = empresa.ComplEndereco,
                Inscricao = empresa.Inscricao,
                Cidade = new CidadeDTO
                {
                    Nome = empresa.UseCidades != null ? empresa.UseCidades.Nome : string.Empty,
                    Uf = empresa.UseCidades != null ? (empresa.UseCidades.UseUf != null ? empresa.UseCidades.UseUf.Sigla : string.Empty) : string.Empty,
                }
            };
        }
    }
}
