using System;
using System.ComponentModel;

namespace AssinadorDigital.Util.Constantes
{
    /// <summary>
    /// File type icons of the file browser; each value is the image's index in
    /// AssinaturaForm.ilsAllIconsFileExplorer, each description the type it stands for.
    /// </summary>
    public enum IconeExtensao
    {
        Arquivo = 13,
        [Description(".TXT")]
        Texto = 13,
        [Description(".XML")]
        Xml = 14,
        [Description("Imagem")]
        Imagem = 15,
        [Description(".PDF")]
        Pdf = 16,
        [Description("Compactado")]
        Compactado = 17,
        [Description(".P7S")]
        P7s = 18,
        [Description(".DSIG")]
        Dsig = 19
    }
}

namespace AssinadorDigital
{
    internal static class Constantes
    {
        /// <summary>
        /// The program's own folder, where Log writes erro.log.
        /// </summary>
        public static readonly string diretorioAplicacao = AppDomain.CurrentDomain.BaseDirectory;
    }
}
