using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepUcMicrogeracao : RepositorioBase<UcMicrogeracao>, IRepUcMicrogeracao
    {
        public RepUcMicrogeracao(Contexto contexto) : base(contexto)
        {
        }

        public DadosSaldoGd BuscaDadosSaldoGd(long codigoUc, string ucVinculada)
        {
            throw new NotImplementedException();
        }

        public List<DadosSaldoGdVencimento> BuscaDadosSaldoGdVencimento(long codigoUc)
        {
            throw new NotImplementedException();
        }

        public DadosSaldoGdVinculada BuscaDadosSaldoGdVinculada(long codigoUcVinc, string codigoUcExterna)
        {
            throw new NotImplementedException();
        }

        public List<DadosSaldoGdVencimento> BuscaDadosSaldoGdVincPorCompetencia(long codigoUcVinc, DateTime anoMes)
        {
            throw new NotImplementedException();
        }

        public List<DadosHistoricoGeracao> BuscaHistoricoGeracao(long codigoUc)
        {
            throw new NotImplementedException();
        }

        public List<DadosHistoricoGeracaoConsumo> BuscaHistoricoGeracaoConsumo(long codigoUc, DateTime anoMesInicial, DateTime anoMesFinal)
        {
            throw new NotImplementedException();
        }
    }
}
