/*
 * Application service for additional consumer units (UcAdd), with two operations. One inserts a
 * CrmUcAdd record after a duplicate check on its code, then commits through the base class. The
 * other sends each attachment in a request to the unit-consumer service as a separate document
 * insert.
 */
using Dominio.ModuloGeral;
using System;
using System.Linq;
using System.Linq.Expressions;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.ModuloGeral
{
    public class AplicCrmUcAdd : AplicListaBase<CrmUcAdd, IRepCrmUcAdd, CrmUcAddView>, IAplicCrmUcAdd
    {
        private readonly IAplicUc _aplicUc;
        private readonly IRepCrmUcAdd _repCrmUcAdd;

        public AplicCrmUcAdd(IUnitOfWork unitOfWork, IRepCrmUcAdd rep, IAplicUc aplicUc, IRepCrmUcAdd repCrmUcAdd)
            : base(unitOfWork, rep)
        {
            _aplicUc = aplicUc;
            _repCrmUcAdd = repCrmUcAdd;
        }

        public void InserirCrmUcAdd(CrmUcAdd dto)
        {
            try
            {
                //Verificar se UC já cadastrada
                var existeUc = _repCrmUcAdd.Recuperar().Where(x => x.CodigoUcAdd == dto.CodigoUcAdd).ToList();
                // A match on CodigoUcAdd rejects the insert. The duplicate exception thrown here
                // is caught by the catch below, so the caller receives "Erro ao salvar UC
                // adicional: UC adicional já cadastrada".
                if (existeUc.Count > 0)
                {
                    throw new Exception("UC adicional já cadastrada");
                }
                _repCrmUcAdd.Inserir(dto);
                // The insert is only committed by this call; if it throws, the catch wraps the
                // message and the original exception object is not kept as the inner exception.
                PersistirTransacao();
            }
            catch (Exception db)
            {
                throw new Exception($"Erro ao salvar UC adicional: {db.Message}");
            }

        }

        /// <summary>
        /// Each attachment is inserted on its own, in list order, and they all share the request's
        /// CodigoAtendimento and CodigoConsumidor. An exception on one item stops the loop, so
        /// earlier items may already have been handed to _aplicUc.
        /// </summary>
        public void InserirCrmUcAddDocs(AdcionarCrmUcAddAnexosDTO dto)
        {
            foreach (var x in dto.ListaAnexos)
            {
                var inserirDocDto = new InserirDocsDTO()
                {
                    Titulo = x.Titulo,
                    NomeArquivo = x.NomeArquivo,
                    CodigoAtendimento = dto.CodigoAtendimento,
                    CodigoConsumidor = dto.CodigoConsumidor,
                    Foto = x.Foto
                };

                _aplicUc.InserirDocsServicos(inserirDocDto);
            }
        }

    }
}
