/*
 * Turns AssinaturaForm into its verify variant, whose action click reads the selected file and
 * passes its bytes to AssinaturaCMS.VerifySign. When that returns true, it fills an
 * AssinaturaVerificadorForm with the name stripped of a trailing .p7s, the inner extension and the
 * formatted size. It removes the preview tab for matching text-like extensions and calls
 * montarForm<AssinaturaCMS> with the path. It then shows that window modally and disposes it. A
 * false result or any exception is reported in a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AssinadorDigital.Domain;
using AssinadorDigital.IO;
using AssinadorDigital.Properties;
using AssinadorDigital.Util;

namespace AssinadorDigital
{
    internal class AssinaturaDocumentoVerificarForm : AssinaturaForm
    {
        /// <summary>
        /// Created anew for each successful check and disposed once its dialog closes; the field
        /// only keeps the last reference.
        /// </summary>
        AssinaturaVerificadorForm assinaturaVerificadorForm;

        public AssinaturaDocumentoVerificarForm()
        {
            tsbAssinarOuDesassinar.Image = Resources.verificarAssinatura;
            tsbAssinarOuDesassinar.Size = new System.Drawing.Size(193, 22);
            tsbAssinarOuDesassinar.Text = "Verificar Assinatura";

            grpArquivos.Text = "2 - Selecione o documento";

            btnAssinarOuDesassinar.Image = Resources.verificarAssinatura;
            btnAssinarOuDesassinar.Location = new System.Drawing.Point(201, 49);
            btnAssinarOuDesassinar.Text = "Verificar Assinatura";
            btnAssinarOuDesassinar.Size = new System.Drawing.Size(233, 23);

            this.Text = "Verificar Assinatura";
        }

        protected override void btnAssinarOuDesassinar_Click(object sender, EventArgs e)
        {
            try
            {
                byte[] conteudo = File.ReadAllBytes(sbArquivoSelecionado.ToString());
                // FileInfo describes the selected file itself, so the size shown is that of the
                // whole signed file, not of the content inside it.
                FileInfo fileInfo = new FileInfo(sbArquivoSelecionado.ToString());

                //--------- ASSINATURAS CMS
                AssinaturaCMS assinatura = new AssinaturaCMS();

                if (assinatura.VerifySign(conteudo))
                {
                    assinaturaVerificadorForm = new AssinaturaVerificadorForm();
                    // Example: "Laudo.PDF.P7S" becomes "Laudo.PDF". The $ anchor limits the
                    // removal to the end of the name, and a name without that suffix is kept
                    // unchanged.
                    assinaturaVerificadorForm.ArquivoNome = System.Text.RegularExpressions.Regex.Replace(fileInfo.Name, "\\.P7S$", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // The extension after the last dot, e.g. "relatorio.final.pdf" gives "pdf"
                    // and "nota.md" gives "md"; none gives "".
                    assinaturaVerificadorForm.ArquivoExtensao = Path.GetExtension(assinaturaVerificadorForm.ArquivoNome).TrimStart('.');
                    assinaturaVerificadorForm.ArquivoTamanho = Utilidade.FormatarTamanhoArquivo(fileInfo.Length);
                    // The pattern is unanchored and case-sensitive, so it matches anywhere in the
                    // extension: "xml" and "xmlx" drop the preview tab, while "XML" keeps it.
                    if (System.Text.RegularExpressions.Regex.IsMatch(assinaturaVerificadorForm.ArquivoExtensao, "rml|xml|txt|sql"))
                        assinaturaVerificadorForm.tbcVerificadorAssinatura.Controls.Remove(assinaturaVerificadorForm.tpgVisualizacao);
                    // Runs after the properties are set and the tab is removed, and receives the
                    // signed file's path rather than the bytes read above.
                    assinaturaVerificadorForm.montarForm<AssinaturaCMS>(sbArquivoSelecionado.ToString());
                    assinaturaVerificadorForm.ShowDialog();
                    // ShowDialog blocks until the window closes, so Dispose runs only afterwards;
                    // closing a modal form does not dispose it, hence the explicit call.
                    assinaturaVerificadorForm.Dispose();
                }
                else
                    MessageBox.Show("Atenção: o arquivo possui assinatura inválida.", "Verificação da Assinatura", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (ArgumentException) when (sbArquivoSelecionado.Length == 0)
            {
                // Reached when nothing is selected: File.ReadAllBytes throws ArgumentException for
                // an empty path before VerifySign runs.
                MessageBox.Show("Selecione o arquivo que deseja verificar a assinatura!", "Verificar Assinatura", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Ocorreu erro na verificação da assinatura digital.\n{0}", ex.Message), "Verificação da Assinatura", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
