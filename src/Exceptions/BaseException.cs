/*
 * Base exception whose constructor appends a timestamped line to the error log. If writing the log
 * raises ArquivoException, its stack trace is printed to the console instead.
 */
using System;
using AssinadorDigital.Util;
using AssinadorDigital.IO;

namespace AssinadorDigital.Exceptions
{
    class BaseException: Exception
    {
        private const long serialVersionUID = 1L;

        public BaseException(string mensagem) : base(mensagem)
        {
            try
            {
                new Log(String.Format("{0} {1}\n", Utilidade.GetDateTimeNow(), mensagem));
            }
            catch (ArquivoException exception)
            {
               
                Console.WriteLine("\nStackTrace ---\n{0}", exception.StackTrace);
            }
        }
    }
}
