/*
 * File-saving error; its construction logs the message through BaseException.
 */
namespace AssinadorDigital.Exceptions
{
    class ArquivoException : BaseException
    {
        private const long serialVersionUID = 1L;
        public ArquivoException(string mensagem) : base(mensagem)
        {
        }
    }
}
