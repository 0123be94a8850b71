/*
 * Removes the signature from a signed certificate and saves the unsigned content under a name the
 * user picks. The selected file is read as UTF-8 text, and its signature must verify before
 * anything is removed. An invalid signature shows a warning, and nothing is written. The form
 * reuses AssinaturaForm and only relabels its controls. It overrides the click handler, which
 * suggests the output name by dropping the ".dsig" suffix that the signing form appends.
 */
using AssinadorDigital.Domain;
using AssinadorDigital.IO;
using AssinadorDigital.Properties;
using AssinadorDigital.Util;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace AssinadorDigital
{
    internal class AssinaturaCertidaoRemoverForm : AssinaturaForm
    {
        /// <summary>
        /// Replaced on every successful save; used only to write the unsigned bytes.
        /// </summary>
        Arquivo arquivo;
        ArquivoPropriedade arquivoPropriedade;
        
        /// <summary>
        /// Keeps the base layout and changes only the toolbar button, main button and window title
        /// to the removal action.
        /// </summary>
        public AssinaturaCertidaoRemoverForm()
        {
            tsbAssinarOuDesassinar.Image = Resources.removerAssinatura;
            tsbAssinarOuDesassinar.Text = "Remover Assinatura";
            btnAssinarOuDesassinar.Image = Resources.removerAssinatura;
            btnAssinarOuDesassinar.Text = "Remover Assinatura";
            this.Text = "Remover Assinatura";
        }

        protected override void btnAssinarOuDesassinar_Click(object sender, EventArgs e)
        {
            try
            {
                string docAssinado = Utilidade.readFileAsUtf8(sbArquivoSelecionado.ToString());
                // The text is re-encoded to UTF-8 bytes for VerifySign. RemoveSignFile below is
                // given the path instead.
                byte[] byteAssinado = Encoding.UTF8.GetBytes(docAssinado);
                AssinaturaXML assinatura = new AssinaturaXML();

                if (assinatura.VerifySign(byteAssinado))
                {
                    // Runs only after verification passes, so an invalidly signed file is never
                    // stripped.
                    byte[] byteSemAssinatura = assinatura.RemoveSignFile(sbArquivoSelecionado.ToString());

                    sfdArquivo.Title = "Salvar Certidão Sem Assinatura";
                    sfdArquivo.InitialDirectory = Path.GetDirectoryName(sbArquivoSelecionado.ToString());
                    // Drops the last five characters, meant as the ".dsig" suffix:
                    // "certidao.xml.dsig" gives "certidao.xml". The suffix itself is not checked.
                    // A name shorter than five characters throws ArgumentOutOfRangeException,
                    // reported with its own message.
                    sfdArquivo.FileName = Path.GetFileName(sbArquivoSelecionado.ToString()).Substring(0, Path.GetFileName(sbArquivoSelecionado.ToString()).Count() - 5);
                    // RestoreDirectory puts the process working directory back after the dialog
                    // closes.
                    sfdArquivo.RestoreDirectory = true;

                    if (sfdArquivo.ShowDialog() == DialogResult.OK)
                    {
                        arquivo = new Arquivo();
                        arquivoPropriedade = new ArquivoPropriedade(Path.GetFileName(sfdArquivo.FileName), Path.GetDirectoryName(sfdArquivo.FileName));

                        // Writes the unsigned bytes to the name and folder taken from the dialog
                        // path.
                        arquivo.salvaArquivo(byteSemAssinatura, arquivoPropriedade);

                        MessageBox.Show("Assinatura da certidão removida e certidão salva com sucesso!", "Remoção da Assinatura da Certidão", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Opens Explorer with the saved file selected.
                        Process.Start("explorer.exe", "/select," + sfdArquivo.FileName);
                    }
                    else
                        MessageBox.Show("Atenção: você cancelou a remoção da assinatura da certidão.", "Remoção da Assinatura", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    MessageBox.Show("Atenção: a certidão possui assinatura inválida.", "Remoção da Assinatura", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (ArgumentException) when (sbArquivoSelecionado.Length == 0)
            {
                // No file chosen; any other ArgumentException shows its own message below.
                MessageBox.Show("Selecione a certidão que deseja remover a assinatura!", "Remover Assinatura", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any other failure, including a read error or a too-short name, is reported here
                // as a cancelled removal.
                MessageBox.Show(string.Format("Remoção da assinatura digital cancelada.\n{0}", ex.Message), "Remoção da Assinatura", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
