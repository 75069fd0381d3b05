/*
 * Reads and updates consumer units, debt-clearance declarations, consumption history and the web
 * requests (AtendWeb) that tie a unit to a CRM attendance. InsereSolicitacaoCrmSolicitacoes
 * creates a request with status Inicio and no attendance; the Atualizar methods later write the
 * CRM's code onto it through VincularAtendimento and RecuperarAtendWeb. Request listings keep only
 * rows that already carry an attendance code. No method here calls SaveChanges, so changes stay on
 * tracked entities until the caller saves.
 */
using Dominio.Infra;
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
            // Casting to int? makes Max return null on an empty table instead of throwing, so the
            // empty case reaches the message below.
            var ano = Contexto.Set<DeclaracaoQuitacaoDebitos>().Max(x => (int?)x.Ano);
            if (ano == null)
                throw new Exception("Nenhum ano de quitação de débitos registrado.");
            return ano.Value;
        }

        public void ValidaImpressaoDeclaracaoQuitacaoDebitos(long codigoUc, int ano)
        {
            if (!Contexto.Set<DeclaracaoQuitacaoDebitos>().Any(x => x.CodigoUc == codigoUc && x.Ano == ano))
                throw new Exception($"A unidade consumidora {codigoUc} não tem declaração de quitação de débitos para {ano}.");
        }

        public void AtualizarAtendimentoDeclaracaoQuitacaoDebitos(AtualizarAtendimentoQuitacaoDebitosDTO dto)
        {
            VincularAtendimento(dto.CodigoAtendWeb, dto.CodigoAtendimento);
        }

        /// <summary>
        /// The unit's billed months, each carrying the first and last day of the whole history and its
        /// monthly average, which the service sums up.
        /// </summary>
        public List<DadosConsumoHistorico> RecuperarDadosInfoConsumoHistorico(long codigoUc)
        {
            var meses = Contexto.Set<DadosConsumoHistorico>().Where(x => x.CodigoUc == codigoUc).OrderBy(x => x.AnoMes).ToList();
            // Min, Max and Average throw on an empty sequence, so a unit with no months returns
            // the empty list first.
            if (meses.Count == 0)
                return meses;

            var inicio = meses.Min(x => x.MesFaturamentoInicial);
            var fim = meses.Max(x => x.MesFaturamentoFinal);
            // Example: months with Consumo 100, 200 and 300 all get MediaMensal 200, the earliest
            // MesFaturamentoInicial and the latest MesFaturamentoFinal.
            var media = meses.Average(x => x.Consumo);
            foreach (var mes in meses)
            {
                mes.MesFaturamentoInicial = inicio;
                mes.MesFaturamentoFinal = fim;
                mes.MediaMensal = media;
            }
            return meses;
        }

        public RetInsereSolicitacaoCrmSolicitacoesDTO InsereSolicitacaoCrmSolicitacoes(InsereSolicitacaoCrmSolicitacoesDTO dto)
        {
            if (!Contexto.Set<Uc>().Any(x => x.Id == dto.CodigoUc))
                throw new Exception($"Unidade consumidora {dto.CodigoUc} não encontrada.");

            // The request starts without CodigoAtendimento, so listings skip it until an
            // attendance is linked; DateTime.Now is server local time.
            var atendWeb = new AtendWeb
            {
                CodigoUc = dto.CodigoUc,
                Fone = dto.Fone,
                Descricao = dto.Descricao,
                DataHora = DateTime.Now,
                Status = EnumStatusAtendWeb.Inicio
            };
            Contexto.Set<AtendWeb>().Add(atendWeb);
            // The Id is read before any save; if the caller never saves, no row exists under the
            // returned code.
            return new RetInsereSolicitacaoCrmSolicitacoesDTO { CodigoAtendWeb = atendWeb.Id };
        }

        public void AtualizarAtendimentoCrmSolicitacoes(AtualizarAtendimentoCrmSolicitacoesDTO dto)
        {
            VincularAtendimento(dto.CodigoAtendWeb, dto.CodigoAtendimento);
        }

        public void AtualizaTipoAtendWeb(AtualizaTipoAtendWebDTO dto)
        {
            RecuperarAtendWeb(dto.CodigoAtendWeb).Tipo = dto.Tipo;
        }

        public void AtualizarAtendimentoCrm2Via(AtualizarAtendimentoCrm2ViaDTO dto)
        {
            VincularAtendimento(dto.CodigoAtendWeb, dto.CodigoAtendimento);
        }

        public void AtualizarAtendimentoTarifasFaturaFaturamentoCobranca(AtualizarAtendimentoTarifasFaturaFaturamentoCobrancaDTO dto)
        {
            VincularAtendimento(dto.CodigoAtendWeb, dto.CodigoAtendimento);
        }

        /// <summary>
        /// Attendances of the units whose codes are listed, separated by commas.
        /// </summary>
        public List<VAtendimentoUc> VAtendimentoUc(string codigosUc)
        {
            // Commas, semicolons and spaces all separate codes and empty entries are dropped: "12,
            // 34;56" gives 12, 34 and 56, and null gives no rows. A non-numeric entry throws
            // before the query runs.
            var codigos = (codigosUc ?? "").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => long.TryParse(x, out var codigo) ? codigo : throw new Exception($"Código de unidade consumidora inválido: {x}."))
                .ToList();

            return Contexto.Set<AtendWeb>()
                .Where(x => x.CodigoAtendimento != null && codigos.Contains(x.CodigoUc))
                .OrderByDescending(x => x.DataHora)
                .Select(x => new VAtendimentoUc { CodigoAtendimento = x.CodigoAtendimento.Value, CodigoUc = x.CodigoUc, DataHora = x.DataHora, Descricao = x.Descricao })
                .ToList();
        }

        public BuscarDadosUcFaleConoscoDTO BuscarDadosUcFaleConosco(long codigoUc)
        {
            // Null when the unit does not exist; name and Inscricao come through the Consumidor
            // navigation on CodigoConsumidor.
            return Contexto.Set<Uc>().Where(x => x.Id == codigoUc)
                .Select(x => new BuscarDadosUcFaleConoscoDTO { CodigoUc = x.Id, Nome = x.Consumidor.Nome, Inscricao = x.Consumidor.Inscricao })
                .FirstOrDefault();
        }

        /// <summary>
        /// Attachments of the attendances opened for the units of the consumer with that CPF/CNPJ.
        /// </summary>
        public List<ResBuscaAtendimentosComAnexos> BuscaAtendimentosComAnexos(string inscricaoConsumidor)
        {
            // Not executed here: it is embedded as a subquery in the query below, so both run in
            // one database call.
            var atendimentos = Contexto.Set<AtendWeb>()
                .Where(a => a.CodigoAtendimento != null && Contexto.Set<Uc>().Any(u => u.Id == a.CodigoUc && u.Consumidor.Inscricao == inscricaoConsumidor))
                .Select(a => a.CodigoAtendimento.Value);

            return Contexto.Set<ResBuscaAtendimentosComAnexos>()
                .Where(x => atendimentos.Contains(x.CodigoAtendimento))
                .OrderByDescending(x => x.DataHora)
                .ToList();
        }

        public void AtualizarAtendimentoAlteracaoCadastral(AtualizarAtendimentoAlteracaoCadastralDTO dto)
        {
            VincularAtendimento(dto.CodigoAtendWeb, dto.CodigoAtendimento);
        }

        /// <summary>
        /// The attendances opened for the consumer's unit, child attendances aside.
        /// </summary>
        public RetServicosSolicitadosDTO RecuperarServicosSolicitados(RecuperarServicosSolicitadosDTO dto)
        {
            // The Any condition ties the unit to the given consumer; a unit of another consumer
            // yields an empty list, not an error.
            return ServicosSolicitados(Contexto.Set<AtendWeb>().Where(a => a.CodigoUc == dto.CodigoUc && a.CodigoAtendimentoPai == null
                && Contexto.Set<Uc>().Any(u => u.Id == dto.CodigoUc && u.CodigoConsumidor == dto.CodigoConsumidor)));
        }

        public RetServicosSolicitadosDTO RecuperarAtendimentosFilho(int atendimentoPai)
        {
            return ServicosSolicitados(Contexto.Set<AtendWeb>().Where(a => a.CodigoAtendimentoPai == atendimentoPai));
        }

        private RetServicosSolicitadosDTO ServicosSolicitados(IQueryable<AtendWeb> consulta)
        {
            // Rows without an attendance code are dropped and the rest materialised newest first;
            // the status text is then produced in memory for each row.
            var atendimentos = consulta.Where(x => x.CodigoAtendimento != null).OrderByDescending(x => x.DataHora).ToList();
            return new RetServicosSolicitadosDTO
            {
                Servicos = atendimentos.Select(x => new ServicoSolicitadoDTO
                {
                    CodigoAtendimento = x.CodigoAtendimento.Value,
                    DataHora = x.DataHora,
                    Descricao = x.Descricao,
                    Status = EnumeradoresHelper.RecuperarDescricaoEnum<EnumStatusAtendWeb>((int)x.Status)
                }).ToList()
            };
        }

        private AtendWeb RecuperarAtendWeb(int codigoAtendWeb)
        {
            // Find looks up by key and returns a tracked entity, so changes made to it are written
            // by the caller's next SaveChanges.
            var atendWeb = Contexto.Set<AtendWeb>().Find(codigoAtendWeb);
            if (atendWeb == null)
                throw new Exception($"Atendimento web {codigoAtendWeb} não encontrado.");
            return atendWeb;
        }

        /// <summary>
        /// Records on the web request the attendance the CRM opened for it.
        /// </summary>
        private void VincularAtendimento(int codigoAtendWeb, int codigoAtendimento)
        {
            // Overwrites any attendance code already linked.
            RecuperarAtendWeb(codigoAtendWeb).CodigoAtendimento = codigoAtendimento;
        }
    }
}
