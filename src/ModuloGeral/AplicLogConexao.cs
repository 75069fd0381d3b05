/*
 * Application service that records connection log entries. It builds a LogConexao from a request
 * DTO, fills in its own timestamp and a zero Digito, inserts it through the repository and commits
 * the transaction.
 */
using System;
using System.Linq.Expressions;
using Dominio.ModuloGeral;
using Dominio.Usuarios;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.ModuloGeral
{
    public class AplicLogConexao : AplicListaBase<LogConexao, IRepLogConexao, LogConexaoView>, IAplicLogConexao
    {
        private readonly IRepLogConexao _repLogConexao;

        public AplicLogConexao(IUnitOfWork unitOfWork, IRepLogConexao repLogConexao)
            : base(unitOfWork, repLogConexao)
        {
            _repLogConexao = repLogConexao;
        }

        public void SalvarLogConexao(SalvarLogConexaoDTO dto)
        {
           
            // DataHora is the server's local clock at call time, not a value from the request, and
            // Digito is always set to 0.
            var p = new LogConexao()
            {
                DataHora = DateTime.Now,
                Digito = 0,
                Observacao = dto.Observacao,
                IP = dto.IP,
                Tipo = dto.Tipo,
                CodigoAvUsuario = dto.CodigoAvUsuario,
                Maquina = dto.Maquina
            };
            _repLogConexao.Inserir(p);
            PersistirTransacao();
        }


    }

}
