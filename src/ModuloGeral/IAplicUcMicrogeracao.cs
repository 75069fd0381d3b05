/*
 * Extends the UcMicrogeracaoView listing contract with GD balance and generation-history lookups,
 * each keyed by a long unit code.
 */
using System.Collections.Generic;
using Seldavio.NetCore.Aplicacao.Base;
using Dominio.Usuarios.View;
using Dominio.ModuloGeral;

namespace Aplicacao.ModuloGeral
{
    public interface IAplicUcMicrogeracao : IAplicListaBase<UcMicrogeracaoView>
    {
        RetornoDadosSaldoGd BuscaDadosSaldoGd(long codigoUc, string ucVinculada);
        /// <summary>
        /// Takes and returns a list of the same element type, UcMicrogeracaoVinc.
        /// </summary>
        List<UcMicrogeracaoVinc> BuscaDadosSaldoGdVinculadas(List<UcMicrogeracaoVinc> dto);
        RetornoDadosHistoricoGeracaoCanais BuscaDadosHistoricoGeracao(long codigoUc);
        RetornoDadosHistoricoGeracaoConsumoCanais BuscaDadosHistoricoGeracaoConsumo(long codigoUc);

    }
}
