/*
 * Appends one message to erro.log in Constantes.diretorioAplicacao as soon as it is constructed.
 */
using AssinadorDigital.Util;

namespace AssinadorDigital.IO
{
    public class Log : Arquivo
    {
        public Log(string mensagem)
        {
            ArquivoPropriedade arquivoPropriedade = new ArquivoPropriedade("erro.log", Constantes.diretorioAplicacao);
            arquivoPropriedade.ArquivoTipo = "Log de Erro";
            salvaArquivo(mensagem, arquivoPropriedade);
        }
    }
}
