using Dominio.ModuloGeral;
using Dominio.Usuarios;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public partial class RepUc
    {
        public DadosDetalheFatura RecuperarDetalhesFatura(int codigoFatura)
        {
            throw new NotImplementedException();
        }

        public IQueryable<DadosDesligamentosProgramadosDTO> RecuperarDesligamentosProgramados(RecuperarDesligamentosProgramadosDTO dto)
        {
            throw new NotImplementedException();
        }

        public ParamEnvioDesligamento VerificaEnvioDesligamentoPorManobra()
        {
            throw new NotImplementedException();
        }

        public IQueryable<DadosDesligamentosProgramadosDTO> RecuperarManobrasDesligamentoProgramado(List<int> listaCodigoDesligamento)
        {
            throw new NotImplementedException();
        }

        public List<DadosDesligamentosProgramadosDTO> RecuperarDesligamentosProgramadosPorEndereco(DesligamentosProgramadosPorEnderecoDTO dto)
        {
            throw new NotImplementedException();
        }

        public List<AvUcDTO> RecuperarAvUc(List<long> listaCodigoUc)
        {
            throw new NotImplementedException();
        }

        public AvUcDTO SalvarAvUc(AvUcDTO dto)
        {
            throw new NotImplementedException();
        }

        public UltimaFaturaPagaUc RecuperarUltimaFaturaPagaUc(long codigoUc, int codigoConsumidor)
        {
            throw new NotImplementedException();
        }

        public List<DadosRecuperarFaturasPorAnoDTO> RecuperarFaturasPorAno(long codigoUc, int codigoConsumidor, int? ano)
        {
            throw new NotImplementedException();
        }

        public CodigoDeBarrasDTO GerarCodigoDeBarra(int codigoSequencial)
        {
            throw new NotImplementedException();
        }

        public HistoricoOutrasFaturasDTO RecuperarOutraFatura(int codigoSequencial)
        {
            throw new NotImplementedException();
        }

        public bool VerificarRestricao2ViaFatura(long codigoUc, int codigoConsumidor, int codigoFatura)
        {
            throw new NotImplementedException();
        }

        public List<AvisoFaturaAberta> BuscaAvisosComFaturasAbertas(int codigoConsumidor, List<long> listaCodigoUc)
        {
            throw new NotImplementedException();
        }

        public List<AnoComFatura> RecuperarAnosComFatura(long codigoUc)
        {
            throw new NotImplementedException();
        }

        public List<AnoComImposto> RecuperarAnosComImposto(long codigoUc)
        {
            throw new NotImplementedException();
        }
    }
}
