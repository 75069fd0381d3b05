/*
 * Adds to the UseSistemasView listing three parameterless getters: an integration hash string,
 * agency authentication and an external token.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Aplicacao.Base;

namespace Aplicacao.ModuloGeral
{
    public interface IAplicUseSistemas : IAplicListaBase<UseSistemasView>
    {
        string RecuperarHashItegracaoDocs();
        RetAutenticacaoExternaAgenciaDTO RecuperarAutenticacaoExternaAgencia();
        RetTokenExterno RecuperarTokenExterno();
    }
}
