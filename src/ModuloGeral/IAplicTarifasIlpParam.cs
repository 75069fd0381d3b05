/*
 * Contract for public lighting message and service data, both looked up by region code.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Aplicacao.Base;

namespace Aplicacao.ModuloGeral
{
    public interface IAplicTarifasIlpParam : IAplicListaBase<TarifasIlpParamView>
    {
        RetDadosMsgIluminacaoPublicaDTO RecuperarDadosMsgIluminacaoPublica(int codigoRegiao);
        string RecuperarGerarServicoIluminacaoPublica(int codigoRegiao);
    }
}
