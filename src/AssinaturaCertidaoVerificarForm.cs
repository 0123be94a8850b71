/*
 * Checks the signature of a selected certificate and, if it is valid, opens a details window for
 * it. The file is read as UTF-8 and its bytes are passed to VerifySign. On success, an
 * AssinaturaVerificadorForm is given the name without ".dsig", the remaining extension and the
 * signed file's size. montarForm is then called with the path, and the window is shown modally. An
 * invalid signature only shows a warning.
 */
using AssinadorDigital.Domain;
using AssinadorDigital.Util;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace AssinadorDigital
{
    internal class AssinaturaCertidaoVerificarForm : AssinaturaForm
    {
        /// <summary>
        /// Holds the details window for a single click; it is created, shown and disposed within
        /// the handler.
        /// </summary>
        private AssinaturaVerificadorForm assinaturaVerificadorForm;

        /// <summary>
        /// Relabels the inherited buttons and moves and widens the main button to fit the longer
        /// "Verificar Assinatura" text.
        /// </summary>
        public AssinaturaCertidaoVerificarForm()
        {
            tsbAssinarOuDesassinar.Image = Properties.Resources.verificarAssinatura;
            tsbAssinarOuDesassinar.Size = new System.Drawing.Size(193, 22);
            tsbAssinarOuDesassinar.Text = "Verificar Assinatura";
            btnAssinarOuDesassinar.Image = Properties.Resources.verificarAssinatura;
            btnAssinarOuDesassinar.Location = new System.Drawing.Point(230, 49);
            btnAssinarOuDesassinar.Text = "Verificar Assinatura";
            btnAssinarOuDesassinar.Size = new System.Drawing.Size(203, 23);

            this.Text = "Verificar Assinatura";
        }

        protected override void btnAssinarOuDesassinar_Click(object sender, EventArgs e)
        {
            try
            {
                string docAssinado = Utilidade.readFileAsUtf8(sbArquivoSelecionado.ToString());
                byte[] byteAssinado = Encoding.UTF8.GetBytes(docAssinado);
                // Size comes from the signed file on disk, so the reported size includes the
                // signature.
                FileInfo file = new FileInfo(sbArquivoSelecionado.ToString());
                AssinaturaXML assinatura = new AssinaturaXML();

                if (assinatura.VerifySign(byteAssinado))
                {
                    assinaturaVerificadorForm = new AssinaturaVerificadorForm();
                    // Removes a trailing ".dsig" case-insensitively, e.g. "certidao.xml.dsig" gives
                    // "certidao.xml".
                    assinaturaVerificadorForm.ArquivoNome = Regex.Replace(file.Name, "\\.DSIG$", "", RegexOptions.IgnoreCase);
                    // Extension is what follows the last dot: "certidao.v2.xml" gives "xml"; with
                    // no dot it is "".
                    assinaturaVerificadorForm.ArquivoExtensao = Path.GetExtension(assinaturaVerificadorForm.ArquivoNome).TrimStart('.');
                    assinaturaVerificadorForm.ArquivoTamanho = Utilidade.FormatarTamanhoArquivo(file.Length);

                    // The match is case-sensitive and unanchored, so the pattern may appear
                    // anywhere in the extension: "xml" removes the visualização tab, while "pdf"
                    // keeps it.
                    if (Regex.IsMatch(assinaturaVerificadorForm.ArquivoExtensao, "rml|xml|txt|sql"))
                        assinaturaVerificadorForm.tbcVerificadorAssinatura.Controls.Remove(assinaturaVerificadorForm.tpgVisualizacao);

                    // Receives the path of the signed file, not the stripped name.
                    assinaturaVerificadorForm.montarForm<AssinaturaXML>(sbArquivoSelecionado.ToString());
                    assinaturaVerificadorForm.ShowDialog();
                    // A form shown with ShowDialog is not disposed when it closes, so it is
                    // released here.
                    assinaturaVerificadorForm.Dispose();
                }
                else
                    MessageBox.Show("Atenção: a certidão possui assinatura inválida.", "Verificação da Assinatura", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (ArgumentException) when (sbArquivoSelecionado.Length == 0)
            {
                // Runs only when no file is selected; other ArgumentExceptions go to the general
                // handler.
                MessageBox.Show("Selecione a certidão que deseja verificar a assinatura!", "Verificar Assinatura", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any other failure, such as an unreadable file, ends here with its own message.
                MessageBox.Show(string.Format("Ocorreu erro na verificação da assinatura digital.\n{0}", ex.Message), "Verificação da Assinatura", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
