/*
 * Holds a file name and a directory, both fixed at construction. getCaminhoArquivo joins them into
 * the path Arquivo writes to. ArquivoTipo is a free label that appears only in error messages.
 */
using System.IO;

namespace AssinadorDigital.IO
{
    public class ArquivoPropriedade
    {
        private string _arquivoNome;
        private string _diretorio;
        private string _arquivoTipo;

        public string ArquivoNome
        {
            get { return _arquivoNome; }
            private set { _arquivoNome = value; }
        }

        public string Diretorio
        {
            get { return _diretorio; }
            private set { _diretorio = value; }
        }

        public string ArquivoTipo
        {
            get { return _arquivoTipo; }
            set { _arquivoTipo = value; }
        }

        public string getCaminhoArquivo()
        {
            // Path.Combine inserts a separator when needed. If ArquivoNome is rooted, it replaces
            // the directory entirely.
            return Path.Combine(Diretorio, ArquivoNome);
        }

        public ArquivoPropriedade(string arquivoNome, string diretorio)
        {
            ArquivoNome = arquivoNome;
            Diretorio = diretorio;
        }
    }

}
