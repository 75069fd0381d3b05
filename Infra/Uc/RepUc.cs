using Dominio.ModuloGeral;
using Dominio.Usuarios;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public partial class RepUc : RepositorioBase<Uc>, IRepUc
    {
        public RepUc(Contexto contexto) : base(contexto)
        {
        }

        public int RecuperarUltimoAnoAdimplencia()
        {
            throw new NotImplementedException();
        }

        public void ValidaImpressaoDeclaracaoQuitacaoDebitos(long codigoUc, int ano)
        {
            throw new NotImplementedException();
        }

        public void AtualizarAtendimentoDeclaracaoQuitacaoDebitos(AtualizarAtendimentoQuitacaoDebitosDTO dto)
        {
            throw new NotImplementedException();
        }

        public List<DadosConsumoHistorico> RecuperarDadosInfoConsumoHistorico(long codigoUc)
        {
            throw new NotImplementedException();
        }

        public RetInsereSolicitacaoCrmSolicitacoesDTO InsereSolicitacaoCrmSolicitacoes(InsereSolicitacaoCrmSolicitacoesDTO dto)
        {
            throw new NotImplementedException();
        }

        public void AtualizarAtendimentoCrmSolicitacoes(AtualizarAtendimentoCrmSolicitacoesDTO dto)
        {
            throw new NotImplementedException();
        }

        public void AtualizaTipoAtendWeb(AtualizaTipoAtendWebDTO dto)
        {
            throw new NotImplementedException();
        }

        public void AtualizarAtendimentoCrm2Via(AtualizarAtendimentoCrm2ViaDTO dto)
        {
            throw new NotImplementedException();
        }

        public void AtualizarAtendimentoTarifasFaturaFaturamentoCobranca(AtualizarAtendimentoTarifasFaturaFaturamentoCobrancaDTO dto)
        {
            throw new NotImplementedException();
        }

        public List<VAtendimentoUc> VAtendimentoUc(string codigosUc)
        {
            throw new NotImplementedException();
        }

        public BuscarDadosUcFaleConoscoDTO BuscarDadosUcFaleConosco(long codigoUc)
        {
            throw new NotImplementedException();
        }

        public List<ResBuscaAtendimentosComAnexos> BuscaAtendimentosComAnexos(string inscricaoConsumidor)
        {
            throw new NotImplementedException();
        }

        public void AtualizarAtendimentoAlteracaoCadastral(AtualizarAtendimentoAlteracaoCadastralDTO dto)
        {
            throw new NotImplementedException();
        }

        public RetServicosSolicitadosDTO RecuperarServicosSolicitados(RecuperarServicosSolicitadosDTO dto)
        {
            throw new NotImplementedException();
        }

        public RetServicosSolicitadosDTO RecuperarAtendimentosFilho(int atendimentoPai)
        {
            throw new NotImplementedException();
        }
    }
}
