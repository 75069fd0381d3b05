using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System.Linq;

namespace Infra
{
    public class RepParamCrm : RepositorioBase<ParamCrm>, IRepParamCrm
    {
        public RepParamCrm(Contexto contexto) : base(contexto)
        {
        }

        /// <summary>
        /// Identification and contact of the company (UseEmpresas 1); null when it is not registered.
        /// </summary>
        public RetInformacoesEmpresaDTO BuscaInformacoesEmpresa()
        {
            return Contexto.Set<UseEmpresas>().Where(x => x.Id == 1).Select(x => new RetInformacoesEmpresaDTO
            {
                Nome = x.Nome,
                Inscricao = x.Inscricao,
                Email = x.Email,
                Fone = x.Fone
            }).FirstOrDefault();
        }
    }
}
