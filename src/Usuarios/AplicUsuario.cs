using Aplicacao.Infra;
using Aplicacao.ModuloGeral;
using Dominio.Infra;
using Dominio.ModuloGeral;
using Dominio.Usuarios;
using Dominio.Usuarios.Validadores;
using Dominio.Usuarios.View;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.Usuarios
{
    /// <summary>
    /// User application service covering sign-up, login (password and social), e-mail and
    /// password-reset tokens, privacy-policy acceptance and connection logging. Failures are
    /// reported as plain Exception with a user-facing message.
    /// </summary>
    public class AplicUsuario : AplicListaGuidBase<Usuario, IRepUsuario, UsuarioView>, IAplicUsuario
    {
        private readonly IRepUsuario _repUsuario;
        private readonly IRepConsumidor _repConsumidor;
        private readonly IRepUc _repUc;

        private readonly IUsuariosMapper _usuarioMapper;
        private readonly IValidadorUsuario _validadorUsuario;
        private readonly IConfiguration _configuration;
        private readonly IHttpContextAccessor _context;
        private readonly IAplicLogConexao _aplicLogConexao;
        private readonly IRepCrmUcAdd _repCrmUcAdd;

        public AplicUsuario(IUnitOfWork unitOfWork, IRepUsuario repUsuario, IRepConsumidor repConsumidor, IRepUc repUc, IUsuariosMapper usuarioMapper, IValidadorUsuario validadorUsuario, IConfiguration configuration, IHttpContextAccessor context, IAplicLogConexao aplicLogConexao, IRepCrmUcAdd repCrmUcAdd)
          : base(unitOfWork, repUsuario)
        {
            _repUsuario = repUsuario;
            _repConsumidor = repConsumidor;
            _repUc = repUc;
            _usuarioMapper = usuarioMapper;
            this._validadorUsuario = validadorUsuario;
            _configuration = configuration;
            _context = context;
            _aplicLogConexao = aplicLogConexao;
            _repCrmUcAdd = repCrmUcAdd;
        }

        public List<long> RecuperarListaDeUcs(Usuario usuario)
        {

            // Joining to users repeats a consumer once per user sharing its Inscricao, and the UC
            // join then repeats each UC the same way. Distinct collapses those repeats.
            var bd = (from x in _repConsumidor.Recuperar() where x.Inscricao == usuario.Inscricao select x)
                 .Join(from x in _repUsuario.Recuperar() select x,
                        x => x.Inscricao,
                        y => y.Inscricao,
                        (x, y) => new { Id = x.Id })
                  .Join(
                        from x in _repUc.Recuperar()
                        select x,
                        x => x.Id,
                        y => y.CodigoConsumidor,
                        (x, y) => y.Id
                  ).Distinct().ToList();


            // Appended after Distinct, so an additional UC that is also a regular UC appears
            // twice.
            bd.AddRange(RecuperarUCsAdcionaisConsumidor(usuario.Inscricao).Select(x => x.CodigoUc));

            return bd;
        }

        /// <summary>
        /// Starts from the repository's list of older UCs and adds the CRM extra UCs whose Status
        /// is Sim. Only CodigoUc is filled on the added entries.
        /// </summary>
        public List<UcsAdicionaisUsuarioDTO> RecuperarUCsAdcionaisConsumidor(string inscricao)
        {

            var listaSNL = _repUsuario.RecuperarUCsAntigaConsumidor(inscricao);

            listaSNL.AddRange((from x in _repCrmUcAdd.Recuperar()
                               where x.InscricaoUsuario == inscricao && x.Status == EnumSimNaoNulo.Sim
                               select new UcsAdicionaisUsuarioDTO
                               {
                                   CodigoUc = x.CodigoUcAdd
                               }).ToList());

            return listaSNL;
        }

        public RetAutenticarDTO Inserir(InserirUsuarioDTO dto)
        {
            var hasher = new HasherUsuario();

            var usuario = _usuarioMapper.Novo(dto);

            _validadorUsuario.ValidarInserir(usuario);

            usuario.Senha = hasher.HashPassword(usuario, usuario.Senha);
            // While this stays "N", LiberarAutenticacao returns false and both login paths reject
            // the user.
            usuario.EmailVerificado = "N";

            // Validation runs first, so the validator sees the plain password and the Inscricao as
            // typed. Only then is the password hashed and the Inscricao stripped to digits, e.g.
            // "123.456.789-09" becomes "12345678909".
            usuario.Inscricao = Regex.Replace(usuario.Inscricao, "[^\\d]", "");

            _repUsuario.Inserir(usuario);

            // Commits the new user before the UC lookup, which joins consumers to users on
            // Inscricao.
            PersistirTransacao();
            var listaUc = RecuperarListaDeUcs(usuario);

            return new RetAutenticarDTO
            {
                Id = usuario.Id,
                Nome = usuario.Nome,
                Email = usuario.Email,
                ListaUc = listaUc
            };
        }

        public Usuario Recuperar(Guid id)
        {
            var usuario = _repUsuario.RecuperarPorId(id);

            if (usuario == null)
            {
                throw new Exception("Usuário não encontrado.");
            }

            return usuario;
        }

        public RetAutenticarDTO Autenticar(AutenticarDTO dto)
        {
            var hasher = new HasherUsuario();

            // The value may be an e-mail or an Inscricao. Active records sort first, then the
            // newest. A newer inactive duplicate therefore never hides an older active one.
            var usuario = _repUsuario.Recuperar().Where(x => x.Email == dto.EmailInscricao || x.Inscricao == dto.EmailInscricao).OrderByDescending(x => x.Ativo).ThenByDescending(x => x.DataCadastro).FirstOrDefault();

            if (usuario == null)
            {
                throw new Exception("Usuário não encontrado.");
            }

            if (usuario.Ativo == EnumSimNao.Nao)
            {
                throw new Exception("Usuário inativo.");
            }

            if (!SenhaGlobal(dto.Senha))
            {
                if (hasher.VerifyHashedPassword(usuario, usuario.Senha, dto.Senha) == PasswordVerificationResult.Failed)
                {
                    throw new Exception("Senha incorreta.");
                }

                // The && means LiberarAutenticacao runs only after the token is valid.
                // LiberarAutenticacao re-parses the token and throws if it does not have four
                // parts.
                bool emailVerificado = TokenService.ValidarTokenEmail(usuario, usuario.TokenVerificacaoEmail, EnumValidacaoToken.AutenticarUsuario);
                bool liberarAutenticacao = emailVerificado && LiberarAutenticacao(usuario.TokenVerificacaoEmail);

                if (!emailVerificado || !liberarAutenticacao)
                {
                    throw new Exception("E-mail não verificado.");
                }
            }

            // Logged only after every check has passed, so failed attempts leave no login entry.
            SalvarLogConexao(usuario.Id, TipoLogsConexao.Login, false, 0);

            var listaUc = RecuperarListaDeUcs(usuario);

            return new RetAutenticarDTO
            {
                Id = usuario.Id,
                Nome = usuario.Nome,
                Email = usuario.Email,
                ListaUc = listaUc
            };
        }



        public RetServicosSolicitadosDTO RecuperarServicosSolicitados(RecuperarServicosSolicitadosDTO dto)
        {
            var atendimento = _repUc.RecuperarServicosSolicitados(dto);

            return atendimento;
        }

        public RetServicosSolicitadosDTO RecuperarAtendimentosFilho(int atendimentoPai)
        {
            var atendimento = _repUc.RecuperarAtendimentosFilho(atendimentoPai);

            return atendimento;
        }

        public string RecuperarUrlEntendaSuaConta()
        {
            // The key must exist. A missing key leaves Value null and the ToString call throws.
            var url = _configuration.GetSection("UrlEntendaSuaConta").Value.ToString();
            return url;
        }


        public string RecuperarUrlPoliticasPrivacidade()
        {
            var url = _configuration.GetSection("UrlPoliticasPrivacidade").Value.ToString();
            return url;
        }

        public RetAutenticarDTO AutenticarSocial(AutenticarSocialDTO dto)
        {
            var hasher = new HasherUsuario();

            // Unlike Autenticar, this orders only by DataCadastro. If the newest matching record
            // is inactive, it is picked and then rejected below.
            var usuario = _repUsuario.Recuperar().Where(x => x.Email == dto.EmailInscricao || x.Inscricao == dto.EmailInscricao).OrderByDescending(x => x.DataCadastro).FirstOrDefault();

            if (usuario == null)
            {
                throw new Exception("Usuário não encontrado.");
            }

            if (usuario.Ativo == EnumSimNao.Nao)
            {
                throw new Exception("Usuário inativo.");
            }

            bool emailVerificado = TokenService.ValidarTokenEmail(usuario, usuario.TokenVerificacaoEmail, EnumValidacaoToken.AutenticarUsuario);
            bool liberarAutenticacao = emailVerificado && LiberarAutenticacao(usuario.TokenVerificacaoEmail);

            if (!emailVerificado || !liberarAutenticacao)
            {
                throw new Exception("E-mail não verificado.");
            }

            SalvarLogConexao(usuario.Id, TipoLogsConexao.Login, false, 0);

            var listaUc = RecuperarListaDeUcs(usuario);

            return new RetAutenticarDTO
            {
                Id = usuario.Id,
                Nome = usuario.Nome,
                Email = usuario.Email,
                ListaUc = listaUc
            };
        }

        public void AutenticarChatBot(AutenticarChatBotDTO dto)
        {
            // Loads the Consumidor navigation so its Inscricao can be compared. The comparison is
            // exact, so dto.Inscricao must use the stored format.
            var uc = _repUc.Recuperar("Consumidor").Where(x => x.Id == dto.CodigoUc).FirstOrDefault();

            if (uc == null)
            {
                throw new Exception("Infelizmente não consegui localizar a sua Unidade Consumidora.");
            }

            if (!uc.Consumidor.Inscricao.Equals(dto.Inscricao))
            {
                throw new Exception("Infelizmente não consegui localizar a Unidade Consumidora com este CPF/CNPJ.");
            }
        }

        public string ValidarCodigoRedefinicaoSenha(ValidarCodigoRedefinicaoSenhaDTO dto)
        {
            var tokenRedefinirSenha = _repUsuario.RecuperarTokenRedefinirSenha(dto.Email);

            var codigo = TokenService.ValidarValorAleatorioToken(dto.Codigo, tokenRedefinirSenha);

            if (!codigo)
            {
                throw new Exception("Código de redefinição de senha inválido.");
            }

            // Returns the stored reset token, not the code, once the code matches it.
            return tokenRedefinirSenha;
        }

        public void RedefinirSenha(RedefinirSenhaDTO dto)
        {
            // The token has four ':'-separated parts, and the first is the user's Guid. A first
            // part that is not a Guid makes the Guid constructor throw FormatException.
            var partesTokenRSenha = dto.Token.Split(':');

            if (partesTokenRSenha.Length != 4)
            {
                throw new Exception("Token inválido.");
            }

            Guid idUsuario = new Guid(partesTokenRSenha[0]);

            var usuario = Recuperar(idUsuario);

            var hasher = new HasherUsuario();

            var tokenState = TokenService.ValidarTokenEmail(usuario, dto.Token, EnumValidacaoToken.RedefinirSenha);

            if (tokenState)
            {
                var novaSenha = hasher.HashPassword(usuario, dto.NovaSenha);

                _repUsuario.RedefinirSenha(usuario, novaSenha);

                PersistirTransacao();
            }
            else
            {
                throw new Exception("Token inválido ou expirado.");
            }
        }

        public TokenETipoDTO GerarTokenEmail(EmailDTO dto)
        {
            // Same selection rule as Autenticar: active records first, then the newest. dto.Email
            // may also hold an Inscricao.
            var usuario = _repUsuario.Recuperar().Where(x => x.Email == dto.Email || x.Inscricao == dto.Email).OrderByDescending(x => x.Ativo).ThenByDescending(x => x.DataCadastro).FirstOrDefault();

            if (usuario == null)
            {
                throw new Exception("Nenhum usuário correspondente a esse e-mail ou documento.");
            }

            if (dto.TipoVerificacao == EnumValidacaoToken.VerificarEmail)
            {
                var outrosCadastros = OutrosCadastros(usuario);

                foreach (var cadastro in outrosCadastros)
                {
                    // No verification token is issued when any other record sharing the e-mail or
                    // Inscricao is active, or when this user is already active.
                    if (cadastro.Ativo == EnumSimNao.Sim || usuario.Ativo == EnumSimNao.Sim)
                    {
                        var descricao = "";
                        // OutrosCadastros only returns records matching on one of these fields.
                        // The e-mail is checked first, so it names the message when both match.
                        if (cadastro.Email == usuario.Email)
                        {
                            descricao = "este Email";
                        }
                        else if (cadastro.Inscricao == usuario.Inscricao)
                        {
                            descricao = "esta Inscrição";
                        }

                        throw new Exception($"Já existe um cadastro válido com {descricao}. Faça login para acessar o sistema.");
                    }
                }
            }

            var token = _repUsuario.GerarTokenEmail(usuario, dto.TipoVerificacao);

            PersistirTransacao();

            return new TokenETipoDTO()
            {
                Token = token,
            };
        }


        private Usuario RecuperarUsuarioPorToken(string token)
        {
            var partesToken = token.Split(':');

            if (partesToken.Length != 4)
            {
                throw new Exception("Token inválido.");
            }

            Guid idUsuario = new Guid(partesToken[0]);

            var usuario = Recuperar(idUsuario);

            return usuario;
        }


        public void ValidarTokenEmail(TokenETipoDTO dto)
        {
            var usuario = RecuperarUsuarioPorToken(dto.Token);

            // If another record with the same e-mail or Inscricao is active, this returns without
            // checking the token or marking the e-mail as verified.
            if (dto.TipoVerificacao == EnumValidacaoToken.VerificarEmail)
            {
                var outrosCadastros = OutrosCadastros(usuario);

                foreach (var cadastro in outrosCadastros)
                {
                    if (cadastro.Ativo == EnumSimNao.Sim)
                    {
                        return;
                    }
                }
            }

            // && binds tighter than ||, so each line pairs one verification type with the token
            // field it needs.
            if (dto.TipoVerificacao == EnumValidacaoToken.RedefinirSenha && usuario.TokenRedefinicaoSenha == null ||
                dto.TipoVerificacao == EnumValidacaoToken.VerificarEmail && usuario.TokenVerificacaoEmail == null ||
                dto.TipoVerificacao == EnumValidacaoToken.AlterarEmail && usuario.TokenVerificacaoEmail == null)
            {
                throw new Exception("Token inexistente.");
            }

            var tokenState = TokenService.ValidarTokenEmail(usuario, dto.Token, dto.TipoVerificacao);

            if (!tokenState)
            {
                throw new Exception("Token inválido ou expirado.");
            }

            _repUsuario.AtivarVerificacaoEmail(usuario);
        }


        /// <summary>
        /// Acts only on VerificarEmail tokens, and clears verification only on the inactive records
        /// that share this user's e-mail or Inscricao.
        /// </summary>
        public void RemoveTokenEmail(TokenETipoDTO dto)
        {
            if (dto.TipoVerificacao == EnumValidacaoToken.VerificarEmail)
            {
                var usuario = RecuperarUsuarioPorToken(dto.Token);

                if (usuario != null)
                {
                    var usuarios = OutrosCadastros(usuario);

                    foreach (var item in usuarios)
                    {
                        if (item.Ativo == EnumSimNao.Nao)
                        {
                            _repUsuario.RemoveVerificacaoEmail(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The user's own Id is excluded, so a user with no duplicates yields an empty list.
        /// </summary>
        public List<Usuario> OutrosCadastros(Usuario usuario)
        {
            var usuarios = _repUsuario.Recuperar().Where(x => x.Id != usuario.Id && (x.Email == usuario.Email || x.Inscricao == usuario.Inscricao)).ToList();

            return usuarios;
        }


        /// <summary>
        /// Throws, rather than returning false, when the token is malformed or its user does not
        /// exist.
        /// </summary>
        public bool LiberarAutenticacao(string token)
        {
            var usuario = RecuperarUsuarioPorToken(token);
            if (usuario.EmailVerificado.Equals("N"))
            {
                return false;
            }
            return true;
        }

        public string RecuperarAceitePoliticaPrivacidade(string emailInscricao)
        {
            var usuario = RecuperarUsuarioPorEmailInscricao(emailInscricao);

            return usuario.AceitePoliticaPrivacidade;
        }

        public void AtualizarAceitePoliticaPrivacidade(AtualizarAceitePoliticaPrivacidadeDTO dto)
        {
            var usuario = RecuperarUsuarioPorEmailInscricao(dto.EmailInscricao);

            _repUsuario.AtualizarAceitePoliticaPrivacidade(usuario, dto.AceitePoliticaPrivacidade);
        }

        /// <summary>
        /// Tries an active user whose e-mail matches, trimmed and case-insensitive. Otherwise it
        /// looks up the Inscricao by digits only, with no Ativo filter. For example, "
        /// 123.456.789-09 " is looked up as "12345678909". A null argument throws at Trim.
        /// </summary>
        public Usuario RecuperarUsuarioPorEmailInscricao(string emailInscricao)
        {
            emailInscricao = emailInscricao.Trim().ToUpper();
            var usuario = _repUsuario.Recuperar().Where(p => p.Email.Trim().ToUpper().Equals(emailInscricao) && p.Ativo.Equals(EnumSimNao.Sim)).FirstOrDefault();

            if (usuario == null)
            {
                var emailInscricaoSomenteNumero = string.Join("", Regex.Split(emailInscricao, "[^\\d]"));
                usuario = _repUsuario.Recuperar().Where(p => p.Inscricao.Trim().Equals(emailInscricaoSomenteNumero)).FirstOrDefault();

                if (usuario == null)
                {
                    // The message carries the trimmed, upper-cased input.
                    throw new Exception("Erro ao buscar usuário com E-mail/CPF: " + emailInscricao);
                }
            }

            return usuario;
        }

        private bool SenhaGlobal(string senha)
        {
            var httpHelper = new HttpHelperSeldavio(_context, _configuration);

            var httpClient = httpHelper.CriarClientBase(httpHelper.RecuperarUrlSeldavio());

            var url = httpHelper.MontaUrlSeldavio("Token", "");

            var request = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grant_type", "password"),
                new KeyValuePair<string, string>("username", "admglobal@portal.example"),
                new KeyValuePair<string, string>("password", senha),
                new KeyValuePair<string, string>("SC", httpHelper.RecuperarSC())
            };

            var content = new FormUrlEncodedContent(request);

            var ret = httpClient.PostAsync(url, content).Result;

            return ret.IsSuccessStatusCode;
        }

        /// <summary>
        /// The suffix is added only for the quick second-copy case. With codigoUc 42, the
        /// Observacao ends in " - 2ª VIA RÁPIDA UC 42".
        /// </summary>
        public void SalvarLogConexao(Guid? codigoAvUsuario, TipoLogsConexao tipo, bool segundaViaRapida, long codigoUc)
        {
            var segViaRap = segundaViaRapida ? " - 2ª VIA RÁPIDA UC " + codigoUc : string.Empty;
            var dadosIpEMaquina = RecuperarIpEMAquina();

            var tentarSalvar = true;
            while (tentarSalvar)
            {
                try
                {
                    _aplicLogConexao.SalvarLogConexao(new SalvarLogConexaoDTO
                    {
                        Tipo = tipo,
                        Observacao = EnumeradoresHelper.RecuperarDescricaoEnum<TipoLogsConexao>(((int)tipo)) + segViaRap,
                        IP = dadosIpEMaquina.Ip,
                        Maquina = dadosIpEMaquina.Maquina,
                        CodigoAvUsuario = codigoAvUsuario
                    });

                    tentarSalvar = false;
                }
                catch (Exception e)
                {
                    // An error naming the PK_CRM_LOGS_CONEXAO key sends the loop round to save the
                    // same data again. Any other error is rethrown with its message prefixed.
                    if (!e.Message.ToUpper().Contains("PK_CRM_LOGS_CONEXAO"))
                    {
                        throw new Exception("Erro ao salvar log de conexão. " + e.Message);
                    }
                }
            }


        }

        /// <summary>
        /// Needs a live HttpContext whose RemoteIpAddress is set. A null anywhere in that chain
        /// throws.
        /// </summary>
        private DadosIpEMAquinaDTO RecuperarIpEMAquina()
        {
            var retorno = new DadosIpEMAquinaDTO()
            {
                Ip = _context.HttpContext.Connection.RemoteIpAddress.ToString(),
                Maquina = Environment.MachineName
            };

            return retorno;
        }

        public void AlterarEmail(AlterarEmailDTO dto)
        {
            var partesTokenRSenha = dto.Token.Split(':');

            if (partesTokenRSenha.Length != 4)
            {
                throw new Exception("Token inválido.");
            }

            Guid idUsuario = new Guid(partesTokenRSenha[0]);

            var usuario = Recuperar(idUsuario);

            var validarAlterarDTO = new ValidarAlterarDTO
            {
                NovoEmail = dto.NovoEmail,
                Token = dto.Token,
                Usuario = usuario
            };
            // The new e-mail is validated before the token is checked. A validator failure
            // therefore surfaces even when the token is also bad.
            _validadorUsuario.ValidarAlterar(validarAlterarDTO);

            var tokenState = TokenService.ValidarTokenEmail(usuario, dto.Token, EnumValidacaoToken.AlterarEmail);

            if (tokenState)
            {
                _repUsuario.AlterarEmail(usuario, dto.NovoEmail);
                PersistirTransacao();
            }
            else
            {
                throw new Exception("Token inválido ou expirado.");
            }
        }

        public bool ExisteConsumidorPorInscricao(string inscricao)
        {
            if (string.IsNullOrEmpty(inscricao)) { throw new Exception("Inscricao não pode ser vazia ou nula."); }

            // Exact match on the value as given. Formatting characters are not stripped here.
            return _repConsumidor.Recuperar().Any(c => c.Inscricao == inscricao);
        }
    }
}
