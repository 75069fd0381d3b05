/*
 * Adds to the UseEmpresasView listing a parameterless lookup returning an EmpresaDTO.
 */
using Seldavio.NetCore.Aplicacao.Base;
using Dominio.ModuloGeral;

namespace Aplicacao.ModuloGeral
{
    public interface IAplicUseEmpresas : IAplicListaBase<UseEmpresasView>
    {
        EmpresaDTO BuscaInformacoesEmpresa();
    }
}
