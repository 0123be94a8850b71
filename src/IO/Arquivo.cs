/*
 * Writes files at the path an ArquivoPropriedade supplies, turning failures into ArquivoException.
 * The text overload appends a line, and Log uses it. The byte overload creates or truncates the
 * file, writes every byte, then reads the file back and compares it with the input.
 */
using System;
using System.IO;
using AssinadorDigital.Exceptions;

namespace AssinadorDigital.IO
{
    public class Arquivo
    {

        public void salvaArquivo(string conteudo, ArquivoPropriedade arquivoPropriedade)
        {
            try
            {

                // true opens in append mode, so each call adds a line to any existing file.
                using (StreamWriter criarArquivo = new StreamWriter(arquivoPropriedade.getCaminhoArquivo(), true))
                {
                    criarArquivo.WriteLine(conteudo);
                }
            }
            catch
            {
                // The message names the file's ArquivoTipo; for the log this reads "Não foi
                // possível salvar o arquivo de Log de Erro".
                throw new ArquivoException(string.Format("Não foi possível salvar o arquivo de {0}", arquivoPropriedade.ArquivoTipo));

            }
        }

        public void salvaArquivo(byte[] bytesArquivoEntrada, ArquivoPropriedade arquivoPropriedade)
        {
            try
            {

                // FileMode.Create overwrites any existing file, so the stream length equals the
                // input length before the read-back loop.
                using (FileStream arquivoSaida = new FileStream(arquivoPropriedade.getCaminhoArquivo(), FileMode.Create))
                {
                    for (int i = 0; i < bytesArquivoEntrada.Length; i++)
                    {
                        arquivoSaida.WriteByte(bytesArquivoEntrada[i]);
                    }


                    //confere se ficou ok
                    arquivoSaida.Seek(0, SeekOrigin.Begin);
                    //move read cursor to the start of the file
                    for (int i = 0; i < arquivoSaida.Length; i++)
                    {

                        if (bytesArquivoEntrada[i] != arquivoSaida.ReadByte())
                        {
                            throw new ArquivoException("Erro ao salvar arquivo assinado.");
                        }
                    }
                }
            }
            catch (DirectoryNotFoundException)
            {

                // Raised when the target directory does not exist.
                throw new ArquivoException("Diretório não encontrado");
            }
            catch (ArquivoException)
            {
                // The read-back check's own message.
                throw;
            }
            catch (Exception)
            {
                // Any other failure, such as a denied path, is reported with this generic message.
                throw new ArquivoException("Ocorreu um erro desconhecido ao tentar salvar o arquivo.");
            }
        }
    }
}
