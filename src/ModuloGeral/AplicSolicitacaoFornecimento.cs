/*
 * Records a supply request as one unit of work, together with its attachments, equipment rows and
 * extra e-mail addresses. Inserir first fills blank fields with defaults. The mapper then builds
 * the header entity, which is inserted and persisted. Next each child list is written, with
 * PersistirTransacao called after every equipment and e-mail row. All of it runs inside one
 * TransactionScope that is completed only after the last list, so an exception at any step leaves
 * the whole request uncommitted.
 */
using System;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;
using Dominio.ModuloGeral;
using System.Transactions;
using Dominio.Infra;
using Aplicacao.Infra;
using Microsoft.Extensions.Configuration;
namespace Aplicacao.ModuloGeral
{
    public class AplicSolicitacaoFornecimento : AplicListaBase<SolicitacaoFornecimento, IRepSolicitacaoFornecimento, SolicitacaoFornecimentoView>, IAplicSolicitacaoFornecimento
    {
        private readonly IRepSolicitacaoFornecimento _rep;

        private readonly IRepProcesso _repProcesso;
        private readonly ISolicitacaoFornecimentoMapper _mapper;
        private readonly IRepUseSistemas _repUseSistemas;
        private readonly IAplicUc _aplicUc;
        private readonly IRepSolfornecEquipamentos _repSolfornecEquipamentos;
        private readonly IRepSolfornecEmailAdd _repSolfornecEmailAdd;

        public AplicSolicitacaoFornecimento(IUnitOfWork unitOfWork, IRepSolicitacaoFornecimento rep, IRepProcesso repProcesso, ISolicitacaoFornecimentoMapper mapper, IAplicUc aplicUc, IRepUseSistemas repUseSistemas, IRepSolfornecEquipamentos repSolfornecEquipamentos, IRepSolfornecEmailAdd repSolfornecEmailAdd)
            : base(unitOfWork, rep)
        {
            _rep = rep;
            _repProcesso = repProcesso;
            _mapper = mapper;
            _aplicUc = aplicUc;
            _repUseSistemas = repUseSistemas;
            _repSolfornecEquipamentos = repSolfornecEquipamentos;
            _repSolfornecEmailAdd = repSolfornecEmailAdd;
        }

        public void Inserir(InserirSolicitacaoFornecimentoDTO dto)
        {
            using (TransactionScope tran = new TransactionScope())
            {
                // Empty or null text fields become a single space rather than null; for example a
                // Fone of "" is stored as " ".
                dto.NumeroProdutorRural = !(string.IsNullOrEmpty(dto.NumeroProdutorRural)) ? dto.NumeroProdutorRural : " ";
                // The default DateTime (1 January of year 1) marks an unset validity date and is
                // replaced by 1 January 1900; any other date passes through unchanged.
                dto.NumeroProdutorRuralValidade = dto.NumeroProdutorRuralValidade == new DateTime(1,1,1) ? new DateTime(1900,1,1) : dto.NumeroProdutorRuralValidade;
                dto.NomeBeneficiario = !(string.IsNullOrEmpty(dto.NomeBeneficiario)) ? dto.NomeBeneficiario : " ";
                dto.CodigoDomicilio = !(string.IsNullOrEmpty(dto.CodigoDomicilio)) ? dto.CodigoDomicilio : " ";
                dto.Fone = !(string.IsNullOrEmpty(dto.Fone)) ? dto.Fone : " ";

                // A missing load-proof flag defaults to "N".
                dto.PossuiComprovacaoCarga = !(string.IsNullOrEmpty(dto.PossuiComprovacaoCarga)) ? dto.PossuiComprovacaoCarga : "N";

                SolicitacaoFornecimento sol = _mapper.Novo(dto);
                _rep.Inserir(sol);
                // The header is persisted before the child loops, which read sol.Id to link each
                // equipment and e-mail row to it.
                PersistirTransacao();

                // Attachments are handed to the other application service keyed by the request's
                // CodigoAtendimento and CodigoConsumidor, not by sol.Id.
                foreach (var anexo in dto.ListaSolicitacaoFornecimentoDocumentosAnexados)
                {
                    InserirDocsDTO inserirDocDto = new InserirDocsDTO();
                    inserirDocDto.Titulo = anexo.Titulo;
                    inserirDocDto.NomeArquivo = anexo.NomeArquivo;
                    inserirDocDto.CodigoAtendimento = dto.CodigoAtendimento;
                    inserirDocDto.CodigoConsumidor = dto.CodigoConsumidor;
                    inserirDocDto.Foto = anexo.Foto;
                    _aplicUc.InserirDocsServicos(inserirDocDto);
                }

                foreach (var l in dto.ListaSolicitacaoFornecimentoEquiptos)
                {
                    SolfornecEquipamentos ent = new SolfornecEquipamentos();
                    // The row Id is the equipment code taken from the DTO, not a counter.
                    ent.Id = l.CodigoEquipamento;
                    ent.CodigoSequenciaSolFornec = sol.Id;
                    ent.Qtde = l.Qtde;
                    ent.Watts = l.Watts;
                    _repSolfornecEquipamentos.Inserir(ent);
                    PersistirTransacao();
                }

                // E-mail rows are numbered from 1 in list order; three addresses get Ids 1, 2 and
                // 3.
                int i = 0;
                foreach (var l in dto.ListaSolicitacaoFornecimentoEmailAdd)
                {
                    i++;
                    SolfornecEmailAdd ent = new SolfornecEmailAdd();
                    ent.Id = i;
                    ent.CodigoSequenciaSolFornec = sol.Id;
                    ent.Email = l.Email;
                    _repSolfornecEmailAdd.Inserir(ent);
                    PersistirTransacao();
                }

                // Complete is reached only when every insert succeeded; disposing the scope
                // without it rolls back all the writes.
                tran.Complete();
            }
        }
    }
}
